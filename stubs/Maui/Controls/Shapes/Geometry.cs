// Stand-in for Microsoft.Maui.Controls.Shapes.Geometry and EllipseGeometry: the shape a view is clipped to.
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls.Shapes;

public abstract class Geometry : BindableObject
{
}

public class EllipseGeometry : Geometry
{
    public static readonly BindableProperty CenterProperty = BindableProperty.Create(nameof(Center), typeof(Point), typeof(EllipseGeometry), default(Point));
    public static readonly BindableProperty RadiusXProperty = BindableProperty.Create(nameof(RadiusX), typeof(double), typeof(EllipseGeometry), 0d);
    public static readonly BindableProperty RadiusYProperty = BindableProperty.Create(nameof(RadiusY), typeof(double), typeof(EllipseGeometry), 0d);

    public Point Center { get => (Point)GetValue(CenterProperty)!; set => SetValue(CenterProperty, value); }

    public double RadiusX { get => (double)GetValue(RadiusXProperty)!; set => SetValue(RadiusXProperty, value); }

    public double RadiusY { get => (double)GetValue(RadiusYProperty)!; set => SetValue(RadiusYProperty, value); }
}
