// Stand-in for .NET MAUI's app builder: Build() installs the phone's stand-ins (StandInDevice); the host creates the App from it.
using Microsoft.Maui.Controls;

namespace Microsoft.Maui.Hosting;

public interface IMauiHandlersCollection;

public class MauiAppBuilder : IMauiHandlersCollection
{
    private Func<Application>? _createApp;

    public MauiAppBuilder UseMauiApp<TApp>() where TApp : Application, new()
    {
        _createApp = () => new TApp();
        return this;
    }

    // The stand-in draws nothing, so it has no handlers to configure.
    public MauiAppBuilder ConfigureMauiHandlers(Action<IMauiHandlersCollection>? configureDelegate)
    {
        configureDelegate?.Invoke(this);
        return this;
    }

    public MauiApp Build()
    {
        StandInDevice.Install();
        return new MauiApp(_createApp!);
    }
}

public class MauiApp(Func<Application> createApp)
{
    public static MauiAppBuilder CreateBuilder(bool useDefaults = true) => new();

    public Application CreateApp() => createApp();
}
