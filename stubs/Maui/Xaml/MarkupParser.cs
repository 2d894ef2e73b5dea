// Part of the XAML stand-in: parses and evaluates a markup extension such as
// {Binding Path=Name, Source={RelativeSource AncestorType={x:Type vm:Page}}} or {x:Static res:Texts.Title}.
using System.Reflection;
using System.Xml.Linq;

namespace Microsoft.Maui.Controls.Xaml;

internal sealed class MarkupParser(string text, XElement scope, Assembly assembly, Func<string, object> staticResource)
{
    private int _position;

    public object? Parse()
    {
        var value = ParseExtension();
        SkipSpaces();
        return _position == text.Length ? value : throw Error("text after the markup extension");
    }

    private XamlParseException Error(string what) => new($"{what} in '{text}'", scope);

    private void SkipSpaces()
    {
        while (_position < text.Length && char.IsWhiteSpace(text[_position]))
        {
            _position++;
        }
    }

    private void Expect(char c)
    {
        SkipSpaces();
        if (_position >= text.Length || text[_position] != c)
        {
            throw Error($"'{c}' expected");
        }

        _position++;
    }

    private object? ParseExtension()
    {
        Expect('{');
        SkipSpaces();
        var start = _position;
        while (_position < text.Length && !char.IsWhiteSpace(text[_position]) && text[_position] != '}')
        {
            _position++;
        }

        var name = text[start.._position];
        var positional = new List<object?>();
        var named = new Dictionary<string, object?>(StringComparer.Ordinal);
        SkipSpaces();
        while (_position < text.Length && text[_position] != '}')
        {
            object? value;
            string? key = null;
            SkipSpaces();
            if (text[_position] == '{')
            {
                value = ParseExtension();
            }
            else
            {
                var token = ReadToken();
                SkipSpaces();
                if (_position < text.Length && text[_position] == '=')
                {
                    _position++;
                    SkipSpaces();
                    key = token.Trim();
                    value = _position < text.Length && text[_position] == '{' ? ParseExtension() : ReadToken().Trim();
                }
                else
                {
                    value = token.Trim();
                }
            }

            if (key != null)
            {
                named[key] = value;
            }
            else
            {
                positional.Add(value);
            }

            SkipSpaces();
            if (_position < text.Length && text[_position] == ',')
            {
                _position++;
            }

            SkipSpaces();
        }

        Expect('}');
        return Evaluate(name, positional, named);
    }

    private string ReadToken()
    {
        var start = _position;
        var quote = _position < text.Length && text[_position] == '\'';
        if (quote)
        {
            var end = text.IndexOf('\'', _position + 1);
            _position = end + 1;
            return text[(start + 1)..end];
        }

        while (_position < text.Length && text[_position] is not (',' or '}' or '='))
        {
            _position++;
        }

        return text[start.._position];
    }

    private object? Evaluate(string name, List<object?> positional, Dictionary<string, object?> named)
    {
        object? Arg(string key, int index = -1) =>
            named.TryGetValue(key, out var value) ? value : index >= 0 && index < positional.Count ? positional[index] : null;

        string? Text(string key, int index = -1) => Arg(key, index)?.ToString();

        // The prefix is dropped without being checked, so any prefix selects these extensions.
        // MAUI instead resolves the prefixed name in its xmlns and also tries the name with
        // "Extension" appended.
        switch (StripPrefix(name))
        {
            case "Binding":
                // Named arguments not read below, such as UpdateSourceEventName, are dropped
                // without error here. MAUI's Binding extension sets UpdateSourceEventName.
                var binding = new Binding(Text("Path", 0) ?? Binding.SelfPath)
                {
                    Source = Arg("Source"),
                    StringFormat = Text("StringFormat"),
                    Converter = Arg("Converter") as IValueConverter,
                    ConverterParameter = Arg("ConverterParameter"),
                    FallbackValue = Arg("FallbackValue"),
                    TargetNullValue = Arg("TargetNullValue")
                };
                if (Text("Mode") is { } mode)
                {
                    binding.Mode = Enum.Parse<BindingMode>(mode);
                }

                return binding;
            case "RelativeSource":
                var ancestorType = Arg("AncestorType") as Type;
                var sourceMode = Text("Mode", 0) is { } m ? Enum.Parse<RelativeBindingSourceMode>(m) :
                    ancestorType != null && !typeof(Element).IsAssignableFrom(ancestorType)
                        ? RelativeBindingSourceMode.FindAncestorBindingContext
                        : RelativeBindingSourceMode.FindAncestor;
                return new RelativeBindingSource(sourceMode, ancestorType, int.TryParse(Text("AncestorLevel"), out var level) ? level : 1);
            case "StaticResource":
                return staticResource(Text("Key", 0)!);
            case "DynamicResource":
                return new DynamicResourceReference(Text("Key", 0)!);
            case "Static":
                return StaticMember(Text("Member", 0)!);
            case "Type":
                return XamlLoader.ResolveType(Text("TypeName", 0)!, scope, assembly);
            case "Null":
                return null;
            case "AppThemeBinding":
                return new AppThemeBinding { Light = Arg("Light"), Dark = Arg("Dark"), Default = Arg("Default") };
            case "DataTemplate":
                return new DataTemplate(XamlLoader.ResolveType(Text("TypeName", 0)!, scope, assembly));
            // Any other extension name fails here. MAUI also accepts x:Reference, TemplateBinding,
            // OnPlatform, OnIdiom and custom IMarkupExtension classes.
            default:
                throw Error($"unknown markup extension {name}");
        }
    }

    private static string StripPrefix(string name)
    {
        var colon = name.IndexOf(':');
        return colon < 0 ? name : name[(colon + 1)..];
    }

    private object? StaticMember(string member)
    {
        var dot = member.LastIndexOf('.');
        var type = XamlLoader.ResolveType(member[..dot], scope, assembly);
        var name = member[(dot + 1)..];
        const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        return type.GetProperty(name, flags)?.GetValue(null)
            ?? type.GetField(name, flags)?.GetValue(null)
            ?? (type.GetProperty(name, flags) == null && type.GetField(name, flags) == null
                ? throw Error($"no static member {member}")
                : null);
    }
}
