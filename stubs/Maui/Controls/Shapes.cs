// Stand-in for Microsoft.Maui.Controls.PointCollection: the points of a polyline or polygon.
using System.Collections.ObjectModel;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls;

public sealed class PointCollection : ObservableCollection<Point>
{
}
