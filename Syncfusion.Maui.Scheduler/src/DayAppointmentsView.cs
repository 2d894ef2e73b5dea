using Syncfusion.Maui.Core;
using Syncfusion.Maui.Graphics.Internals;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The appointments of the day, week and work week views: their layout records (columns of overlapping
/// appointments) from the visible appointments, their rectangles in the arranged size, and hit tests on
/// them. Appointments crossing midnight within a day are split by days; all-day and spanning appointments
/// are laid out by <see cref="AllDayAppointmentsView"/>.
/// </summary>
internal class DayAppointmentsView : SfView
{
    private readonly ISchedulerViewInfo schedulerViewInfo;
    private readonly Action<SemanticsNode> scrollTo;
    private readonly Action<SemanticsNode, bool> semanticsNodeClick;
    private readonly Func<double, double, List<SemanticsNode>> getDayViewSemanticsNodes;
    private List<DateTime> visibleDates;
    private List<SchedulerAppointment> visibleAppointments;
    private int timeSlotCount;
    private double scrollOffset;

    /// <summary>
    /// Initializes a new instance of the <see cref="DayAppointmentsView"/> class.
    /// </summary>
    internal DayAppointmentsView(List<DateTime> visibleDates, List<SchedulerAppointment> visibleAppointments, ISchedulerViewInfo schedulerViewInfo, int timeSlotCount, Action<SemanticsNode> scrollTo, Action<SemanticsNode, bool> semanticsNodeClick, Func<double, double, List<SemanticsNode>> getDayViewSemanticsNodes)
    {
        this.visibleDates = visibleDates;
        // A null list becomes an empty one, so the filtering in UpdateAppointmentViewInfos needs
        // no null check.
        this.visibleAppointments = visibleAppointments ?? new List<SchedulerAppointment>();
        this.schedulerViewInfo = schedulerViewInfo;
        this.timeSlotCount = timeSlotCount;
        this.scrollTo = scrollTo;
        this.semanticsNodeClick = semanticsNodeClick;
        this.getDayViewSemanticsNodes = getDayViewSemanticsNodes;
        // The layout records exist from construction onward, but their rectangles are only set on
        // arrange.
        this.UpdateAppointmentViewInfos();
    }

    /// <summary>
    /// Gets the layout records of the appointments shown.
    /// </summary>
    internal List<AppointmentViewInfo> AppointmentViewInfos { get; private set; } = new List<AppointmentViewInfo>();

    /// <summary>
    /// Takes new visible dates.
    /// </summary>
    internal void UpdateVisibleDatesChange(List<DateTime> visibleDates)
    {
        this.visibleDates = visibleDates;
        this.UpdateAppointmentViewInfos();
        this.InvalidateViewMeasure();
    }

    /// <summary>
    /// Takes new visible appointments and lays them out in columns.
    /// </summary>
    internal void UpdateVisibleAppointments(List<SchedulerAppointment> appointments)
    {
        this.visibleAppointments = appointments ?? new List<SchedulerAppointment>();
        this.UpdateAppointmentViewInfos();
        this.InvalidateViewMeasure();
    }

    /// <summary>
    /// Takes a new number of time slots.
    /// </summary>
    internal void UpdateTimeSlotCount(int timeSlotCount)
    {
        this.timeSlotCount = timeSlotCount;
        this.UpdateAppointmentViewInfos();
        this.InvalidateViewMeasure();
    }

    /// <summary>
    /// Takes the vertical scroll offset of the view.
    /// </summary>
    internal void SetScrollOffset(double offset)
    {
        // The offset is only stored; it triggers no new measure.
        this.scrollOffset = offset;
    }

    /// <summary>
    /// Asks for a new measure of the appointments.
    /// </summary>
    internal void InvalidateViewMeasure()
    {
        this.InvalidateMeasure();
        this.InvalidateDrawable();
    }

    /// <summary>
    /// Gets the rectangles of the appointment at the point (an appointment spanning days has several).
    /// </summary>
    internal List<Rect>? GetSelectedAppointmentViewRect(Point point, out SchedulerAppointment? appointment)
    {
        // When records overlap at the point, the last one in the list wins.
        appointment = this.AppointmentViewInfos.LastOrDefault(info => info.AppointmentViewRect.Contains(point))?.Appointment;
        if (appointment == null)
        {
            return null;
        }

        // All the rectangles of the found appointment are returned, including its parts on other
        // days.
        this.CanSelectAppointment(appointment, out var rects);
        return rects;
    }

    /// <summary>
    /// Checks whether the appointment is shown, and gives its rectangles.
    /// </summary>
    internal bool CanSelectAppointment(SchedulerAppointment appointment, out List<Rect>? appointmentRects)
    {
        // A record matches by reference, or by a non-null equal Id together with the same actual
        // start time.
        appointmentRects = this.AppointmentViewInfos.Where(info => info.Appointment == appointment || (info.Appointment.Id != null && info.Appointment.Id.Equals(appointment.Id) && info.Appointment.ActualStartTime == appointment.ActualStartTime)).Select(info => info.AppointmentViewRect).ToList();
        return appointmentRects.Count > 0;
    }

    /// <summary>
    /// Removes the appointment template views.
    /// </summary>
    internal void RemoveTemplateViews()
    {
        // Children is copied first, because removing children while enumerating it would change
        // the collection.
        foreach (var child in this.Children.ToList())
        {
            this.Remove(child);
        }
    }

    /// <summary>
    /// Gets the height of one time slot, as last arranged.
    /// </summary>
    internal double TimeIntervalSize { get; private set; }

    /// <summary>
    /// Gets the width of one day column, as last arranged.
    /// </summary>
    internal double CellWidth { get; private set; }

    /// <inheritdoc/>
    protected override Size ArrangeContent(Rect bounds)
    {
        var daysView = this.schedulerViewInfo.DaysView;
        // With no visible dates the cell width is 0 instead of a division by zero.
        this.CellWidth = this.visibleDates.Count == 0 ? 0 : bounds.Width / this.visibleDates.Count;
        this.TimeIntervalSize = SchedulerViewHelper.GetTimeIntervalSize(daysView.TimeIntervalHeight, this.schedulerViewInfo.View, bounds.Height, this.timeSlotCount);
        // The hour height is worked out from the slot size. For example, 50 per slot with a
        // 30-minute interval gives 100 per hour.
        var hourHeight = this.TimeIntervalSize * 60 / SchedulerViewHelper.GetTimeInterval(daysView);
        var height = this.timeSlotCount * this.TimeIntervalSize;
        foreach (var info in this.AppointmentViewInfos)
        {
            // The start hour offset is StartHour × hour height; for example, 8 × 100 = 800.
            info.AppointmentViewRect = AppointmentsViewHelper.GetDaysViewAppointmentViewPosition(this.schedulerViewInfo, this.visibleDates, info, daysView.MinimumAppointmentDuration, this.CellWidth, this.CellWidth - SchedulerViewHelper.GetCellPadding(this.schedulerViewInfo.View), height, hourHeight, daysView.StartHour * hourHeight, bounds.Width, TimeSpan.FromHours(daysView.StartHour), TimeSpan.FromHours(daysView.EndHour));
        }

        return base.ArrangeContent(bounds);
    }

    private void UpdateAppointmentViewInfos()
    {
        // All-day and spanned appointments are left out here, because the all-day panel lays them
        // out.
        var appointments = this.visibleAppointments.Where(app => !app.IsAllDay && !app.IsSpanned).ToList();
        var splitAppointments = new Dictionary<SchedulerAppointment, List<SchedulerAppointment>>();
        // Appointments with times that are invalid against the days view settings are dropped
        // before splitting.
        AppointmentsViewHelper.RemoveInvalidTimeAppointments(appointments, this.schedulerViewInfo.DaysView);
        // Appointments crossing midnight are split by the visible dates. The list is replaced
        // through ref.
        AppointmentsViewHelper.SplitDaysViewSpanAppointments(this.visibleDates, ref appointments, ref splitAppointments);
        // The layout records are built from this order.
        appointments = AppointmentHelper.GetOrderedAppointments(appointments).ToList();
        this.AppointmentViewInfos = AppointmentsViewHelper.UpdateDaysAppointmentsViewInfo(this.schedulerViewInfo, appointments);
    }
}
