/*
 * A MAUI page listing words, either all or one category's, through a WordsListViewModel that each
 * constructor creates and binds. Both constructors build the controls, localize the text and
 * remove the ad row before binding. Words load the first time the page appears with an empty list.
 * Tapping an image opens an image viewer, unless the search box has focus, in which case the tap
 * only closes the keyboard.
 */
using WordToPicture.Core.Models;
using WordToPicture.Core.Services;
using WordToPicture.Core.ViewModels;

namespace WordToPicture.Core.Views;

public partial class WordsListPage : ContentPage
{
    private readonly WordsListViewModel _viewModel;

    public WordsListPage()
    {
        this.InitializeComponent();
        this.Localize();

        this.RemoveAd();

        _viewModel = new WordsListViewModel();
        this.BindingContext = _viewModel;
    }

    public WordsListPage(Category category)
    {
        this.InitializeComponent();

        // The title is set before Localize, which only fills an empty title, so a category name
        // wins. A null name becomes "", which gets the localized title.
        this.Title = category.Name ?? "";

        this.Localize();

        this.RemoveAd();

        _viewModel = new WordsListViewModel(category);
        this.BindingContext = _viewModel;
    }

    // Update the GUI
    private void Localize()
    {
        var localize = DependencyService.Get<ILocalizer>();

        if (string.IsNullOrEmpty(this.Title)) this.Title = localize.GetString("WordsListPage.Title");

        this.SearchEntry.Placeholder = localize.GetString("WordsListPage.SearchEntry");

        this.ExpandToolBarItem.Text = localize.GetString("WordsListPage.ExpandToolBarItem");
        this.CollapseToolBarItem.Text = localize.GetString("WordsListPage.CollapseToolBarItem");
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Appearing again, such as after the image viewer is popped, does not reload a filled
        // list.
        if (_viewModel.Words.Count == 0)
        {
            _viewModel.LoadWordsCommand.Execute(null);
        }
    }

    private void ImageOnTapped(object sender, EventArgs e)
    {
        if (this.SearchEntry.IsFocused)
        {
            this.SearchEntry.Unfocus();
        }
        else
        {
            var image = sender as Microsoft.Maui.Controls.Image;
            // Two levels up is the row whose context is the word; changing the template's nesting
            // breaks this lookup.
            var wordViewModel = image.Parent.Parent.BindingContext as WordViewModel;
            this.Navigation.PushAsync(new ImageViewerPage(new ImageViewerViewModel(wordViewModel.Word)));
        }
    }

    private void ViewCellOnTapped(object sender, EventArgs e)
    {
        this.SearchEntry.Unfocus();
    }

    private void RemoveAd()
    {
        var appSettings = DependencyService.Get<AppSettings>();
        if (!appSettings.IsLite)
        {
            // The ad is taken to be the first child of row 0. Zeroing that row's height closes the
            // gap it leaves.
            this.Grid.Children.RemoveAt(0);
            this.Grid.RowDefinitions[0].Height = 0;
        }
    }

    private void ShowPictureOnClicked(object sender, EventArgs e)
    {
        if (DeviceInfo.Platform == DevicePlatform.Android)
            return;

        var button = sender as ImageButton;
        // Four parents up is the ViewCell; ForceUpdateSize re-measures the row to fit the shown
        // picture.
        if (button.Parent.Parent.Parent.Parent is ViewCell viewCell)
        {
            //Hard push the word and pictures list to show the picture.
            viewCell.ForceUpdateSize();
        }
    }
}
