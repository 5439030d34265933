/*
 * Starts the app: the App constructor loads its XAML, runs Bootstrapper type registration and
 * language setup, then initializes an interstitial ad with a unit id from IAppProvider.
 * CreateWindow opens MainPage in a new window. MauiProgram builds the MAUI host around App, with
 * optional handler configuration.
 */
using System.Runtime.ExceptionServices;
using WordToPicture.Core.Ioc;
using WordToPicture.Core.Resources.Styles;
using WordToPicture.Core.Services;
using WordToPicture.Core.Views;
using Application = Microsoft.Maui.Controls.Application;
using Window = Microsoft.Maui.Controls.Window;

namespace WordToPicture.Core;

public partial class App : Application
{
    public App()
    {
        InitializeComponent();

        // Registration and language setup run before the ad calls below, which resolve their
        // services through DependencyService.
        new Bootstrapper()
            .RegisterTypes()
            .InitLanguage();

        // Init Ad
        var adUnit = DependencyService.Get<IAppProvider>().GetInterstitialAdUnitId();
        DependencyService.Get<IAdInterstitial>().InitAd(adUnit);
    }

    protected override Window CreateWindow(IActivationState? activationState)
    {
        return new Window(new MainPage());
    }

    protected override void OnStart()
    {
    }

    protected override void OnSleep()
    {
    }

    protected override void OnResume()
    {
    }
}

public static class MauiProgram
{
	/// <summary>
	/// configureHandlers may be null and is passed unchanged to ConfigureMauiHandlers.
	/// </summary>
	public static MauiApp CreateMauiApp(Action<IMauiHandlersCollection>? configureHandlers = null)
    {
		var builder = MauiApp.CreateBuilder(useDefaults: true);

        builder.UseMauiApp<App>()
            .ConfigureMauiHandlers(configureHandlers);

		return builder.Build();
	}
}
