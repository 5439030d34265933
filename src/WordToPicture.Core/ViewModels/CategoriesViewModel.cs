/*
 * Lists the word categories for binding. LoadCategoriesCommand reads the words table through
 * DataReader and refills Categories, with IsBusy true while it runs.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using WordToPicture.Core.Models;
using WordToPicture.Core.Services;

namespace WordToPicture.Core.ViewModels;

public class CategoriesViewModel : NotifiedModel
{
    private bool _isBusy;

    public CategoriesViewModel()
    {
        LoadCategoriesCommand = new Command(LoadCategories);
    }

    public ObservableCollection<Category> Categories { get; } = new();

    public ICommand LoadCategoriesCommand { get; }

    public bool IsBusy
    {
        get => _isBusy;
        set => SetProperty(ref _isBusy, value);
    }

    private void LoadCategories()
    {
        IsBusy = true;
        Categories.Clear();
        // Clearing first makes a repeated load replace the list rather than append to it. Locked
        // categories are listed too, since the keys are not filtered.
        foreach (var category in DependencyService.Get<DataReader>().ReadWords().Keys) Categories.Add(category);
        IsBusy = false;
    }
}
