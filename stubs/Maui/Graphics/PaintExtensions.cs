// Stand-in for Microsoft.Maui.Graphics.PaintExtensions (Microsoft.Maui.Core): the colour of a paint.
namespace Microsoft.Maui.Graphics;

public static class PaintExtensions
{
    /// <summary>The colour of a solid paint; the first stop of a gradient; null for other paints.</summary>
    public static Color? ToColor(this Paint? paint) => paint switch
    {
        SolidPaint solid => solid.Color,
        GradientPaint gradient when gradient.GradientStops?.Length > 0 => gradient.GradientStops[0].Color,
        _ => null,
    };
}
