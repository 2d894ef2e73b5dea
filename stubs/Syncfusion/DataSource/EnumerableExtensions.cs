// Stand-in for the Syncfusion.Maui.DataSource.Extensions helpers the view models call: ForEach over any
// sequence and ToObservableCollection.
using System.Collections.ObjectModel;

namespace Syncfusion.Maui.DataSource.Extensions;

public static class EnumerableExtensions
{
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (var item in source)
        {
            action(item);
        }
    }

    public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source) => new(source);
}
