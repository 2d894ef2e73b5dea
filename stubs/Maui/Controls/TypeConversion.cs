// Part of the MAUI stand-in: how a value becomes the type of the property it is given to (bindings,
// setters, XAML attributes): implicit operators, the type's TypeConverter for text, enums, IConvertible.
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Microsoft.Maui.Controls;

internal static class TypeConversion
{
    public static bool TryConvert(object? value, Type targetType, out object? result)
    {
        result = value;
        var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
        if (value == null)
        {
            result = targetType.IsValueType && Nullable.GetUnderlyingType(targetType) == null ? Activator.CreateInstance(targetType) : null;
            return true;
        }

        if (type.IsInstanceOfType(value))
        {
            return true;
        }

        var op = FindOperator(value.GetType(), value.GetType(), type) ?? FindOperator(type, value.GetType(), type);
        if (op != null)
        {
            result = op.Invoke(null, [value]);
            return true;
        }

        try
        {
            if (value is string text)
            {
                if (type.IsEnum)
                {
                    result = Enum.Parse(type, text.Trim(), true);
                    return true;
                }

                var converter = TypeDescriptor.GetConverter(type);
                if (converter.CanConvertFrom(typeof(string)) && type != typeof(object))
                {
                    result = converter.ConvertFromInvariantString(text.Trim());
                    return true;
                }
            }

            if (type == typeof(string))
            {
                result = value is IFormattable formattable ? formattable.ToString(null, CultureInfo.CurrentCulture) : value.ToString();
                return true;
            }

            if (type.IsEnum && value is IConvertible)
            {
                result = Enum.ToObject(type, value);
                return true;
            }

            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
            {
                result = System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                return true;
            }
        }
        catch (Exception e) when (e is InvalidOperationException or FormatException or InvalidCastException or OverflowException or ArgumentException or NotSupportedException)
        {
        }

        result = null;
        return false;
    }

    public static object? Convert(object? value, Type targetType) =>
        TryConvert(value, targetType, out var result)
            ? result
            : throw new InvalidCastException($"Cannot convert '{value}' ({value?.GetType().Name}) to {targetType.Name}.");

    private static MethodInfo? FindOperator(Type owner, Type from, Type to) =>
        owner.GetMethods(BindingFlags.Public | BindingFlags.Static)
            .FirstOrDefault(m => (m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == to
                && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(from));
}
