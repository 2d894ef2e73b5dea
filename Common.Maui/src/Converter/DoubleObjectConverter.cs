/*
 * Turns bound values into doubles by parsing their text, in both directions.
 */
using System.Globalization;

namespace Common.Maui.Converter;

public class DoubleObjectConverter : IValueConverter
{
    public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
    {
        // Parses with the current culture rather than the culture argument, and throws on null or
        // non-numeric input.
        return double.Parse( value.ToString() );
    }

    public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
    {
        if ( double.TryParse( value?.ToString(), out var result ) )
            return result;
        return Binding.DoNothing;
    }
}
