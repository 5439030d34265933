/*
 * Checks that the UI language follows the picker and the phone's culture, and that a chosen
 * language survives a restart.
 */
using Microsoft.Maui.Controls;
using static WordToPicture.Core.Tests.Phone;

namespace WordToPicture.Core.Tests;

public class LanguageTests
{
    [Fact]
    public void ChoosingRussian_RebuildsTheMenuAndPagesInRussian_AndANewStartKeepsIt()
    {
        var main = Start();

        // Index 1 is "ru", following the order of SupportedLangsIDs.
        Find<Picker>(main.Flyout!, "Picker").SelectedIndex = 1;

        Assert.Equal(["Все слова", "Категории", "О программе", "Покупка"], MenuTitles(main));
        var words = Shown(main);
        Assert.Equal("Все слова", words.Title);
        Assert.Equal(["Room", "Комната", "Отель"], Texts(Rows(words)[0]));
        Find<SearchBar>(words, "SearchEntry").Text = "хлеб";
        // A Russian search still finds the word, whose OriginalText stays English.
        Assert.Equal("Bread", Word(Assert.Single(Rows(words))).Word.OriginalText);

        // Restart keeps preferences, so the saved language comes back.
        main = Restart();
        Assert.Equal("Категории", MenuTitles(main)[1]);
        Find<Picker>(main.Flyout!, "Picker").SelectedIndex = 0;
        Assert.Equal("Categories", MenuTitles(main)[1]);
        // Back in English, the translation label is empty.
        Assert.Equal(["Room", "", "Hotel"], Texts(Rows(Shown(main))[0]));
    }

    /// <summary>
    /// German is unsupported, so the app falls back to English.
    /// </summary>
    [Theory]
    [InlineData("ru-RU", "Все слова")]
    [InlineData("de-DE", "All Words")]
    public void FirstStart_TakesThePhonesLanguageWhereSupported_ElseEnglish(string culture, string title)
    {
        Assert.Equal(title, Shown(Start(culture)).Title);
    }
}
