// Stand-in for the MAUI bindings: Binding (path through properties, source, relative source, mode,
// converter, string format), AppThemeBinding (the light value: the device runs the light theme) and the
// expression that keeps a target property in step with its source (INotifyPropertyChanged both ways).
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Microsoft.Maui.Controls;

public enum BindingMode
{
    Default,
    TwoWay,
    OneWay,
    OneWayToSource,
    OneTime
}

public interface IValueConverter
{
    object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture);

    object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture);
}

public abstract class BindingBase
{
    public BindingMode Mode { get; set; }

    public string? StringFormat { get; set; }

    public object? FallbackValue { get; set; }

    public object? TargetNullValue { get; set; }

    internal abstract BindingExpression CreateExpression(BindableObject target, BindableProperty property);
}

public enum RelativeBindingSourceMode
{
    TemplatedParent,
    Self,
    FindAncestor,
    FindAncestorBindingContext
}

public sealed class RelativeBindingSource
{
    public RelativeBindingSource(RelativeBindingSourceMode mode, Type? ancestorType = null, int ancestorLevel = 1)
    {
        Mode = mode;
        AncestorType = ancestorType;
        AncestorLevel = ancestorLevel;
    }

    public RelativeBindingSourceMode Mode { get; }

    public Type? AncestorType { get; }

    public int AncestorLevel { get; }

    public static RelativeBindingSource Self { get; } = new(RelativeBindingSourceMode.Self);
}

public sealed class Binding : BindingBase
{
    public const string SelfPath = ".";

    public static readonly object DoNothing = new();

    public Binding()
    {
    }

    public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter? converter = null,
        object? converterParameter = null, string? stringFormat = null, object? source = null)
    {
        Path = path;
        Mode = mode;
        Converter = converter;
        ConverterParameter = converterParameter;
        StringFormat = stringFormat;
        Source = source;
    }

    public string Path { get; set; } = SelfPath;

    public object? Source { get; set; }

    public IValueConverter? Converter { get; set; }

    public object? ConverterParameter { get; set; }

    internal override BindingExpression CreateExpression(BindableObject target, BindableProperty property) =>
        new PathBindingExpression(this, target, property);
}

public sealed class AppThemeBinding : BindingBase
{
    public object? Light { get; set; }

    public object? Dark { get; set; }

    public object? Default { get; set; }

    internal override BindingExpression CreateExpression(BindableObject target, BindableProperty property) =>
        new ThemeBindingExpression(this, target, property);
}

internal abstract class BindingExpression
{
    protected BindingExpression(BindingBase binding, BindableObject target, BindableProperty property)
    {
        Binding = binding;
        Target = target;
        Property = property;
        Mode = binding.Mode == BindingMode.Default ? property.DefaultBindingMode : binding.Mode;
    }

    public BindingBase Binding { get; }

    protected BindableObject Target { get; }

    protected BindableProperty Property { get; }

    public BindingMode Mode { get; }

    public abstract void Apply();

    public virtual void UpdateSource()
    {
    }

    public virtual void Detach()
    {
    }

    protected void SetTarget(object? value, bool resolved)
    {
        if (!resolved)
        {
            // Only the plain DefaultValue is used when the path cannot be resolved; MAUI takes the
            // property's default through its DefaultValueCreator when one is given.
            value = Binding.FallbackValue ?? Property.DefaultValue;
        }
        else if (value == null && Binding.TargetNullValue != null)
        {
            value = Binding.TargetNullValue;
        }
        else if (Binding.StringFormat != null)
        {
            value = string.Format(CultureInfo.CurrentCulture, Binding.StringFormat, value);
        }

        if (!TypeConversion.TryConvert(value, Property.ReturnType, out var converted))
        {
            return;
        }

        Target.SetValueCore(Property, converted, BindableObject.ValueOrigin.Binding);
    }
}

internal sealed class ThemeBindingExpression(AppThemeBinding binding, BindableObject target, BindableProperty property)
    : BindingExpression(binding, target, property)
{
    /// <summary>
    /// The theme is read only when the binding is applied; MAUI's AppThemeBinding also applies
    /// itself again when the application's requested theme changes.
    /// </summary>
    public override void Apply()
    {
        var theme = Application.Current?.RequestedTheme ?? ApplicationModel.AppTheme.Light;
        SetTarget(theme == ApplicationModel.AppTheme.Dark ? binding.Dark ?? binding.Default : binding.Light ?? binding.Default, true);
    }
}

internal sealed class PathBindingExpression : BindingExpression
{
    private readonly Binding _binding;
    private readonly string[] _parts;
    private readonly List<INotifyPropertyChanged> _observed = new();
    private bool _applied;

