/*
 * Registers the app's services with DependencyService and picks the interface language on a first
 * start. RegisterTypes returns the bootstrapper so that InitLanguage can be chained after it.
 * Localizer reads the saved language when it is built, so InitLanguage has to run first.
 */
using System.Globalization;
using Microsoft.Maui.Storage;
using WordToPicture.Core.Models;
using WordToPicture.Core.Services;
using WordToPicture.Core.ViewModels;

namespace WordToPicture.Core.Ioc;

public class Bootstrapper
{
    public Bootstrapper RegisterTypes()
    {
        DependencyService.Register<ILocalizer, Localizer>();
        DependencyService.Register<AppSettings>();
        DependencyService.Register<IAppProvider, AppProvider>();
        DependencyService.Register<DataReader>();
        return this;
    }

    // The saved language stays; on a first start the phone's language is saved where supported, else English.
    public void InitLanguage()
    {
        if (Preferences.ContainsKey(nameof(UserSettingsViewModel.Lang))) return;

        var userSettings = new UserSettingsViewModel();
        var phoneLang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        // A phone in Russian gives "ru", which is in SupportedLangsIDs and is saved. A phone in
        // German gives "de", so "en" is saved.
        userSettings.Lang = new Language(userSettings.SupportedLangsIDs.Contains(phoneLang) ? phoneLang : "en");
        userSettings.Save();
    }
}
