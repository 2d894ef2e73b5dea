namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The date picker pop-up of the header (part 2's work; the scheduler does not make it yet).
/// </summary>
internal class CalendarViewDropDown : ContentView
{
    /// <summary>
    /// Gets the date the picker shows as selected.
    /// </summary>
    internal DateTime SelectedDate { get; private set; }

    /// <summary>
    /// Shows the date as selected.
    /// </summary>
    internal void UpdateCalendarSelectedDate(DateTime date)
    {
        // Only the stored value changes here.
        this.SelectedDate = date;
    }
}
