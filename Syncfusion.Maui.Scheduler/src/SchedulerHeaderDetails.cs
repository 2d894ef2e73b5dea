namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The binding context of the header template: the dates the view shows, the header text, the week number and the allowed views.
/// </summary>
public class SchedulerHeaderDetails
{
    /// <summary>
    /// Gets the first date the view shows.
    /// </summary>
    public DateTime StartDate { get; internal set; }

    /// <summary>
    /// Gets the last date the view shows.
    /// </summary>
    public DateTime EndDate { get; internal set; }

    /// <summary>
    /// Gets the header text.
    /// </summary>
    public string Text { get; internal set; } = string.Empty;

    /// <summary>
    /// Gets the week number of the first week shown.
    /// </summary>
    public int WeekNumber { get; internal set; }

    /// <summary>
    /// Gets the views the header lets the user switch to.
    /// </summary>
    public SchedulerViews AllowedViews { get; internal set; }
}
