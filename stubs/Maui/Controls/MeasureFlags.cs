// Stand-in for Microsoft.Maui.Controls.MeasureFlags and the Measure(width, height, flags) form of
// VisualElement.Measure: with no margins flag the view is measured as Measure(width, height) does.
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls;

[Flags]
public enum MeasureFlags
{
    None = 0,
    IncludeMargins = 1,
}

public static class MeasureFlagsExtensions
{
    public static SizeRequest Measure(this VisualElement element, double widthConstraint, double heightConstraint, MeasureFlags flags)
    {
        var size = element.Measure(widthConstraint, heightConstraint);
        if (!flags.HasFlag(MeasureFlags.IncludeMargins) && element is View view)
        {
            size = new Size(Math.Max(0, size.Width - view.Margin.HorizontalThickness), Math.Max(0, size.Height - view.Margin.VerticalThickness));
        }

        return new SizeRequest(size);
    }
}

/// <summary>The size a view asks for.</summary>
public readonly struct SizeRequest(Size request)
{
    public Size Request { get; } = request;

    public Size Minimum { get; } = request;
}
