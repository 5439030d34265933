/*
 * Builds the word rows of one category, or of all active categories, and narrows them by a search
 * text. LoadWordsCommand reads the table into _allWords, and ShowWords copies the matching rows
 * into the bound Words. Each new SearchText reruns ShowWords without rereading the table.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using WordToPicture.Core.Models;
using WordToPicture.Core.Services;

namespace WordToPicture.Core.ViewModels;

public class WordsListViewModel : NotifiedModel
{
    /// <summary>
    /// Null when the parameterless constructor is used, which selects the active categories instead
    /// of one.
    /// </summary>
    private readonly Category? _category;
    private List<WordViewModel> _allWords = new();
    private string _searchText = "";
    private bool _isBusy;

    // All words of the active categories.
    public WordsListViewModel()
    {
        LoadWordsCommand = new Command(LoadWords);
        ExpandAllWordsCommand = new Command(() => ExpandAll(true));
        CollapseAllWordsCommand = new Command(() => ExpandAll(false));
        AdUnitId = DependencyService.Get<IAppProvider>().GetBannerAdUnitId();
    }

    public WordsListViewModel(Category category) : this()
    {
        _category = category;
    }

    public ObservableCollection<WordViewModel> Words { get; } = new();

    public ICommand LoadWordsCommand { get; }
    public ICommand ExpandAllWordsCommand { get; }
    public ICommand CollapseAllWordsCommand { get; }

    public string AdUnitId { get; }

    public bool IsBusy
    {
        get => _isBusy;
        set => SetProperty(ref _isBusy, value);
    }

    // Narrows Words to those whose original or translated text holds it.
    public string SearchText
    {
        get => _searchText;
        // Null becomes "", which every text contains, so clearing the search shows all words
        // again.
        set { if (SetProperty(ref _searchText, value ?? "")) ShowWords(); }
    }

    private void LoadWords()
    {
        IsBusy = true;
        _allWords = DependencyService.Get<DataReader>().ReadWords()
            .Where(pair => _category == null ? pair.Key.IsActive : pair.Key == _category)
            .SelectMany(pair => pair.Value.Select(word => new WordViewModel(word, pair.Key)))
            .ToList();
        ShowWords();
        IsBusy = false;
    }

    private void ShowWords()
    {
        Words.Clear();
        // For example "CA" matches "cat" in either text, since the comparison ignores case.
        foreach (var word in _allWords.Where(w => w.Word.OriginalText.Contains(SearchText, StringComparison.OrdinalIgnoreCase) ||
                                                  w.Word.TranslatedText.Contains(SearchText, StringComparison.OrdinalIgnoreCase)))
            Words.Add(word);
    }

    /// <summary>
    /// Only the shown rows change; rows hidden by the search keep their state and return with it.
    /// </summary>
    private void ExpandAll(bool isExpanded)
    {
        foreach (var word in Words) word.IsExpanded = isExpanded;
    }
}
