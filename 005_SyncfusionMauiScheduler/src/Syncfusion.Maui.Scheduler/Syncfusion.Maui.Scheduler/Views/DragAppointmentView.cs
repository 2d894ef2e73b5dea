namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The preview of an appointment being dragged (drag and drop is part 2's work).
/// </summary>
internal class DragAppointmentView : ContentView
{
}
