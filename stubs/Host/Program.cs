// Stand-in for the phone's app head: starts the app as the phone would and prints what its window shows.
using System.Collections;
using Microsoft.Maui.Controls;
using WordToPicture.Core;
using WordToPicture.Core.Services;

namespace WordToPicture.Host;

public static class Program
{
    // The members through which a page or view shows what it holds.
    private static readonly string[] Parts = ["Flyout", "Detail", "CurrentPage", "ToolbarItems", "Content", "Children", "FormattedText", "Spans", "TemplatedItems", "View"];

    public static Window Start()
    {
        DependencyService.Register<IAdInterstitial, AdInterstitial>();
        return MauiProgram.CreateMauiApp().CreateApp().OpenWindow();
    }

    public static void Main() => Print(Start().Page, "");

    private static void Print(object node, string indent)
    {
        if (node is VisualElement { IsVisible: false }) return;
        var text = Read(node, "Title") ?? Read(node, "Text");
        Console.WriteLine($"{indent}{node.GetType().Name}{(text is null or "" ? "" : ": " + text)}");
        foreach (var part in Parts.Select(name => Read(node, name)))
        {
            if (part is IEnumerable items and not string) foreach (var item in items) Print(item, indent + "  ");
            else if (part != null) Print(part, indent + "  ");
        }
    }

    private static object? Read(object node, string name) => node.GetType().GetProperty(name)?.GetValue(node);
}

// Stand-in for the phone's ad SDK: records the interstitial ad unit and how many ads were shown.
public class AdInterstitial : IAdInterstitial
{
    public string? AdUnit { get; private set; }
    public int Shown { get; private set; }

    public void InitAd(string adUnit) => AdUnit = adUnit;

    public void ShowAd() => Shown++;
}
