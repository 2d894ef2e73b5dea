namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The busy indicator shown over the view while appointments load, below the header (part 2's work).
/// </summary>
internal class SchedulerBusyIndicatorLayout : ContentView
{
    /// <summary>
    /// Keeps the indicator below a header of the height.
    /// </summary>
    internal void UpdateTopPadding(double headerHeight)
    {
        this.Padding = new Thickness(0, headerHeight, 0, 0);
    }
}