    public PathBindingExpression(Binding binding, BindableObject target, BindableProperty property)
        : base(binding, target, property)
    {
        _binding = binding;
        var path = (binding.Path ?? string.Empty).Trim();
        _parts = path is "" or Controls.Binding.SelfPath ? [] : path.Split('.', StringSplitOptions.TrimEntries);
    }

    private bool TryGetSource(out object? source)
    {
        source = null;
        if (_binding.Source is RelativeBindingSource relative)
        {
            switch (relative.Mode)
            {
                case RelativeBindingSourceMode.Self:
                    source = Target;
                    return true;
                case RelativeBindingSourceMode.FindAncestor:
                case RelativeBindingSourceMode.FindAncestorBindingContext:
                    var byContext = relative.Mode == RelativeBindingSourceMode.FindAncestorBindingContext
                        || relative.AncestorType != null && !typeof(Element).IsAssignableFrom(relative.AncestorType);
                    var level = relative.AncestorLevel;
                    for (var e = (Target as Element)?.Parent; e != null; e = e.Parent)
                    {
                        var candidate = byContext ? e.BindingContext : e;
                        if (candidate != null && relative.AncestorType!.IsInstanceOfType(candidate) && --level == 0)
                        {
                            source = candidate;
                            return true;
                        }
                    }

                    return false;
                // TemplatedParent falls here and never resolves in this stub, unlike MAUI, which
                // binds to the control whose template holds the target.
                default:
                    return false;
            }
        }

        source = _binding.Source ?? (Property == BindableObject.BindingContextProperty
            ? (Target as Element)?.Parent?.BindingContext
            : Target.BindingContext);
        return _binding.Source != null || source != null;
    }

    private void Unobserve()
    {
        foreach (var observed in _observed)
        {
            observed.PropertyChanged -= OnSourceChanged;
        }

        _observed.Clear();
    }

    private void OnSourceChanged(object? sender, PropertyChangedEventArgs e)
    {
        var index = _observed.IndexOf((INotifyPropertyChanged)sender!);
        if (index >= 0 && index < _parts.Length
            && (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == _parts[index]))
        {
            Apply();
        }
    }

    /// <summary>Walks the path; returns false when a part cannot be read.</summary>
    private bool Walk(object? source, int count, out object? value, bool observe)
    {
        value = source;
        for (var i = 0; i < count; i++)
        {
            if (value == null)
            {
                return false;
            }

            if (observe && value is INotifyPropertyChanged notify)
            {
                notify.PropertyChanged += OnSourceChanged;
                _observed.Add(notify);
            }

            // Each part must be a plain public property name; MAUI also accepts indexer parts such
            // as Items[0], which fail to resolve here.
            var property = value.GetType().GetProperty(_parts[i], BindingFlags.Public | BindingFlags.Instance);
            if (property == null)
            {
                return false;
            }

            value = property.GetValue(value);
        }

        return true;
    }

    public override void Apply()
    {
        Unobserve();
        if (Mode == BindingMode.OneWayToSource)
        {
            UpdateSource();
            return;
        }

        if (Mode == BindingMode.OneTime && _applied)
        {
            return;
        }

        if (!TryGetSource(out var source))
        {
            SetTarget(null, false);
            return;
        }

        _applied = true;
        var resolved = Walk(source, _parts.Length, out var value, Mode != BindingMode.OneTime);
        if (resolved && _binding.Converter != null)
        {
            // Only ConvertBack checks for Binding.DoNothing in this stub; MAUI also leaves the
            // target unchanged when Convert returns it.
            value = _binding.Converter.Convert(value, Property.ReturnType, _binding.ConverterParameter, CultureInfo.CurrentCulture);
        }

        SetTarget(value, resolved);
    }

    public override void UpdateSource()
    {
        if (Mode is not (BindingMode.TwoWay or BindingMode.OneWayToSource) || _parts.Length == 0 || !TryGetSource(out var source))
        {
            return;
        }

        if (!Walk(source, _parts.Length - 1, out var owner, false) || owner == null)
        {
            return;
        }

        var property = owner.GetType().GetProperty(_parts[^1], BindingFlags.Public | BindingFlags.Instance);
        if (property?.CanWrite != true)
        {
            return;
        }

        var value = Target.GetValue(Property);
        if (_binding.Converter != null)
        {
            value = _binding.Converter.ConvertBack(value, property.PropertyType, _binding.ConverterParameter, CultureInfo.CurrentCulture);
            if (value == Microsoft.Maui.Controls.Binding.DoNothing)
            {
                return;
            }
        }

        if (TypeConversion.TryConvert(value, property.PropertyType, out var converted) && !Equals(property.GetValue(owner), converted))
        {
            property.SetValue(owner, converted);
        }
    }

    public override void Detach() => Unobserve();
}
