namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The root layout of the scheduler: the header (of the header height) above the view layout.
/// </summary>
internal class SchedulerVerticalStackLayout : SchedulerLayout
{
    private readonly SfScheduler scheduler;
    private double headerHeight;

    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulerVerticalStackLayout"/> class, with the scheduler's header and view layout.
    /// </summary>
    internal SchedulerVerticalStackLayout(double headerHeight, SfScheduler scheduler)
    {
        this.headerHeight = headerHeight;
        this.scheduler = scheduler;
        // The scheduler adds the children here, so the header height and scheduler fields are
        // assigned before this call.
        scheduler.CreateSchedulerLayouts(this);
    }

    /// <summary>
    /// Takes a new header height.
    /// </summary>
    internal void UpdateHeaderHeight(double height)
    {
        this.headerHeight = height;
        // The height is read only during measure and arrange, so a new measure is needed for the
        // change to show.
        this.InvalidateMeasure();
    }

    /// <summary>
    /// Disables the header and view while the scheduler is busy.
    /// </summary>
    internal void UpdateLayoutInteraction(bool showBusyIndicator)
    {
        foreach (var child in this.Children.OfType<View>())
        {
            child.IsEnabled = !showBusyIndicator;
        }
    }

    /// <inheritdoc/>
    internal override Size LayoutMeasure(double widthConstraint, double heightConstraint)
    {
        var width = double.IsFinite(widthConstraint) ? widthConstraint : 0;
        var height = double.IsFinite(heightConstraint) ? heightConstraint : 0;
        foreach (var child in this.Children.OfType<View>())
        {
            // The header is measured at its set height. The view layout gets what remains below
            // it, never less than 0.
            child.Measure(width, child is HeaderLayout ? this.headerHeight : Math.Max(0, height - this.GetHeaderHeight()));
        }

        return new Size(width, height);
    }

    /// <inheritdoc/>
    internal override Size LayoutArrangeChildren(Rect bounds)
    {
        // Without a HeaderLayout child, the header height counts as 0 and the view layout takes
        // the full height. With height 600 and header 50, the view sits at y 50 with height 550.
        var headerHeight = this.GetHeaderHeight();
        foreach (var child in this.Children.OfType<View>())
        {
            child.Arrange(child is HeaderLayout ? new Rect(0, 0, bounds.Width, headerHeight) : new Rect(0, headerHeight, bounds.Width, Math.Max(0, bounds.Height - headerHeight)));
        }

        return bounds.Size;
    }

    private double GetHeaderHeight()
    {
        return this.Children.OfType<HeaderLayout>().Any() ? this.headerHeight : 0;
    }
}
