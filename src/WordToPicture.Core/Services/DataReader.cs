using WordToPicture.Core.Models;
using WordToPicture.Core.ViewModels;

namespace WordToPicture.Core.Services;

// Reads the embedded tables: tab-separated, the first row names the columns, one column per supported language.
public class DataReader
{
    public static IEnumerable<Dictionary<string, string>> ReadTable(string name)
    {
        using var reader = new StreamReader(typeof(DataReader).Assembly.GetManifestResourceStream(name)!);
        var rows = reader.ReadToEnd().Split('\n').Select(line => line.TrimEnd('\r').Split('\t')).Where(cells => cells.Length > 1).ToList();
        return rows.Skip(1).Select(cells => rows[0].Zip(cells).ToDictionary(cell => cell.First, cell => cell.Second));
    }

    // Words.tsv: a "free" or "locked" row is a category, the "word" rows after it are its words.
    public Dictionary<Category, List<Word>> ReadWords()
    {
        var lang = new UserSettingsViewModel().Lang.Full;
        var isLite = DependencyService.Get<AppSettings>().IsLite;
        var words = new Dictionary<Category, List<Word>>();
        var categoryWords = new List<Word>();
        foreach (var row in ReadTable("Words.tsv"))
        {
            if (row["kind"] == "word")
                categoryWords.Add(new Word(row[lang], row["en"], lang == "en" ? "" : row[lang], row["image"]));
            else
                words.Add(new Category(row[lang], row["image"], row["kind"] == "free" || !isLite), categoryWords = new List<Word>());
        }
        return words;
    }
}
