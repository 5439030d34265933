/*
 * Checks the word list, search, pictures, speech, the picture viewer and category navigation on a
 * fresh English start. Rows are located with Phone's fixed row layout.
 */
using Microsoft.Maui.Controls;
using WordToPicture.Core.Views;
using static WordToPicture.Core.Tests.Phone;

namespace WordToPicture.Core.Tests;

public class WordsTests
{
    [Fact]
    public void AllWords_ListsTheWordsOfTheFreeCategories_WithTheirCategoryNames()
    {
        var rows = Rows(Shown(Start()));

        // Six words from the two free categories; the locked categories add none.
        Assert.Equal(["Room", "Key", "Bed", "Water", "Bread", "Coffee"], rows.Select(row => Texts(row)[0]));
        Assert.Equal(["Room", "", "Hotel"], Texts(rows[0]));
        Assert.False(Word(rows[0]).HasTranslation);
    }

    [Fact]
    public void Search_NarrowsTheWords_AndClearingBringsAllBack()
    {
        var words = Shown(Start());
        var search = Find<SearchBar>(words, "SearchEntry");

        // "ro" is lowercase while the word is "Room", so matching is expected to ignore case.
        search.Text = "ro";
        Assert.Equal(["Room"], Rows(words).Select(row => Word(row).Word.OriginalText));

        search.Text = "";
        Assert.Equal(6, Rows(words).Count);
    }

    [Fact]
    public void ExpandAndCollapse_ShowAndHideEveryPicture_AndAWordsButtonItsOwn()
    {
        var words = Shown(Start());

        words.ToolbarItems[0].SendClicked();
        Assert.All(Rows(words), row => Assert.True(Picture(row).IsVisible));
        words.ToolbarItems[1].SendClicked();
        Assert.All(Rows(words), row => Assert.False(Picture(row).IsVisible));

        PictureButton(Rows(words)[1]).SendClicked();
        // The button on row 1 shows only that row's picture.
        Assert.Equal([false, true, false], Rows(words).Take(3).Select(row => Picture(row).IsVisible));
        PictureButton(Rows(words)[1]).SendClicked();
        Assert.False(Picture(Rows(words)[1]).IsVisible);
    }

    [Fact]
    public void Speak_SpeaksTheWord()
    {
        SpeakButton(Rows(Shown(Start()))[1]).SendClicked();

        // Row 1 is "Key", recorded by StandInDevice.Spoken.
        Assert.Equal(["Key"], StandInDevice.Spoken);
    }

    [Fact]
    public void PictureViewer_OpensTheTappedPicture_ZoomsAndPansWithinTheLimits()
    {
        var main = Start();
        var row = Rows(Shown(main))[0];
        // The picture is shown before it is tapped.
        PictureButton(row).SendClicked();
        ((TapGestureRecognizer)Picture(row).GestureRecognizers[0]).SendTapped(Picture(row));

        var viewer = Assert.IsType<ImageViewerPage>(Shown(main));
        var content = viewer.Content!;
        Assert.Equal("Room", viewer.Title);
        var zoomIn = Find<ToolbarItem>(viewer, "ZoomInToolBarItem");
        var zoomOut = Find<ToolbarItem>(viewer, "ZoomOutToolBarItem");
        zoomIn.SendClicked();
        zoomIn.SendClicked();
        Assert.Equal(1.5, content.Scale);
        zoomOut.SendClicked();
        zoomOut.SendClicked();
        zoomOut.SendClicked();
        // From 1, two zoom-ins reach 1.5; three zoom-outs stop at 1, not below.
        Assert.Equal(1, content.Scale);

        var doubleTap = (TapGestureRecognizer)content.GestureRecognizers[1];
        for (var i = 0; i < 3; i++) doubleTap.SendTapped(content);
        Assert.Equal(2, content.Scale);

        var pan = (PanGestureRecognizer)content.GestureRecognizers[0];
        pan.SendPan(content, GestureStatus.Running, 300, 100);
        // At scale 2 the pan is doubled: 300×2=600, 100×2=200.
        Assert.Equal((600, 200), (content.TranslationX, content.TranslationY));
        pan.SendPan(content, GestureStatus.Completed, 300, 100);
        // On completion X is pulled back to 200 while Y stays 200.
        Assert.Equal((200, 200), (content.TranslationX, content.TranslationY));
    }

    [Fact]
    public void Categories_OpensAFreeCategorysWords_AndTheLockedOnesThePurchasePage()
    {
        var main = Start();
        Choose(main, "Categories");
        var categories = Rows(Shown(main));

        categories[0].SendTapped();
        var hotel = Assert.IsType<WordsListPage>(Shown(main));
        Assert.Equal("Hotel", hotel.Title);
        Assert.Equal(["Room", "Key", "Bed"], Rows(hotel).Select(row => Word(row).Word.OriginalText));

        // Rows of the earlier categories page are still tapped; category 2 is locked, so Purchase
        // opens.
        categories[2].SendTapped();
        Assert.IsType<PurchasePage>(Shown(main));
    }
}
