using Microsoft.Maui.Layouts;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The base of the scheduler's view layouts: a layout whose measure and arrange pass is its own
/// (<see cref="LayoutMeasure"/>, <see cref="LayoutArrangeChildren"/>), run through <see cref="SchedulerLayoutManager"/>.
/// </summary>
internal abstract class SchedulerLayout : Layout
{
    /// <summary>
    /// Measures the children and gives the size the layout takes.
    /// </summary>
    internal virtual Size LayoutMeasure(double widthConstraint, double heightConstraint)
    {
        // An infinite constraint (as inside a scroll view) counts as 0, so the layout never
        // reports an infinite size and children are measured against finite space only.
        var width = double.IsFinite(widthConstraint) ? widthConstraint : 0;
        var height = double.IsFinite(heightConstraint) ? heightConstraint : 0;
        foreach (var child in this.Children.OfType<View>())
        {
            child.Measure(width, height);
        }

        return new Size(width, height);
    }

    /// <summary>
    /// Arranges the children in the bounds.
    /// </summary>
    internal virtual Size LayoutArrangeChildren(Rect bounds)
    {
        foreach (var child in this.Children.OfType<View>())
        {
            // Every child covers the whole bounds from the origin; layouts that stack their
            // children override this.
            child.Arrange(new Rect(0, 0, bounds.Width, bounds.Height));
        }

        return bounds.Size;
    }

    /// <inheritdoc/>
    protected override ILayoutManager CreateLayoutManager()
    {
        return new SchedulerLayoutManager(this);
    }
}
