/*
 * Copies an observable list of points into a new PointCollection for binding to a target;
 * conversion back is refused.
 */
using System.Collections.ObjectModel;
using System.Globalization;

namespace Common.Maui.Converter;

public class ObservableCollectionToPointCollectionConverter : IValueConverter
{
    public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
    {
        if ( value is ObservableCollection< Microsoft.Maui.Graphics.Point > points )
        {
            // A fresh copy is made on each call, so later changes to the source list appear only
            // when the binding converts again.
            PointCollection pointCollection = new PointCollection();
            foreach ( var point in points )
            {
                pointCollection.Add( point );
            }

            return pointCollection;
        }

        // Any other type, including null, yields null.
        return null;
    }

    public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
    {
        throw new NotSupportedException();
    }
}
