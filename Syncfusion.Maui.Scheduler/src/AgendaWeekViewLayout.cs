namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The layout of one week of the agenda view (the agenda view is part 2's work).
/// </summary>
internal class AgendaWeekViewLayout : SchedulerLayout
{
}
