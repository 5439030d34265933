/*
 * Drives the whole app through Phone. Each test starts a fresh English app on a cleared phone,
 * works its menu, pages and buttons, then checks the pages, the ad recorder and StandInDevice's
 * records. In the counting tests each navigation is one menu choice, so ad and alert counts are
 * counts of choices.
 */
using Microsoft.Maui.Controls;
using WordToPicture.Core.ViewModels;
using WordToPicture.Core.Views;
using static WordToPicture.Core.Tests.Phone;

namespace WordToPicture.Core.Tests;

public class AppTests
{
    [Fact]
    public void Start_InitsTheInterstitialAd_AndShowsAllWordsInEnglishUnderTheMenu()
    {
        var main = Start();

        // The interstitial unit is set during start, before any navigation.
        Assert.Equal("YOUR_INTERSTITIAL_AD_UNIT_ID", Ads.AdUnit);
        // Menu order matters here: Choose and the language tests index these titles.
        Assert.Equal(["All Words", "Categories", "About", "Purchase"], MenuTitles(main));
        var words = Assert.IsType<WordsListPage>(Shown(main));
        Assert.Equal("All Words", words.Title);
        Assert.Equal("Search for words or phrases", Find<SearchBar>(words, "SearchEntry").Placeholder);
        Assert.Equal(["Expand", "Collapse"], words.ToolbarItems.Select(item => item.Text));
        // The banner view must be the Grid's first child.
        Assert.Equal("YOUR_BANNER_AD_UNIT_ID", ((AdMobView)Find<Grid>(words, "Grid").Children[0]).AdUnitId);
    }

    [Fact]
    public void Menu_ShowsTheChosenPage()
    {
        var main = Start();

        Choose(main, "Categories");
        Assert.Equal("Categories", Assert.IsType<CategoriesListPage>(Shown(main)).Title);
        Choose(main, "About");
        Assert.Equal("About", Assert.IsType<AboutPage>(Shown(main)).Title);
        Choose(main, "Purchase");
        Assert.Equal("Purchase", Assert.IsType<PurchasePage>(Shown(main)).Title);
        Choose(main, "All Words");
        Assert.IsType<WordsListPage>(Shown(main));
        // Choosing a page is expected to close the flyout.
        Assert.False(main.IsPresented);
    }

    [Fact]
    public void Purchase_OpensTheProAppsStorePage_AndCategoriesStayLocked()
    {
        var main = Start();
        Choose(main, "Purchase");

        Find<Button>(Shown(main), "ButtonPurchase").SendClicked();

        // The expected link carries the non-iOS id, so DeviceInfo.Platform is not iOS here.
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.wordtopicture.pro", Assert.Single(StandInDevice.Opened).ToString());
        Choose(main, "Categories");
        // After the store opens, the categories are still two active and two locked, because the
        // Lite app unlocks nothing itself.
        Assert.Equal([true, true, false, false], Rows(Shown(main)).Select(row => ((Models.Category)row.BindingContext!).IsActive));
    }

    [Fact]
    public void About_SharesTheAppsLink_AndOpensStorePages()
    {
        var main = Start();
        Choose(main, "About");
        var about = Shown(main);

        Find<ToolbarItem>(about, "ShareToolBarItem").SendClicked();
        Find<Button>(about, "ButtonAddComment").SendClicked();
        Find<Button>(about, "ButtonLearnPlaying").SendClicked();

        var shared = Assert.Single(StandInDevice.Shared);
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.wordtopicture.lite", shared.Uri);
        Assert.Equal("Word Picture Games", shared.Title);
        // The rate button opens the Lite page and the other button another app's page, in click
        // order.
        Assert.Equal(["https://play.google.com/store/apps/details?id=com.example.wordtopicture.lite",
                      "https://play.google.com/store/apps/details?id=com.example.wordcardgame"], StandInDevice.Opened.Select(uri => uri.ToString()));
    }

    [Fact]
    public void InterstitialAd_ShowsOnTheSecondNavigation_ThenEveryFourth()
    {
        var main = Start();
        var shown = new List<int>();

        for (var i = 0; i < 6; i++)
        {
            Choose(main, "About");
            shown.Add(Ads.Shown);
        }

        // Ads.Shown after each of six choices: the first ad comes on the 2nd navigation, the next
        // on the 6th.
        Assert.Equal([0, 1, 1, 1, 1, 2], shown);
    }

    [Fact]
    public void RatingPrompt_AnsweredAdd_OpensTheStorePage_AndIsNotAskedAgain()
    {
        var main = Start();
        // True answers the rating prompt with its accept button.
        StandInDevice.AlertAnswer = true;

        for (var i = 0; i < 8; i++) Choose(main, "About");

        Assert.Equal("Word Picture Dictionary", Assert.Single(StandInDevice.Alerts));
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.wordtopicture.lite", Assert.Single(StandInDevice.Opened).ToString());
        // A new settings model reads IsRated back from preferences, so the answer was saved.
        Assert.True(new UserSettingsViewModel().IsRated);
    }

    /// <summary>
    /// Reset leaves AlertAnswer false, so every prompt is cancelled: none in three navigations, two
    /// by the eighth.
    /// </summary>
    [Fact]
    public void RatingPrompt_AnsweredLater_ComesBackFourNavigationsOn()
    {
        var main = Start();

        for (var i = 0; i < 3; i++) Choose(main, "About");
        Assert.Empty(StandInDevice.Alerts);
        for (var i = 0; i < 5; i++) Choose(main, "About");

        Assert.Equal(2, StandInDevice.Alerts.Count);
        Assert.Empty(StandInDevice.Opened);
        Assert.False(new UserSettingsViewModel().IsRated);
    }
}
