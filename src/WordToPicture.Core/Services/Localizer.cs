using WordToPicture.Core.ViewModels;

namespace WordToPicture.Core.Services;

// The UI strings in the language saved when the localizer is made.
public class Localizer : ILocalizer
{
    private readonly Dictionary<string, string> _strings;

    public Localizer()
    {
        var lang = new UserSettingsViewModel().Lang.Full;
        _strings = DataReader.ReadTable("Strings.tsv").ToDictionary(row => row["key"], row => row[lang]);
    }

    public string GetString(string key) => _strings[key];
}
