namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The layout record of one appointment in a view: the cells it spans (start and end index), its row, its
/// column among the appointments it overlaps (position of max position) and the rectangle it takes.
/// </summary>
internal class AppointmentViewInfo
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AppointmentViewInfo"/> class.
    /// </summary>
    /// <param name="appointment">The appointment.</param>
    /// <param name="startIndex">The index of the first cell, -1 when not yet known.</param>
    /// <param name="endIndex">The index of the last cell, -1 when not yet known.</param>
    /// <param name="rowIndex">The row (resource) index, -1 when not yet known.</param>
    internal AppointmentViewInfo(SchedulerAppointment appointment, int startIndex, int endIndex, int rowIndex)
    {
        // Both construction and later updates set the same four fields, so a fresh record starts
        // with Position -1 and MaxPosition 1 from the initializers.
        this.UpdateAppointmentViewInfo(appointment, startIndex, endIndex, rowIndex);
    }

    /// <summary>
    /// Gets the appointment.
    /// </summary>
    internal SchedulerAppointment Appointment { get; private set; }

    /// <summary>
    /// Gets or sets the column of the appointment among the appointments it overlaps; -1 when not placed.
    /// </summary>
    internal int Position { get; set; } = -1;

    /// <summary>
    /// Gets or sets how many columns the overlapping appointments share.
    /// </summary>
    internal int MaxPosition { get; set; } = 1;

    /// <summary>
    /// Gets the index of the first cell the appointment takes.
    /// </summary>
    internal int StartIndex { get; private set; }

    /// <summary>
    /// Gets the index of the last cell the appointment takes.
    /// </summary>
    internal int EndIndex { get; private set; }

    /// <summary>
    /// Gets the row (resource) index of the appointment.
    /// </summary>
    internal int RowIndex { get; private set; }

    /// <summary>
    /// Gets or sets the rectangle the appointment takes in the view.
    /// </summary>
    internal Rect AppointmentViewRect { get; set; }

    /// <summary>
    /// Updates the appointment and the cells and row it takes.
    /// </summary>
    internal void UpdateAppointmentViewInfo(SchedulerAppointment appointment, int startIndex, int endIndex, int rowIndex)
    {
        // Position, MaxPosition and AppointmentViewRect are left as they are, so a reused record
        // keeps its earlier column and rectangle.
        this.Appointment = appointment;
        // -1 means unplaced, and timeline month then returns an empty rect. Month width spans
        // EndIndex - StartIndex + 1 cells: start 2, end 4 at 50 wide gives 150 before padding.
        this.StartIndex = startIndex;
        this.EndIndex = endIndex;
        this.RowIndex = rowIndex;
    }
}
