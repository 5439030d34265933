/*
 * Lists categories and routes taps on them. The title is localized at construction, categories
 * load on first appearance, and a tapped category opens its word list if active or the purchase
 * page through the main page otherwise.
 */
using WordToPicture.Core.Models;
using WordToPicture.Core.Services;
using WordToPicture.Core.ViewModels;

namespace WordToPicture.Core.Views;

public partial class CategoriesListPage : ContentPage
{
    private readonly CategoriesViewModel _viewModel;
    /// <summary>
    /// Resolves to null when the first window's page is not a MainPage.
    /// </summary>
    private MainPage? MainPage => Application.Current.Windows[0].Page as MainPage;

    public CategoriesListPage()
    {
        InitializeComponent();

        Localize();

        BindingContext = _viewModel = new CategoriesViewModel();
    }

    private void CategoriesPageOnAppearing(object sender, EventArgs e)
    {
        // Loading only while the list is empty keeps a return from a pushed page from reloading
        // the categories.
        if(_viewModel.Categories.Count == 0) _viewModel.LoadCategoriesCommand.Execute(null);
    }

    private async void ViewCellOnTapped(object? sender, EventArgs e)
    {
        var cell = sender as ViewCell;
        if(cell == null) return;

        var category = cell.BindingContext as Category;

        if (!category!.IsActive)
        {
            await MainPage!.NavigateToPage(nameof(PurchasePage));
            return;
        }

        // The word list is pushed on this page's own navigation stack, unlike the purchase route
        // above.
        await Navigation.PushAsync(new WordsListPage(category));
    }

    private void Localize()
    {
        var localizer = DependencyService.Get<ILocalizer>();
        Title = localizer.GetString("CategoriesListPage.Title");
    }
}
