// Stand-in for .NET MAUI's application, window, pages and resources. A page shown (window opened, Detail set,
// page pushed) gets Appearing and is laid out at one fixed screen size; alerts are answered by StandInDevice.
namespace Microsoft.Maui.Controls;

public class Application : Element
{
    public Application() => Current = this;

    public static Application Current { get; private set; } = null!;

    public ResourceDictionary Resources { get; set; } = new();

    public IList<Window> Windows { get; } = new List<Window>();

    /// <summary>
    /// Throws here unless overridden; MAUI's base builds the window from MainPage, which this
    /// Application lacks.
    /// </summary>
    protected virtual Window CreateWindow(IActivationState? activationState) => throw new NotImplementedException();

    protected virtual void OnStart() { }
    protected virtual void OnSleep() { }
    protected virtual void OnResume() { }

    // What the phone does when the app starts: opens its window and shows its page.
    public Window OpenWindow()
    {
        var window = CreateWindow(null);
        Windows.Add(window);
        window.Page.Show();
        OnStart();
        return window;
    }
}

public class Window(Page page)
{
    public Page Page { get; } = page;
}

public interface INavigation
{
    Task PushAsync(Page page);
}

public class Page : VisualElement
{
    private const double ScreenWidth = 400, ScreenHeight = 800;

    public string? Title { get; set; }

    public IList<ToolbarItem> ToolbarItems => field ??= new ChildList<ToolbarItem>(this);

    /// <summary>
    /// Works here only for a page whose Parent is a NavigationPage; MAUI gives every page a
    /// navigation object.
    /// </summary>
    public INavigation Navigation => (INavigation)Parent;

    protected bool IsShown { get; private set; }

    public event EventHandler? Appearing;

    protected virtual void OnAppearing() { }

    protected virtual void OnSizeAllocated(double width, double height) { }

    public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
    {
        StandInDevice.Alerts.Add(title);
        return Task.FromResult(StandInDevice.AlertAnswer);
    }

    internal virtual void Show()
    {
        IsShown = true;
        OnAppearing();
        Appearing?.Invoke(this, EventArgs.Empty);
        (Width, Height) = (ScreenWidth, ScreenHeight);
        if (this is ContentPage { Content: { } content }) (content.Width, content.Height) = (Width, Height);
        OnSizeAllocated(Width, Height);
    }
}

public class ContentPage : Page
{
    public View Content { get; set => field = Adopt(value); } = null!;
}

public class NavigationPage : Page, INavigation
{
    private readonly List<Page> _stack = new();

    public NavigationPage(Page root) => PushAsync(root);

    public Page RootPage => _stack[0];

    public Page CurrentPage => _stack[^1];

    public Task PushAsync(Page page)
    {
        _stack.Add(Adopt(page));
        if (IsShown) page.Show();
        return Task.CompletedTask;
    }

    internal override void Show()
    {
        base.Show();
        CurrentPage.Show();
    }
}

public enum FlyoutLayoutBehavior { Default, Popover }

public class FlyoutPage : Page
{
    public Page? Flyout { get; set => field = ShowIfShown(value); }

    public Page? Detail { get; set => field = ShowIfShown(value); }

    public bool IsPresented { get; set; }

    public FlyoutLayoutBehavior FlyoutLayoutBehavior { get; set; }

    internal override void Show()
    {
        base.Show();
        Flyout?.Show();
        Detail?.Show();
    }

    private Page? ShowIfShown(Page? page)
    {
        Adopt(page);
        if (IsShown) page?.Show();
        return page;
    }
}

public class ResourceDictionary : Dictionary<string, object>;

// Styles are parsed and not applied: the stand-in draws nothing.
public class Style
{
    public List<Setter> Setters { get; } = new();
}

public class Setter
{
    public string? Property { get; set; }
    public object? Value { get; set; }
}

public struct LayoutOptions
{
    public static readonly LayoutOptions Center = new();
}
