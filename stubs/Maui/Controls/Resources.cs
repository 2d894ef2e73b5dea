// Stand-in for Microsoft.Maui.Controls.ResourceDictionary, Style and Setter: keyed resources with merged
// dictionaries (a Source XAML file of this or another assembly) and styles whose setters give values
// below the local ones.
using System.Collections;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Microsoft.Maui.Controls;

public class ResourceDictionary : IDictionary<string, object>
{
    private readonly Dictionary<string, object> _own = new();
    private readonly ObservableCollection<ResourceDictionary> _merged = new();
    private Uri? _source;

    public ICollection<ResourceDictionary> MergedDictionaries => _merged;

    /// <summary>A XAML file, "path/File.xaml" in the assembly of the XAML that names it, or "path/File.xaml;assembly=Name".</summary>
    public Uri? Source
    {
        get => _source;
        set => SetAndLoadSource(value, value?.OriginalString ?? string.Empty, Assembly.GetCallingAssembly());
    }

    public void SetAndLoadSource(Uri? value, string resourcePath, Assembly assembly)
    {
        _source = value;
        if (value == null)
        {
            return;
        }

        var path = value.OriginalString;
        var separator = path.IndexOf(";assembly=", StringComparison.Ordinal);
        if (separator >= 0)
        {
            assembly = Assembly.Load(path[(separator + ";assembly=".Length)..]);
            path = path[..separator];
        }

        Xaml.XamlLoader.LoadResourceDictionary(this, assembly, path);
    }

    public object this[string key]
    {
        get => TryGetValue(key, out var value) ? value! : throw new KeyNotFoundException($"The resource '{key}' is not present in the dictionary.");
        set => _own[key] = value;
    }

    public bool TryGetValue(string key, out object value)
    {
        if (_own.TryGetValue(key, out value!))
        {
            return true;
        }

        foreach (var merged in _merged.Reverse())
        {
            if (merged.TryGetValue(key, out value))
            {
                return true;
            }
        }

        return false;
    }

    public void Add(string key, object value) => _own.Add(key, value);

    /// <summary>An implicit style: the key is the full name of its target type.</summary>
    public void Add(Style style) => _own[style.TargetType.FullName!] = style;

    public void Add(ResourceDictionary mergedResourceDictionary) => _merged.Add(mergedResourceDictionary);

    public bool ContainsKey(string key) => TryGetValue(key, out _);

    public bool Remove(string key) => _own.Remove(key);

    public ICollection<string> Keys => _own.Keys;

    public ICollection<object> Values => _own.Values;

    public int Count => _own.Count;

    public bool IsReadOnly => false;

    public void Add(KeyValuePair<string, object> item) => _own.Add(item.Key, item.Value);

    public void Clear() => _own.Clear();

    public bool Contains(KeyValuePair<string, object> item) => _own.Contains(item);

    public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => ((IDictionary<string, object>)_own).CopyTo(array, arrayIndex);

    public bool Remove(KeyValuePair<string, object> item) => ((IDictionary<string, object>)_own).Remove(item);

    public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _own.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

[ContentProperty(nameof(Setters))]
public sealed class Style
{
    public Style(Type targetType)
    {
        TargetType = targetType;
    }

    public Type TargetType { get; }

    public Style? BasedOn { get; set; }

    public bool ApplyToDerivedTypes { get; set; }

    public IList<Setter> Setters { get; } = new List<Setter>();

    internal void Apply(BindableObject target)
    {
        BasedOn?.Apply(target);
        foreach (var setter in Setters)
        {
            setter.Apply(target);
        }
    }

    internal void UnApply(BindableObject target)
    {
        foreach (var setter in Setters)
        {
            setter.UnApply(target);
        }

        BasedOn?.UnApply(target);
    }
}

[ContentProperty(nameof(Value))]
public sealed class Setter
{
    public BindableProperty Property { get; set; } = null!;

    public object? Value { get; set; }

    /// <summary>
    /// TargetName is not used here: Apply always sets the value on the target itself, while MAUI's
    /// visual-state setters put it on the element with that name.
    /// </summary>
    public string? TargetName { get; set; }

    internal void Apply(BindableObject target)
    {
        switch (Value)
        {
            case BindingBase binding:
                target.SetBinding(Property, binding);
                break;
            case Xaml.DynamicResourceReference dynamic when target is Element element:
                element.SetDynamicResource(Property, dynamic.Key);
                break;
            default:
                target.SetValueCore(Property, Value, BindableObject.ValueOrigin.Style);
                break;
        }
    }

    internal void UnApply(BindableObject target) => target.ClearStyleValue(Property);
}
