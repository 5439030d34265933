/*
 * Builds the side menu from three fixed navigation entries, plus a Purchase entry when the app
 * settings mark a lite build, localizes their titles and labels, and binds a language picker to
 * user settings. Picking an entry asks the first window's MainPage to navigate by the entry's Id.
 * Picking a language saves the settings and reinitializes that MainPage.
 */
using Microsoft.Maui.Controls.Xaml;
using WordToPicture.Core.Models;
using WordToPicture.Core.Services;
using WordToPicture.Core.ViewModels;
using MenuItem = WordToPicture.Core.Models.MenuItem;

namespace WordToPicture.Core.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MenuPage
{
    private readonly IList<MenuItem> _menuItems;
    
    private UserSettingsViewModel _userSettings;

    /// <summary>
    /// True only while the constructor runs, so setting the picker's initial index does not save
    /// settings or reinitialize the main page.
    /// </summary>
    private bool _isLoading;

    /// <summary>
    /// Null when the first window's page is not a MainPage, in which case menu selections are
    /// ignored.
    /// </summary>
    private MainPage MainPage => Application.Current.Windows[0].Page as MainPage;

    public MenuPage()
    {
        _isLoading = true;

        InitializeComponent();

        _menuItems = new List<MenuItem>
        {
            new() 
            {
                // Ids are page type names; Localize replaces each title with the string under the
                // key "MenuPage." + Id, so every entry needs a matching key.
                Id = nameof(WordsListPage),
                Title = "All Words",
                ImageUrl = "app_tab_words.png"
            },
            
            new ()
            {
                Id = nameof(CategoriesListPage),
                Title = "Categories",
                ImageUrl = "app_tab_categories.png"
            },
            
            new()
            {
                Id = nameof(AboutPage),
                Title = "About",
                ImageUrl = "app_tab_about.png"
            }
        };

        var appSettings = DependencyService.Get<AppSettings>();
        
        if (appSettings.IsLite)
        {
            _menuItems.Add(new MenuItem
            {
                Id = nameof(PurchasePage),
                Title = "Purchase",
                ImageUrl = "app_tab_purchase.png"
            });
        }

        ListViewMenu.ItemsSource = _menuItems;

        ListViewMenu.SelectedItem = null;

        _userSettings = new UserSettingsViewModel();

        BindingContext = _userSettings;

        // IndexOf gives -1 when the current language is not in the supported list, which leaves
        // the picker with no selection.
        var currentLangIndex =
            _userSettings.SupportedLangsIDs.IndexOf(_userSettings.Lang.Full);

        Picker.SelectedIndex = currentLangIndex;
        
        Localize();

        _isLoading = false;
    }

    private async void ListViewMenuOnItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
        if (e.SelectedItem == null || !(MainPage is { } mainPage))
            return;

        var pageId = ((MenuItem)e.SelectedItem).Id;
        
        // Clearing the selection lets the same entry fire again when tapped next; the null check
        // above skips the event this reset raises.
        ListViewMenu.SelectedItem = null;
        
        await mainPage.NavigateToPage(pageId);
    }

    private void Localize()
    {
        var localizer = DependencyService.Get<ILocalizer>();
        
        LabelTitle.Text = localizer.GetString("MenuPage.LabelTitle");

        foreach (var item in _menuItems)
        {
            item.Title = localizer.GetString("MenuPage." + item.Id);
        }
        
        LabelSettings.Text = localizer.GetString("MenuPage.Settings");
        LabelLanguage.Text = localizer.GetString("MenuPage.Language");
    }
    
    private void PickerOnSelectedIndexChanged(object sender, EventArgs e)
    {
        if (_isLoading) return;
        
        var picker = sender as Picker;

        // Maps the picked index back to a language id by its position in SupportedLangsIDs.
        _userSettings.Lang = new Language(_userSettings.SupportedLangsIDs[picker!.SelectedIndex]);
        _userSettings.Save();
        MainPage!.ReInit();
    }
}
