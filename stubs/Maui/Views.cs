// Stand-in for .NET MAUI's views, cells and gestures: only the members the app's code and XAML use. It draws nothing;
// the Send* methods are the user's hand, for the host, tests and tries.
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;

namespace Microsoft.Maui.Controls;

public class VisualElement : Element
{
    public double Width { get; internal set; } = -1;
    public double Height { get; internal set; } = -1;
    public double Scale { get; set; } = 1;
    public double AnchorX { get; set; } = 0.5;
    public double AnchorY { get; set; } = 0.5;
    public double TranslationX { get; set; }
    public double TranslationY { get; set; }
    public bool IsVisible { get; set; } = true;
    public bool IsFocused { get; private set; }

    public void Unfocus() => IsFocused = false;

    // Animations end at once.
    public Task<bool> ScaleTo(double scale, uint length = 250, Easing? easing = null)
    {
        Scale = scale;
        return Task.FromResult(true);
    }

    public Task<bool> TranslateTo(double x, double y, uint length = 250, Easing? easing = null)
    {
        (TranslationX, TranslationY) = (x, y);
        return Task.FromResult(true);
    }
}

public class View : VisualElement
{
    public IList<GestureRecognizer> GestureRecognizers => field ??= new ChildList<GestureRecognizer>(this);
}

public class Layout : View
{
    public IList<View> Children => field ??= new ChildList<View>(this);
}

public class StackLayout : Layout;

public class Grid : Layout
{
    public List<RowDefinition> RowDefinitions { get; } = new();
}

public class RowDefinition
{
    public object? Height { get; set; }
}

public class ContentView : View
{
    public View Content { get; set => field = Adopt(value); } = null!;
}

public class ScrollView : ContentView;

public class Border : ContentView;

public class Label : View
{
    public string? Text { get; set; }
    public FormattedString? FormattedText { get; set => field = Adopt(value); }
}

public class FormattedString : Element
{
    public IList<Span> Spans => field ??= new ChildList<Span>(this);
}

public class Span : Element
{
    public string? Text { get; set; }
}

public class Image : View
{
    public string? Source { get; set; }
}

public class Button : View
{
    public string? Text { get; set; }
    public ICommand? Command { get; set; }

    public event EventHandler? Clicked;

    /// <summary>
    /// Here the command runs with a null parameter and without a CanExecute check; MAUI passes
    /// CommandParameter and disables the button while CanExecute is false.
    /// </summary>
    public void SendClicked()
    {
        Clicked?.Invoke(this, EventArgs.Empty);
        Command?.Execute(null);
    }
}

public class ImageButton : Button
{
    public string? Source { get; set; }
}

// A page's toolbar button: clicked like a button.
public class ToolbarItem : Button;

public class SearchBar : View
{
    public string? Placeholder { get; set; }

    // Setting it types.
    public string? Text { get; set => Set(ref field, value); }

    protected override bool IsTwoWayByDefault(string propertyName) => propertyName == nameof(Text);
}

public class Picker : View
{
    public IList? ItemsSource { get; set; }

    /// <summary>
    /// Any value is stored here; MAUI clamps SelectedIndex to the range of the items.
    /// </summary>
    public int SelectedIndex
    {
        get;
        set { if (Set(ref field, value)) SelectedIndexChanged?.Invoke(this, EventArgs.Empty); }
    } = -1;

    public event EventHandler? SelectedIndexChanged;
}

public class ListView : View
{
    private List<Cell>? _cells;

    public IEnumerable? ItemsSource
    {
        get;
        set
        {
            if (field is INotifyCollectionChanged old) old.CollectionChanged -= OnItemsChanged;
            field = value;
            if (value is INotifyCollectionChanged items) items.CollectionChanged += OnItemsChanged;
            _cells = null;
        }
    }

    public DataTemplate? ItemTemplate { get; set; }

    public object? SelectedItem
    {
        get;
        set { if (Set(ref field, value)) ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(value)); }
    }

    public event EventHandler<SelectedItemChangedEventArgs>? ItemSelected;

    // The cells made from ItemTemplate for the current items, each with its item as BindingContext.
    public IReadOnlyList<Cell> TemplatedItems => _cells ??= ItemsSource?.Cast<object>().Select(MakeCell).ToList() ?? new();

    private Cell MakeCell(object item)
    {
        var cell = (Cell)ItemTemplate!.CreateContent();
        cell.BindingContext = item;
        return Adopt(cell);
    }

    private void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs e) => _cells = null;
}

public class SelectedItemChangedEventArgs(object? selectedItem) : EventArgs
{
    public object? SelectedItem { get; } = selectedItem;
}

public class Cell : Element
{
    public event EventHandler? Tapped;

    public void SendTapped() => Tapped?.Invoke(this, EventArgs.Empty);
}

public class ViewCell : Cell
{
    public View? View { get; set => field = Adopt(value); }

    /// <summary>
    /// Empty here; in MAUI this makes the cell measure its size again.
    /// </summary>
    public void ForceUpdateSize() { }
}

public class DataTemplate(Func<object> loadTemplate)
{
    public object CreateContent() => loadTemplate();
}

public class GestureRecognizer : Element;

public class TapGestureRecognizer : GestureRecognizer
{
    public event EventHandler? Tapped;

    // One call is one gesture, of as many taps as the recognizer asks for.
    public void SendTapped(View view) => Tapped?.Invoke(view, EventArgs.Empty);
}

public class PanGestureRecognizer : GestureRecognizer
{
    public event EventHandler<PanUpdatedEventArgs>? PanUpdated;

    public void SendPan(View view, GestureStatus status, double totalX, double totalY) =>
        PanUpdated?.Invoke(view, new PanUpdatedEventArgs(status, totalX, totalY));
}

public enum GestureStatus { Started, Running, Completed, Canceled }

public class PanUpdatedEventArgs(GestureStatus statusType, double totalX, double totalY) : EventArgs
{
    public GestureStatus StatusType { get; } = statusType;
    public double TotalX { get; } = totalX;
    public double TotalY { get; } = totalY;
}
