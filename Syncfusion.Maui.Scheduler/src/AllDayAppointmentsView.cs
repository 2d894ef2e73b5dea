using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The all-day panel of the day, week and work week views: the all-day and spanning appointments of the
/// visible dates, each in the first row where it meets no appointment placed before it, across the day
/// columns it covers.
/// </summary>
internal class AllDayAppointmentsView : SfView
{
    /// <summary>
    /// The height of one row of all-day appointments.
    /// </summary>
    internal const double AllDayAppointmentHeight = 25;

    private readonly ISchedulerViewInfo schedulerViewInfo;
    private List<DateTime> visibleDates;

    /// <summary>
    /// Initializes a new instance of the <see cref="AllDayAppointmentsView"/> class.
    /// </summary>
    internal AllDayAppointmentsView(ISchedulerViewInfo schedulerViewInfo, List<DateTime> visibleDates, List<SchedulerAppointment> visibleAppointments)
    {
        this.schedulerViewInfo = schedulerViewInfo;
        this.visibleDates = visibleDates;
        this.UpdateVisibleAppointments(visibleAppointments);
    }

    /// <summary>
    /// Gets the layout records of the all-day and spanning appointments (their row is <see cref="AppointmentViewInfo.Position"/>).
    /// </summary>
    internal List<AppointmentViewInfo> AppointmentViewInfos { get; private set; } = new List<AppointmentViewInfo>();

    /// <summary>
    /// Gets the number of rows the panel shows.
    /// </summary>
    internal int RowCount => this.AppointmentViewInfos.Count == 0 ? 0 : this.AppointmentViewInfos.Max(info => info.Position) + 1;

    /// <summary>
    /// Takes new visible dates and appointments.
    /// </summary>
    internal void UpdateVisibleDates(List<DateTime> visibleDates, List<SchedulerAppointment> visibleAppointments)
    {
        this.visibleDates = visibleDates;
        this.UpdateVisibleAppointments(visibleAppointments);
    }

    /// <summary>
    /// Takes new visible appointments and places the all-day and spanning ones in rows.
    /// </summary>
    internal void UpdateVisibleAppointments(List<SchedulerAppointment> visibleAppointments)
    {
        var infos = new List<AppointmentViewInfo>();
        if (this.visibleDates.Count > 0)
        {
            var first = this.visibleDates[0].Date;
            var last = this.visibleDates[this.visibleDates.Count - 1].Date;
            // The order from GetOrderedAppointments decides placement, so earlier appointments
            // claim the lower rows.
            foreach (var appointment in AppointmentHelper.GetOrderedAppointments(visibleAppointments.Where(app => app.IsAllDay || app.IsSpanned)))
            {
                // A timed appointment ending exactly at midnight does not occupy that day. 9:00 on
                // the 10th to 0:00 on the 12th covers the 10th and 11th.
                var endDate = appointment.IsAllDay || appointment.ActualEndTime.TimeOfDay.TotalMilliseconds > 0 ? appointment.ActualEndTime.Date : appointment.ActualEndTime.Date.AddDays(-1);
                // An appointment that starts before the first visible date gets index 0, so it is
                // drawn from the first column.
                var startIndex = this.visibleDates.FindIndex(date => date.Date >= appointment.ActualStartTime.Date);
                var endIndex = this.visibleDates.FindLastIndex(date => date.Date <= endDate);
                // The appointment is skipped when it lies wholly outside the visible dates or
                // covers no visible date between its start and end.
                if (startIndex == -1 || endIndex < startIndex || appointment.ActualStartTime.Date > last || endDate < first)
                {
                    continue;
                }

                var info = new AppointmentViewInfo(appointment, startIndex, endIndex, 0);
                var position = 0;
                // First fit: the lowest row where no appointment placed so far overlaps this
                // column range.
                while (infos.Any(placed => placed.Position == position && placed.StartIndex <= endIndex && placed.EndIndex >= startIndex))
                {
                    position++;
                }

                info.Position = position;
                infos.Add(info);
            }
        }

        this.AppointmentViewInfos = infos;
        this.InvalidateMeasure();
    }

    /// <inheritdoc/>
    protected override Size MeasureContent(double widthConstraint, double heightConstraint)
    {
        // An unbounded width measures as 0, and the height holds every row.
        return new Size(double.IsFinite(widthConstraint) ? widthConstraint : 0, this.RowCount * AllDayAppointmentHeight);
    }

    /// <inheritdoc/>
    protected override Size ArrangeContent(Rect bounds)
    {
        var rulerWidth = (float)this.schedulerViewInfo.DaysView.TimeRulerWidth;
        // The day columns share equally the width left after the time ruler.
        var cellWidth = this.visibleDates.Count == 0 ? 0 : (bounds.Width - rulerWidth) / this.visibleDates.Count;
        foreach (var info in this.AppointmentViewInfos)
        {
            AppointmentsViewHelper.GetAllDayAppointmentViewPosition(bounds.Width, SchedulerViewHelper.GetCellPadding(this.schedulerViewInfo.View), AllDayAppointmentHeight - 1, rulerWidth, cellWidth, info, AllDayAppointmentHeight, info.Position, this.schedulerViewInfo.IsRTLLayout);
        }

        return bounds.Size;
    }
}
