namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The view header of the vertical month view (the month view is part 2's work; the scheduler does not make it yet).
/// </summary>
internal class MonthViewHeader : ContentView
{
    private List<DateTime> visibleDates = new List<DateTime>();

    /// <summary>
    /// Lays the header out again (week number shown or hidden).
    /// </summary>
    internal void UpdateViewLayout()
    {
        this.InvalidateMeasure();
    }

    /// <summary>
    /// Takes new visible dates.
    /// </summary>
    internal void UpdateVisibleDatesChange(List<DateTime> visibleDates)
    {
        // The list is kept as given, not copied. Later changes by the caller show at the next
        // measure.
        this.visibleDates = visibleDates;
        this.InvalidateMeasure();
    }
}
