namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The preview of an appointment being dragged: its subject, moved with the finger; it takes no input itself.
/// </summary>
internal class DragAppointmentView : ContentView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DragAppointmentView"/> class for the appointment.
    /// </summary>
    internal DragAppointmentView(SchedulerAppointment appointment)
    {
        this.Appointment = appointment;
        // Touches pass through the preview to the scheduler beneath, which keeps receiving the
        // moves that drive the drag.
        this.InputTransparent = true;
        this.Content = new Label() { Text = appointment.Subject };
    }

    /// <summary>
    /// Gets the appointment being dragged.
    /// </summary>
    internal SchedulerAppointment Appointment { get; }

    /// <summary>
    /// Moves the preview to the position in the view.
    /// </summary>
    internal void UpdatePosition(double x, double y)
    {
        // The translation moves the preview from its layout position without a new layout.
        this.TranslationX = x;
        this.TranslationY = y;
    }
}
