namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The busy indicator shown over the view while appointments load (<see cref="SfScheduler.ShowBusyIndicator"/>):
/// the view of <see cref="SfScheduler.BusyIndicatorTemplate"/>, or a running activity indicator.
/// </summary>
internal class SchedulerBusyIndicatorLayout : ContentView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulerBusyIndicatorLayout"/> class with the view of the template.
    /// </summary>
    internal SchedulerBusyIndicatorLayout(DataTemplate? busyIndicatorTemplate)
    {
        // A template whose content is not a View, or no template at all, falls back to a running
        // activity indicator, so the layout always has content.
        this.Content = busyIndicatorTemplate?.CreateContent() as View ?? new ActivityIndicator() { IsRunning = true };
    }

    /// <summary>
    /// Keeps the indicator below a header of the height.
    /// </summary>
    internal void UpdateTopPadding(double headerHeight)
    {
        // Only the top is padded, so the indicator covers everything below the header.
        this.Padding = new Thickness(0, headerHeight, 0, 0);
    }
}
