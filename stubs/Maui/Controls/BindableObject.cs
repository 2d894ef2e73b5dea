// Stand-in for Microsoft.Maui.Controls.BindableObject: property values with precedence
// (local or bound value over style value over default), bindings, dynamic resources and the
// binding context that an element hands on to its children.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Microsoft.Maui.Controls;

public abstract class BindableObject : INotifyPropertyChanged
{
    public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext),
        typeof(object), typeof(BindableObject), null, propertyChanged: (b, o, n) => b.BindingContextChangedCore());

    private sealed class Slot
    {
        public object? Value;
        public bool IsSet;
        public object? StyleValue;
        public bool StyleSet;
        public object? Default;
        public bool DefaultCreated;
        public BindingExpression? Binding;
        public string? DynamicResourceKey;
        public bool Inherited;
    }

    private readonly Dictionary<BindableProperty, Slot> _slots = new();

    public event PropertyChangedEventHandler? PropertyChanged;

    public event PropertyChangingEventHandler? PropertyChanging;

    public event EventHandler? BindingContextChanged;

    public object? BindingContext
    {
        get => GetValue(BindingContextProperty);
        set => SetValue(BindingContextProperty, value);
    }

    // the app sets values from background tasks while the device reads them: the table is locked, the
    // callbacks run outside the lock
    private Slot GetSlot(BindableProperty property)
    {
        lock (_slots)
        {
            if (!_slots.TryGetValue(property, out var slot))
            {
                _slots[property] = slot = new Slot();
            }

            return slot;
        }
    }

    private Slot? FindSlot(BindableProperty property)
    {
        lock (_slots)
        {
            return _slots.GetValueOrDefault(property);
        }
    }

    private object? DefaultOf(BindableProperty property, Slot slot)
    {
        if (property.DefaultValueCreator == null)
        {
            return property.DefaultValue;
        }

        if (!slot.DefaultCreated)
        {
            slot.DefaultCreated = true;
            slot.Default = property.DefaultValueCreator(this);
        }

        return slot.Default;
    }

    private object? Effective(BindableProperty property, Slot slot) =>
        slot.IsSet ? slot.Value : slot.StyleSet ? slot.StyleValue : DefaultOf(property, slot);

    public object? GetValue(BindableProperty property) => Effective(property, GetSlot(property));

    public bool IsSet(BindableProperty property) => FindSlot(property) is { } slot && (slot.IsSet || slot.StyleSet);

    /// <summary>
    /// This stub makes no read-only check; MAUI's SetValue throws InvalidOperationException when
    /// the property was created read-only.
    /// </summary>
    public void SetValue(BindableProperty property, object? value)
    {
        var slot = GetSlot(property);
        slot.DynamicResourceKey = null;
        var binding = slot.Binding;
        if (binding != null && binding.Mode is BindingMode.OneWay or BindingMode.OneTime)
        {
            RemoveBinding(property);
            binding = null;
        }

        SetValueCore(property, value, ValueOrigin.Local);
        binding?.UpdateSource();
    }

    internal enum ValueOrigin
    {
        Local,
        Binding,
        Style,
        Inherited
    }

    internal void SetValueCore(BindableProperty property, object? value, ValueOrigin origin)
    {
        value = TypeConversion.Convert(value, property.ReturnType);
        if (property.ValidateValue != null && !property.ValidateValue(this, value!))
        {
            throw new ArgumentException($"Value '{value}' is not valid for {property}.", nameof(value));
        }

        if (property.CoerceValue != null)
        {
            value = property.CoerceValue(this, value!);
        }

        var slot = GetSlot(property);
        var oldValue = Effective(property, slot);
        var changes = origin == ValueOrigin.Style ? !slot.IsSet && !Equals(oldValue, value) : !Equals(oldValue, value);
        if (changes)
        {
            property.PropertyChanging?.Invoke(this, oldValue!, value!);
            OnPropertyChanging(property.PropertyName);
        }

        if (origin == ValueOrigin.Style)
        {
            slot.StyleValue = value;
            slot.StyleSet = true;
        }
        else
        {
            slot.Value = value;
            slot.IsSet = true;
            slot.Inherited = origin == ValueOrigin.Inherited;
        }

        if (changes)
        {
            OnPropertyChanged(property.PropertyName);
            property.PropertyChanged?.Invoke(this, oldValue!, value!);
        }
    }

    /// <summary>
    /// As with SetValue, nothing stops a read-only property being cleared here, whereas MAUI's
    /// ClearValue throws InvalidOperationException for one.
    /// </summary>
    public void ClearValue(BindableProperty property)
    {
        var slot = GetSlot(property);
        var oldValue = Effective(property, slot);
        slot.IsSet = false;
        slot.Value = null;
        var newValue = Effective(property, slot);
        if (!Equals(oldValue, newValue))
        {
            property.PropertyChanging?.Invoke(this, oldValue!, newValue!);
            OnPropertyChanging(property.PropertyName);
            OnPropertyChanged(property.PropertyName);
            property.PropertyChanged?.Invoke(this, oldValue!, newValue!);
        }
    }

    internal void ClearStyleValue(BindableProperty property)
    {
        var slot = GetSlot(property);
        if (!slot.StyleSet)
        {
            return;
        }

        var oldValue = Effective(property, slot);
        slot.StyleSet = false;
        slot.StyleValue = null;
        var newValue = Effective(property, slot);
        if (!Equals(oldValue, newValue))
        {
            OnPropertyChanged(property.PropertyName);
            property.PropertyChanged?.Invoke(this, oldValue!, newValue!);
        }
    }

    public void SetBinding(BindableProperty targetProperty, BindingBase binding)
    {
        RemoveBinding(targetProperty);
        var slot = GetSlot(targetProperty);
        slot.DynamicResourceKey = null;
        slot.Binding = binding.CreateExpression(this, targetProperty);
        slot.Binding.Apply();
    }

    public void RemoveBinding(BindableProperty property)
    {
        if (FindSlot(property) is { Binding: not null } slot)
        {
            slot.Binding.Detach();
            slot.Binding = null;
        }
    }

    internal void SetDynamicResourceCore(BindableProperty property, string key)
    {
        RemoveBinding(property);
        GetSlot(property).DynamicResourceKey = key;
        ApplyDynamicResource(property, key);
    }

    /// <summary>Looks the resource up from this object; elements search their parents and the application.</summary>
    internal virtual bool TryGetResource(string key, out object? value)
    {
        value = null;
        return Application.Current?.Resources.TryGetValue(key, out value) == true;
    }

    private void ApplyDynamicResource(BindableProperty property, string key)
    {
        if (TryGetResource(key, out var value))
        {
            SetValueCore(property, value, ValueOrigin.Local);
        }
    }

    /// <summary>Resolves the bindings and dynamic resources again, after the object moved in the tree.</summary>
    internal void ReapplyBindings()
    {
        KeyValuePair<BindableProperty, Slot>[] slots;
        lock (_slots)
        {
            slots = _slots.ToArray();
        }

        foreach (var (property, slot) in slots)
        {
            if (slot.DynamicResourceKey != null)
            {
                ApplyDynamicResource(property, slot.DynamicResourceKey);
            }

            if (property != BindingContextProperty)
            {
                slot.Binding?.Apply();
            }
        }
    }

    public static void SetInheritedBindingContext(BindableObject bindable, object? value)
    {
        var slot = bindable.GetSlot(BindingContextProperty);
        if (slot.IsSet && !slot.Inherited)
        {
            return;
        }

        if (slot.IsSet && Equals(slot.Value, value))
        {
            return;
        }

        bindable.SetValueCore(BindingContextProperty, value, ValueOrigin.Inherited);
    }

    private void BindingContextChangedCore()
    {
        ReapplyBindings();
        OnBindingContextChanged();
    }

    protected virtual void OnBindingContextChanged() => BindingContextChanged?.Invoke(this, EventArgs.Empty);

    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    protected virtual void OnPropertyChanging([CallerMemberName] string? propertyName = null) =>
        PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
}
