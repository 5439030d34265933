// Stand-in for .NET MAUI's bindable objects, bindings, commands and DependencyService: it keeps values and the element tree, and draws nothing.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Microsoft.Maui.Controls.Xaml;

namespace Microsoft.Maui.Controls;

public class BindableProperty
{
    private BindableProperty(string propertyName, object? defaultValue) => (PropertyName, DefaultValue) = (propertyName, defaultValue);

    public string PropertyName { get; }
    public object? DefaultValue { get; }

    public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object? defaultValue = null) =>
        new(propertyName, defaultValue);
}

/// <summary>
/// Only three modes exist here; MAUI also has OneWayToSource and OneTime.
/// </summary>
public enum BindingMode { Default, TwoWay, OneWay }

public class Binding
{
    public string Path { get; set; } = "";
    public BindingMode Mode { get; set; }
}

// A binding set on one element's property: follows the dotted path from the element's BindingContext and
// re-reads it when an object on the path raises PropertyChanged for the name the path goes through.
internal sealed class BindingExpression(Element target, PropertyInfo property, Binding binding)
{
    private readonly List<(INotifyPropertyChanged Source, PropertyChangedEventHandler Handler)> _watched = new();
    private string[] Names => binding.Path.Split('.', StringSplitOptions.RemoveEmptyEntries);

    public Binding Binding => binding;

    public void Apply()
    {
        foreach (var (source, handler) in _watched) source.PropertyChanged -= handler;
        _watched.Clear();
        var value = target.BindingContext;
        foreach (var name in Names)
        {
            if (value is INotifyPropertyChanged source)
            {
                PropertyChangedEventHandler handler = (_, e) => { if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name) Apply(); };
                source.PropertyChanged += handler;
                _watched.Add((source, handler));
            }
            value = value?.GetType().GetProperty(name)?.GetValue(value);
        }
        property.SetValue(target, XamlLoader.Convert(value, property.PropertyType));
    }

    public void WriteBack()
    {
        var source = target.BindingContext;
        foreach (var name in Names[..^1]) source = source?.GetType().GetProperty(name)?.GetValue(source);
        source?.GetType().GetProperty(Names[^1])?.SetValue(source, property.GetValue(target));
    }
}

public class Element : INotifyPropertyChanged
{
    private readonly Dictionary<string, object?> _values = new();
    private readonly Dictionary<string, BindingExpression> _bindings = new();
    private readonly List<Element> _children = new();
    private object? _bindingContext;

    public event PropertyChangedEventHandler? PropertyChanged;

    public Element Parent { get; private set; } = null!;

    // Inherited from the parent unless set on the element itself.
    public object? BindingContext
    {
        get => _bindingContext ?? Parent?.BindingContext;
        set { _bindingContext = value; OnBindingContextChanged(); }
    }

    public object GetValue(BindableProperty property) =>
        (_values.TryGetValue(property.PropertyName, out var value) ? value : property.DefaultValue)!;

    public void SetValue(BindableProperty property, object? value)
    {
        if (Equals(GetValue(property), value)) return;
        _values[property.PropertyName] = value;
        OnPropertyChanged(property.PropertyName);
    }

    public void SetBinding(string propertyName, Binding binding)
    {
        var expression = _bindings[propertyName] = new BindingExpression(this, GetType().GetProperty(propertyName)!, binding);
        expression.Apply();
    }

    protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
    {
        if (EqualityComparer<T>.Default.Equals(field, value)) return false;
        field = value;
        OnPropertyChanged(propertyName);
        return true;
    }

    protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        if (_bindings.TryGetValue(propertyName, out var expression) &&
            (expression.Binding.Mode == BindingMode.TwoWay || expression.Binding.Mode == BindingMode.Default && IsTwoWayByDefault(propertyName)))
            expression.WriteBack();
    }

    protected virtual bool IsTwoWayByDefault(string propertyName) => false;

    // Makes the element a child of this one: sets its Parent and hands on the BindingContext.
    protected internal T Adopt<T>(T child) where T : Element?
    {
        if (child == null) return child;
        child.Parent?._children.Remove(child);
        child.Parent = this;
        _children.Add(child);
        if (child._bindingContext == null) child.OnBindingContextChanged();
        return child;
    }

    private void OnBindingContextChanged()
    {
        foreach (var expression in _bindings.Values) expression.Apply();
        foreach (var child in _children.Where(c => c._bindingContext == null)) child.OnBindingContextChanged();
    }
}

// A list of child elements: what is added becomes a child of the owner.
internal class ChildList<T>(Element owner) : Collection<T> where T : Element
{
    protected override void InsertItem(int index, T item) => base.InsertItem(index, owner.Adopt(item));
}

/// <summary>
/// Here CanExecute is always true and the parameter is ignored; MAUI's Command can take a
/// can-execute test and raises CanExecuteChanged through ChangeCanExecute.
/// </summary>
public class Command(Action execute) : ICommand
{
    public event EventHandler? CanExecuteChanged { add { } remove { } }

    public bool CanExecute(object? parameter) => true;

    public void Execute(object? parameter) => execute();
}

public static class DependencyService
{
    private static readonly Dictionary<Type, Func<object>> _factories = new();
    private static readonly Dictionary<Type, object> _instances = new();

    public static void Register<T>() where T : class, new() => Register<T, T>();

    // Replaces the entry: the next Get makes a new instance.
    public static void Register<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface, new()
    {
        _factories[typeof(TInterface)] = () => new TImplementation();
        _instances.Remove(typeof(TInterface));
    }

    /// <summary>
    /// Here an unregistered type throws KeyNotFoundException, whereas MAUI's DependencyService.Get
    /// returns null.
    /// </summary>
    public static T Get<T>() where T : class
    {
        if (!_instances.TryGetValue(typeof(T), out var instance))
            _instances[typeof(T)] = instance = _factories[typeof(T)]();
        return (T)instance;
    }
}
