/*
 * Wraps one word and its category for a list row. SpeakCommand speaks the word's text, and
 * ShowHidePictureCommand flips IsExpanded, which shows or hides the picture.
 */
using System.Windows.Input;
using Microsoft.Maui.Media;
using WordToPicture.Core.Models;

namespace WordToPicture.Core.ViewModels;

public class WordViewModel : NotifiedModel
{
    private bool _isExpanded;

    public WordViewModel(Word word, Category category)
    {
        Word = word;
        Category = category;
        SpeakCommand = new Command(async () => await TextToSpeech.SpeakAsync(Word.Text));
        // Going through the property rather than the field raises PropertyChanged, so the row
        // updates.
        ShowHidePictureCommand = new Command(() => IsExpanded = !IsExpanded);
    }

    public Word Word { get; }
    public Category Category { get; }
    public bool HasTranslation => Word.TranslatedText != "";

    // The word's picture is shown.
    public bool IsExpanded
    {
        get => _isExpanded;
        set => SetProperty(ref _isExpanded, value);
    }

    public ICommand SpeakCommand { get; }
    public ICommand ShowHidePictureCommand { get; }
}
