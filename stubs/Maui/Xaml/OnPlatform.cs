// Stand-in for Microsoft.Maui.Controls.OnPlatform<T> / On: a value per platform, taken for the device's.
using System.ComponentModel;
using System.Globalization;
using Microsoft.Maui.Devices;

namespace Microsoft.Maui.Controls;

/// <summary>
/// Matches the device's platform name ignoring case, unlike MAUI's case-sensitive match.
/// </summary>
[ContentProperty(nameof(Platforms))]
public class OnPlatform<T>
{
    public T Default { get; set; } = default!;

    public IList<On> Platforms { get; } = new List<On>();

    public static implicit operator T(OnPlatform<T> onPlatform)
    {
        var platform = DeviceInfo.Current.Platform.ToString();
        var on = onPlatform.Platforms.FirstOrDefault(p => p.Platform.Contains(platform, StringComparer.OrdinalIgnoreCase));
        return on == null ? onPlatform.Default : (T)TypeConversion.Convert(on.Value, typeof(T))!;
    }
}

public class On
{
    [TypeConverter(typeof(ListStringTypeConverter))]
    public IList<string> Platform { get; set; } = [];

    public object? Value { get; set; }
}

public class ListStringTypeConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType) => sourceType == typeof(string);

    public override object ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value) =>
        ((string)value).Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries).ToList();
}
