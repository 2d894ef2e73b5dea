namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The scrolling list of the agenda view (the agenda view is part 2's work; the scheduler does not make it yet).
/// </summary>
internal class AgendaScrollView : ScrollView
{
    /// <summary>
    /// Takes changed agenda view settings.
    /// </summary>
    internal void UpdateAgendaViewSettings()
    {
        this.InvalidateMeasure();
    }
}
