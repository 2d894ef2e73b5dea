// Stand-in for Microsoft.Maui.Controls.Border: a content view with a stroke (brush, thickness, shape).
// Nothing is drawn; the stroke thickness is kept around the content when measuring and arranging.
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls;

public class Border : ContentView
{
    public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Brush), typeof(Border));
    public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(Border), 1d,
        propertyChanged: (b, o, n) => ((Border)b).InvalidateMeasure());
    public static readonly BindableProperty StrokeShapeProperty = BindableProperty.Create(nameof(StrokeShape), typeof(Shape), typeof(Border));

    public Brush? Stroke { get => (Brush?)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }

    public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty)!; set => SetValue(StrokeThicknessProperty, value); }

    public Shape? StrokeShape { get => (Shape?)GetValue(StrokeShapeProperty); set => SetValue(StrokeShapeProperty, value); }

    protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
    {
        var size = base.MeasureOverride(widthConstraint - 2 * StrokeThickness, heightConstraint - 2 * StrokeThickness);
        return new Size(size.Width + 2 * StrokeThickness, size.Height + 2 * StrokeThickness);
    }
}
