using Microsoft.Maui.Storage;
using WordToPicture.Core.Models;

namespace WordToPicture.Core.ViewModels;

// The user's settings, kept in the phone's preferences.
public class UserSettingsViewModel : NotifiedModel
{
    public Language Lang { get; set; } = new(Preferences.Get(nameof(Lang), "en"));

    public bool IsRated { get; set; } = Preferences.Get(nameof(IsRated), false);

    // The names shown in the language picker, in the order of SupportedLangsIDs.
    public List<string> SupportedLangs { get; } = ["English", "Русский"];

    public List<string> SupportedLangsIDs { get; } = ["en", "ru"];

    public void Save()
    {
        Preferences.Set(nameof(Lang), Lang.Full);
        Preferences.Set(nameof(IsRated), IsRated);
    }
}
