// Stand-in for .NET MAUI's XAML: InitializeComponent, written by the XAML step (Maui.targets), loads the page's XAML into
// it at run time. Attributes and property elements that the stand-in has no property for are visual and skipped.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls.Xaml;

public enum XamlCompilationOptions { Skip = 1, Compile = 2 }

public class XamlCompilationAttribute : Attribute
{
    public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { }
}

public class XamlFilePathAttribute : Attribute
{
    public XamlFilePathAttribute(string filePath) { }
}

public static class XamlLoader
{
    private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";

    // Where an element's children go when they are not in a property element.
    private static readonly string[] ContentProperties = ["Content", "Children", "View", "Spans", "Setters"];

    public static void Load(object root, string xaml) => new Loader(root).Fill(root, XElement.Parse(xaml));

    internal static object? Convert(object? value, Type type)
    {
        if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
        if (type.IsInstanceOfType(value)) return value;
        if (type.IsEnum) return Enum.Parse(type, value.ToString()!);
        if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        return type.GetMethod("Parse", [typeof(string)])!.Invoke(null, [value.ToString()]);
    }

    private sealed class Loader(object root)
    {
        private readonly List<ResourceDictionary> _resources = new();

        public void Fill(object target, XElement element)
        {
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace == XNamespace.None))
                Set(target, element, attribute.Name.LocalName, attribute.Value);

            foreach (var child in element.Elements())
            {
                var name = child.Name.LocalName;
                if (!name.Contains('.'))
                    Add(target, ContentProperties.Select(target.GetType().GetProperty).FirstOrDefault(p => p != null), child);
                else if (target.GetType().GetProperty(name[(name.IndexOf('.') + 1)..]) is { } property)
                    foreach (var value in child.Elements()) Add(target, property, value);
            }
        }

        private object Create(XElement element)
        {
            var type = ResolveType(element.Name);
            object value;
            if (type == typeof(DataTemplate))
                value = new DataTemplate(() => Create(element.Elements().Single()));
            else if (!element.HasElements && element.Value.Trim() is { Length: > 0 } text)
                value = Convert(text, type)!;
            else
            {
                value = Activator.CreateInstance(type)!;
                if (value is ResourceDictionary resources) _resources.Add(resources);
                Fill(value, element);
            }

            if (element.Attribute(X + "Name") is { } name)
                root.GetType().GetField(name.Value, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(root, value);
            return value;
        }

        private void Add(object target, PropertyInfo? property, XElement element)
        {
            var value = Create(element);
            if (target is ResourceDictionary resources)
            {
                // Entries without x:Key are implicit styles, which the stand-in does not apply.
                if (element.Attribute(X + "Key") is { } key) resources[key.Value] = value;
            }
            else if (property!.GetValue(target) is IList list) list.Add(value);
            else property.SetValue(target, value);
        }

        private void Set(object target, XElement element, string name, string text)
        {
            if (target.GetType().GetEvent(name) is { } handled)
            {
                var handler = root.GetType().GetMethod(text, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)!;
                handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType!, root, handler));
                return;
            }

            var value = Evaluate(element, text);
            if (target.GetType().GetProperty(name) is not { CanWrite: true } property) return;
            if (value is Binding binding) ((Element)target).SetBinding(name, binding);
            else property.SetValue(target, Convert(value, property.PropertyType));
        }

        // {Binding Path, Mode=...}, {StaticResource Key} and {x:Static Type.Member}; anything else is a plain value.
        private object? Evaluate(XElement element, string text)
        {
            if (!text.StartsWith('{')) return text;
            var parts = text[1..^1].Split(' ', 2, StringSplitOptions.TrimEntries);
            var argument = parts.Length > 1 ? parts[1] : "";
            switch (parts[0])
            {
                case "Binding":
                    var binding = new Binding();
                    foreach (var setting in argument.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (setting.Split('=') is [var key, var settingValue])
                        {
                            var property = typeof(Binding).GetProperty(key)!;
                            property.SetValue(binding, Convert(settingValue, property.PropertyType));
                        }
                        else binding.Path = setting;
                    }
                    return binding;
                case "StaticResource":
                    // Searches every dictionary met so far in this XAML, then the app's, and
                    // throws when none has the key; MAUI looks only through the element's own and
                    // its ancestors' resources before the app's.
                    return _resources.Append(Application.Current.Resources).First(r => r.ContainsKey(argument))[argument];
                case "x:Static":
                    var dot = argument.LastIndexOf('.');
                    var type = ResolveType(element.GetDefaultNamespace() + argument[..dot]);
                    return type.GetField(argument[(dot + 1)..])!.GetValue(null);
                default:
                    // Any other markup extension throws here, whereas MAUI also knows ones such as
                    // DynamicResource and x:Null.
                    throw new NotSupportedException(text);
            }
        }

        private Type ResolveType(XName name)
        {
            var ns = name.NamespaceName;
            if (!ns.StartsWith("clr-namespace:"))
                return typeof(Element).Assembly.GetType("Microsoft.Maui.Controls." + name.LocalName)
                       ?? typeof(Color).Assembly.GetType("Microsoft.Maui.Graphics." + name.LocalName)
                       ?? throw new NotSupportedException(name.ToString());
            var parts = ns["clr-namespace:".Length..].Split(";assembly=");
            var assembly = parts.Length > 1 ? Assembly.Load(parts[1]) : root.GetType().Assembly;
            return assembly.GetType(parts[0] + "." + name.LocalName) ?? throw new NotSupportedException(name.ToString());
        }
    }
}
