/*
 * Gives the tests a user's hand on the app started by Program.Start. Start clears StandInDevice
 * and sets the culture, then builds the app; Restart builds it again with preferences kept. The
 * other helpers reach pages' named private fields and the fixed child layout of a word row.
 * Parallel tests are off because the phone's records and preferences are static and shared.
 */
using System.Globalization;
using System.Reflection;
using Microsoft.Maui.Controls;
using WordToPicture.Core.ViewModels;
using WordToPicture.Core.Views;
using WordToPicture.Host;
using MenuItem = WordToPicture.Core.Models.MenuItem;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WordToPicture.Core.Tests;

// The user's hand on the app that Program.Start() starts.
internal static class Phone
{
    // A first start on a new phone in the given language.
    public static MainPage Start(string culture = "en-US")
    {
        // Clears preferences, so Lang and IsRated start from their defaults.
        StandInDevice.Reset();
        // Set before the app is built, so the first start takes its language from it.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        return Restart();
    }

    /// <summary>
    /// Without Reset, preferences carry over like a relaunch on the same phone.
    /// </summary>
    public static MainPage Restart() => (MainPage)Program.Start().Page;

    /// <summary>
    /// The tests rely on this returning the same recorder the app used.
    /// </summary>
    public static AdInterstitial Ads => (AdInterstitial)DependencyService.Get<WordToPicture.Core.Services.IAdInterstitial>();

    /// <summary>
    /// Named page elements are private instance fields, read by reflection; an unknown name throws.
    /// </summary>
    public static T Find<T>(object page, string name) =>
        (T)page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(page)!;

    /// <summary>
    /// Detail must be a NavigationPage; CurrentPage is the page on top.
    /// </summary>
    public static Page Shown(MainPage main) => ((NavigationPage)main.Detail!).CurrentPage;

    public static List<string> MenuTitles(MainPage main) =>
        Find<ListView>(main.Flyout!, "ListViewMenu").TemplatedItems.Select(cell => ((MenuItem)cell.BindingContext!).Title).ToList();

    public static void Choose(MainPage main, string title)
    {
        var menu = Find<ListView>(main.Flyout!, "ListViewMenu");
        // Setting SelectedItem plays the user's tap; Single throws if the title is missing or
        // repeated, so titles must match the current language.
        menu.SelectedItem = menu.TemplatedItems.Single(cell => ((MenuItem)cell.BindingContext!).Title == title).BindingContext;
    }

    public static List<ViewCell> Rows(Page page) => Find<ListView>(page, "ItemsListView").TemplatedItems.Cast<ViewCell>().ToList();

    public static WordViewModel Word(ViewCell row) => (WordViewModel)row.BindingContext!;

    // A word row: the line with its texts and buttons, then its picture.
    private static StackLayout Line(ViewCell row) => (StackLayout)((StackLayout)row.View!).Children[0];

    /// <summary>
    /// Labels in order: English word, translation, category name.
    /// </summary>
    public static List<string?> Texts(ViewCell row) => ((StackLayout)Line(row).Children[1]).Children.Cast<Label>().Select(l => l.Text).ToList();

    public static ImageButton SpeakButton(ViewCell row) => (ImageButton)((StackLayout)Line(row).Children[2]).Children[0];

    public static ImageButton PictureButton(ViewCell row) => (ImageButton)((StackLayout)Line(row).Children[2]).Children[1];

    public static Image Picture(ViewCell row) => (Image)((StackLayout)row.View!).Children[1];
}
