namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The base of the timeline and month view layouts: their visible dates and appointments, and the layout
/// records of the appointments, made again when either changes.
/// </summary>
internal abstract class AppointmentsViewLayout : SchedulerLayout
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AppointmentsViewLayout"/> class.
    /// </summary>
    protected AppointmentsViewLayout(ISchedulerViewInfo schedulerViewInfo, List<DateTime> visibleDates, List<SchedulerAppointment> visibleAppointments)
    {
        this.SchedulerViewInfo = schedulerViewInfo;
        this.VisibleDates = visibleDates;
        this.VisibleAppointments = visibleAppointments;
    }

    /// <summary>
    /// Gets the layout records of the appointments shown.
    /// </summary>
    internal List<AppointmentViewInfo> AppointmentViewInfos { get; private protected set; } = new List<AppointmentViewInfo>();

    /// <summary>
    /// Gets the scheduler the view belongs to.
    /// </summary>
    private protected ISchedulerViewInfo SchedulerViewInfo { get; }

    /// <summary>
    /// Gets the visible dates.
    /// </summary>
    private protected List<DateTime> VisibleDates { get; private set; }

    /// <summary>
    /// Gets the visible appointments.
    /// </summary>
    private protected List<SchedulerAppointment> VisibleAppointments { get; private set; }

    /// <summary>
    /// Takes new visible dates.
    /// </summary>
    internal void UpdateVisibleDatesChange(List<DateTime> visibleDates)
    {
        this.VisibleDates = visibleDates;
        // Both setters lay out again, so the records never stay built from the replaced list.
        this.InvalidateLayout();
    }

    /// <summary>
    /// Takes new visible appointments.
    /// </summary>
    internal void UpdateVisibleAppointments(List<SchedulerAppointment> appointments)
    {
        this.VisibleAppointments = appointments;
        this.InvalidateLayout();
    }

    /// <summary>
    /// Lays the appointments out again (a view setting or the resources changed).
    /// </summary>
    internal void InvalidateLayout()
    {
        // The records are rebuilt before the measure is requested, so the next measure and arrange
        // see records for the current dates and appointments.
        this.UpdateAppointmentViewInfos();
        this.InvalidateMeasure();
    }

    /// <summary>
    /// Gets the layout record of the appointment shown at the point (the topmost), or null.
    /// </summary>
    internal AppointmentViewInfo? GetAppointmentViewInfo(Point point)
    {
        // Where records overlap, the one later in the list wins. An empty list or a point outside
        // every rect gives null.
        return this.AppointmentViewInfos.LastOrDefault(info => info.AppointmentViewRect.Contains(point));
    }

    /// <summary>
    /// Makes the layout records of the visible appointments.
    /// </summary>
    private protected abstract void UpdateAppointmentViewInfos();

    /// <summary>
    /// Raises the tap, double tap or long press on the appointment shown at the point or, off appointments, on
    /// the cell of the date (with its appointments and resource) when the date can be selected.
    /// </summary>
    private protected void OnInteractionEvent(Point point, bool isTapped, int tapCount, DateTime? date, DateTime minimumDateTime, SchedulerResource? resource = null, List<object>? cellAppointments = null)
    {
        // An appointment at the point wins over the cell beneath it. The cell is considered only
        // when no record contains the point.
        var info = this.GetAppointmentViewInfo(point);
        if (info != null)
        {
            // Appointment events carry no date. The resource is whatever the caller passed.
            this.SchedulerViewInfo.TriggerSchedulerInteractionEvent(isTapped, tapCount, null, SchedulerElement.Appointment, new List<object>() { info.Appointment }, selectedResource: resource);
        }
        else if (date != null && SelectionHelper.CanSelectTimeSlot(date.Value, this.SchedulerViewInfo.GetDisabledDates(), minimumDateTime, this.SchedulerViewInfo.MaximumDateTime, this.SchedulerViewInfo.View, null))
        {
            // This is reached only off appointments and when the date passes the check against
            // disabled dates, minimum, maximum and view. Otherwise nothing is raised.
            this.SchedulerViewInfo.TriggerSchedulerInteractionEvent(isTapped, tapCount, date, SchedulerElement.SchedulerCell, cellAppointments!, selectedResource: resource);
        }
    }
}
