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
        this.UpdateAppointmentViewInfos();
        this.InvalidateMeasure();
    }

    /// <summary>
    /// Makes the layout records of the visible appointments.
    /// </summary>
    private protected abstract void UpdateAppointmentViewInfos();
}
