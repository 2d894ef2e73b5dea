using Microsoft.Maui.Layouts;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// Hands the measure and arrange pass of a <see cref="SchedulerLayout"/> to the layout itself.
/// </summary>
internal class SchedulerLayoutManager : ILayoutManager
{
    private readonly SchedulerLayout layout;

    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulerLayoutManager"/> class.
    /// </summary>
    internal SchedulerLayoutManager(SchedulerLayout layout)
    {
        this.layout = layout;
    }

    /// <inheritdoc/>
    public Size Measure(double widthConstraint, double heightConstraint)
    {
        // Only forwards to the layout, so an override of LayoutMeasure or LayoutArrangeChildren
        // decides the size the framework gets.
        return this.layout.LayoutMeasure(widthConstraint, heightConstraint);
    }

    /// <inheritdoc/>
    public Size ArrangeChildren(Rect bounds)
    {
        return this.layout.LayoutArrangeChildren(bounds);
    }
}
