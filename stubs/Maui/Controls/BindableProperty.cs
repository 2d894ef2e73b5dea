// Stand-in for Microsoft.Maui.Controls.BindableProperty: a property of a BindableObject with its type,
// default value and the callbacks (validate, coerce, changing, changed, default creator).
namespace Microsoft.Maui.Controls;

public sealed class BindableProperty
{
    public delegate bool ValidateValueDelegate(BindableObject bindable, object value);

    public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);

    public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);

    public delegate object CoerceValueDelegate(BindableObject bindable, object value);

    public delegate object CreateDefaultValueDelegate(BindableObject bindable);

    public static readonly object UnsetValue = new();

    /// <summary>
    /// No argument is checked here, so a null name or type, or a default value that is not a
    /// ReturnType instance, is accepted; MAUI throws ArgumentNullException for a null name or type
    /// and ArgumentException when a non-null default value does not match ReturnType.
    /// </summary>
    private BindableProperty(string propertyName, Type returnType, Type declaringType, object? defaultValue,
        BindingMode defaultBindingMode, ValidateValueDelegate? validateValue, BindingPropertyChangedDelegate? propertyChanged,
        BindingPropertyChangingDelegate? propertyChanging, CoerceValueDelegate? coerceValue,
        CreateDefaultValueDelegate? defaultValueCreator)
    {
        PropertyName = propertyName;
        ReturnType = returnType;
        DeclaringType = declaringType;
        DefaultValue = defaultValue ?? (returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null
            ? Activator.CreateInstance(returnType)
            : null);
        DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode;
        ValidateValue = validateValue;
        PropertyChanged = propertyChanged;
        PropertyChanging = propertyChanging;
        CoerceValue = coerceValue;
        DefaultValueCreator = defaultValueCreator;
    }

    public string PropertyName { get; }

    public Type ReturnType { get; }

    public Type DeclaringType { get; }

    public object? DefaultValue { get; }

    public BindingMode DefaultBindingMode { get; }

    internal ValidateValueDelegate? ValidateValue { get; }

    internal BindingPropertyChangedDelegate? PropertyChanged { get; }

    internal BindingPropertyChangingDelegate? PropertyChanging { get; }

    internal CoerceValueDelegate? CoerceValue { get; }

    public CreateDefaultValueDelegate? DefaultValueCreator { get; }

    public static BindableProperty Create(string propertyName, Type returnType, Type declaringType,
        object? defaultValue = null, BindingMode defaultBindingMode = BindingMode.OneWay,
        ValidateValueDelegate? validateValue = null, BindingPropertyChangedDelegate? propertyChanged = null,
        BindingPropertyChangingDelegate? propertyChanging = null, CoerceValueDelegate? coerceValue = null,
        CreateDefaultValueDelegate? defaultValueCreator = null) =>
        Register(new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode,
            validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator));

    public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType,
        object? defaultValue = null, BindingMode defaultBindingMode = BindingMode.OneWay,
        ValidateValueDelegate? validateValue = null, BindingPropertyChangedDelegate? propertyChanged = null,
        BindingPropertyChangingDelegate? propertyChanging = null, CoerceValueDelegate? coerceValue = null,
        CreateDefaultValueDelegate? defaultValueCreator = null) =>
        Register(new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode,
            validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator));

    // every property by declaring type and name, for XAML (Setter.Property, attributes, attached properties)
    private static readonly Dictionary<(Type, string), BindableProperty> All = new();

    private static BindableProperty Register(BindableProperty property)
    {
        lock (All)
        {
            All[(property.DeclaringType, property.PropertyName)] = property;
        }

        return property;
    }

    /// <summary>Finds the property <paramref name="name"/> of <paramref name="type"/> or of its base types.</summary>
    internal static BindableProperty? Find(Type type, string name)
    {
        for (var t = type; t != null; t = t.BaseType)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            lock (All)
            {
                if (All.TryGetValue((t, name), out var property))
                {
                    return property;
                }
            }

            var field = t.GetField(name + "Property",
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly);
            if (field?.GetValue(null) is BindableProperty found)
            {
                return found;
            }
        }

        return null;
    }

    public override string ToString() => $"{DeclaringType.Name}.{PropertyName}";
}
