/*
 * Carries the one word whose picture the viewer shows; its Word never changes.
 */
using WordToPicture.Core.Models;

namespace WordToPicture.Core.ViewModels;

public class ImageViewerViewModel(Word word) : NotifiedModel
{
    public Word Word { get; } = word;
}
