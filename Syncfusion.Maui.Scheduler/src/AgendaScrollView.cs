namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The scrolling list of the agenda view: for the visible dates, a month header per month, a week header
/// per week and, for each day with appointments, a row per appointment (all-day and spanning ones first,
/// then by start time) beside a day header, laid out one below the other from the agenda view settings.
/// </summary>
internal class AgendaScrollView : ScrollView
{
    /// <summary>
    /// The height of one appointment row.
    /// </summary>
    internal const double AppointmentRowHeight = 50;

    private readonly IAgendaViewInfo agendaViewInfo;
    private List<DateTime> visibleDates;

    /// <summary>
    /// Initializes a new instance of the <see cref="AgendaScrollView"/> class.
    /// </summary>
    internal AgendaScrollView(IAgendaViewInfo agendaViewInfo, List<DateTime> visibleDates)
    {
        this.agendaViewInfo = agendaViewInfo;
        this.visibleDates = visibleDates;
    }

    /// <summary>
    /// Gets the items of the list (month header, week header, day header or appointment), as last arranged.
    /// </summary>
    internal List<(string Kind, DateTime Date, string Text, Rect Bounds, SchedulerAppointment? Appointment)> Items { get; } = new List<(string Kind, DateTime Date, string Text, Rect Bounds, SchedulerAppointment? Appointment)>();

    /// <summary>
    /// Takes new visible dates.
    /// </summary>
    internal void UpdateVisibleDatesChange(List<DateTime> visibleDates)
    {
        this.visibleDates = visibleDates;
        this.InvalidateMeasure();
    }

    /// <summary>
    /// Takes changed agenda view settings.
    /// </summary>
    internal void UpdateAgendaViewSettings()
    {
        this.InvalidateMeasure();
    }

    /// <summary>
    /// Raises the tap, double tap or long press at the point on the appointment row there, or on the day header (which can show the day).
    /// </summary>
    internal void OnInteractionEvent(Point point, bool isTapped, int tapCount)
    {
        // Item bounds are in content coordinates, so the scroll offset is added to the touch
        // point. With no hit, FirstOrDefault yields a default tuple whose Kind and Appointment are
        // null, so nothing is raised.
        var item = this.Items.FirstOrDefault(listItem => listItem.Bounds.Contains(new Point(point.X, point.Y + this.ScrollY)));
        if (item.Appointment != null)
        {
            this.agendaViewInfo.TriggerSchedulerInteractionEvent(isTapped, tapCount, null, SchedulerElement.Appointment, new List<object>() { item.Appointment });
        }
        else if (item.Kind == "Day")
        {
            this.agendaViewInfo.TriggerSchedulerInteractionEvent(isTapped, tapCount, item.Date, SchedulerElement.ViewHeader, null!, true);
        }
    }

    /// <inheritdoc/>
    protected override Size ArrangeOverride(Rect bounds)
    {
        this.Items.Clear();
        if (this.visibleDates.Count == 0)
        {
            return bounds.Size;
        }

        var agendaView = this.agendaViewInfo.AgendaView;
        var culture = SchedulerViewHelper.GetCurrentUICultureInfo(this.agendaViewInfo.CalendarType);
        // A width of -1 means the day header uses the default of 60.
        var dayWidth = agendaView.DayHeaderSettings.Width == -1 ? 60 : agendaView.DayHeaderSettings.Width;
        // The whole visible range is fetched once, and each day filters it below.
        var appointments = this.agendaViewInfo.GetVisibleAppointments(this.visibleDates[0], this.visibleDates[this.visibleDates.Count - 1]);
        double y = 0;
        foreach (var date in this.visibleDates)
        {
            // A month header opens the list and comes before every first day of a month.
            if (date == this.visibleDates[0] || date.Day == 1)
            {
                this.Items.Add(("Month", date, date.ToString(agendaView.MonthHeaderSettings.DateFormat, culture), new Rect(0, y, bounds.Width, agendaView.MonthHeaderSettings.Height), null));
                y += agendaView.MonthHeaderSettings.Height;
            }

            if (date == this.visibleDates[0] || date.DayOfWeek == this.agendaViewInfo.FirstDayOfWeek)
            {
                // Days since the week start are (7 + day - first day) % 7, and the week ends 6
                // days after its start. With Sunday as the first day and a Wednesday date, that
                // gives 3, so the header runs to Saturday.
                var weekEnd = date.AddDays(6 - ((7 + (int)date.DayOfWeek - (int)this.agendaViewInfo.FirstDayOfWeek) % 7));
                // The last week header stops at the last visible date instead of at the week's
                // end.
                weekEnd = weekEnd > this.visibleDates[this.visibleDates.Count - 1] ? this.visibleDates[this.visibleDates.Count - 1] : weekEnd;
                var format = agendaView.WeekHeaderSettings.DateFormat;
                this.Items.Add(("Week", date, date.ToString(format, culture) + " - " + weekEnd.ToString(format, culture), new Rect(0, y, bounds.Width, agendaView.WeekHeaderSettings.Height), null));
                y += agendaView.WeekHeaderSettings.Height;
            }

            var dayAppointments = AppointmentHelper.GetOrderedAppointments(AppointmentHelper.GetMonthCellAppointments(appointments, date)!).ToList();
            if (dayAppointments.Count > 0)
            {
                var dayFormat = string.IsNullOrEmpty(agendaView.DayHeaderSettings.DayFormat) ? "ddd d" : agendaView.DayHeaderSettings.DayFormat;
                // The day header is as tall as that day's rows and sits beside them, so only the
                // rows advance y.
                this.Items.Add(("Day", date, date.ToString(dayFormat, culture), new Rect(0, y, dayWidth, dayAppointments.Count * AppointmentRowHeight), null));
            }

            foreach (var appointment in dayAppointments)
            {
                var time = appointment.IsAllDay || appointment.IsSpanned ? SfSchedulerResources.GetLocalizedString("AllDay") : appointment.ActualStartTime.ToString(agendaView.AppointmentTimeFormat, culture) + " - " + appointment.ActualEndTime.ToString(agendaView.AppointmentTimeFormat, culture);
                // The width stays at zero or more when the day header is wider than the list.
                this.Items.Add(("Appointment", date, appointment.Subject + " " + time, new Rect(dayWidth, y, Math.Max(0, bounds.Width - dayWidth), AppointmentRowHeight), appointment));
                y += AppointmentRowHeight;
            }
        }

        return bounds.Size;
    }
}
