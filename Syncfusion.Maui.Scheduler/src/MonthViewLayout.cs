namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The month view: a view header of the week days above a grid of seven columns and one row per visible
/// week. With six weeks, the days before and after the month are its leading and trailing days (shown
/// or not by <see cref="SchedulerMonthView.ShowLeadingAndTrailingDates"/>). Appointments show as text
/// in each week row (as many as a cell holds, the rest counted as more), as an indicator count per cell,
/// or not at all, by <see cref="SchedulerMonthView.AppointmentDisplayMode"/>.
/// </summary>
internal class MonthViewLayout : AppointmentsViewLayout
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MonthViewLayout"/> class.
    /// </summary>
    internal MonthViewLayout(ISchedulerViewInfo schedulerViewInfo, List<DateTime> visibleDates, List<SchedulerAppointment> visibleAppointments)
        : base(schedulerViewInfo, visibleDates, visibleAppointments)
    {
        this.UpdateAppointmentViewInfos();
    }

    /// <summary>
    /// Gets the cells, as last arranged.
    /// </summary>
    internal List<MonthCell> Cells { get; } = new List<MonthCell>();

    /// <summary>
    /// Gets the week number of each week row, as last arranged.
    /// </summary>
    internal List<int> WeekNumbers { get; } = new List<int>();

    /// <summary>
    /// Gets the height of the view header, as last arranged.
    /// </summary>
    internal double ViewHeaderHeight { get; private set; }

    /// <inheritdoc/>
    internal override Size LayoutArrangeChildren(Rect bounds)
    {
        var monthView = this.SchedulerViewInfo.MonthView!;
        // The view header height is taken off the arranged height. Cells and appointment rects are
        // then shifted down by it.
        this.ViewHeaderHeight = SchedulerViewHelper.GetViewHeaderHeight(monthView.ViewHeaderSettings.Height, SchedulerView.Month);
        // This is integer division, so dates past the last full week get no row. For example, 42
        // dates give 6 rows.
        var weeks = this.VisibleDates.Count / 7;
        var isRTL = this.SchedulerViewInfo.IsRTLLayout;
        // The height is clamped at 0 when the header is taller than the bounds.
        AppointmentsViewHelper.UpdateMonthAppointmentPosition(this.SchedulerViewInfo, (float)bounds.Width, (float)Math.Max(0, bounds.Height - this.ViewHeaderHeight), 0, out var cellWidth, out var cellHeight, out var topPosition);
        AppointmentsViewHelper.UpdateMonthTextAppointmentDetails(this.SchedulerViewInfo.AppointmentTextStyle, cellHeight, ref topPosition, out var startPadding, out var endPadding, out var topPadding, out _, out _, out _, out var maxCount, out var appointmentHeight);
        var isTextMode = monthView.AppointmentDisplayMode == SchedulerMonthAppointmentDisplayMode.Text;
        foreach (var info in this.AppointmentViewInfos)
        {
            // Appointments past the slots a cell holds get Rect.Zero and are not drawn. They stay
            // zero rather than being offset, so they remain recognisable as hidden.
            var rect = info.Position < maxCount ? AppointmentsViewHelper.GetMonthAppointmentViewPosition(cellWidth, cellHeight, startPadding, endPadding, topPadding, topPosition, appointmentHeight, bounds.Width, isRTL, info) : Rect.Zero;
            info.AppointmentViewRect = rect == Rect.Zero ? rect : rect.Offset(0, this.ViewHeaderHeight);
        }

        this.Cells.Clear();
        this.WeekNumbers.Clear();
        var month = this.GetCurrentMonth();
        for (var index = 0; index < weeks * 7; index++)
        {
            var date = this.VisibleDates[index];
            var column = index % 7;
            // RTL mirrors the columns. With width 700 and cell width 100, column 0 starts at x =
            // 600.
            var x = isRTL ? bounds.Width - ((column + 1) * cellWidth) : column * cellWidth;
            // Without a six-week view, no date counts as leading or trailing.
            var isLeadingOrTrailing = month != null && date.Month != month.Value.Month;
            var isShown = !isLeadingOrTrailing || monthView.ShowLeadingAndTrailingDates;
            // Hidden leading or trailing cells count no appointments, in either mode.
            var appointmentCount = isShown ? AppointmentHelper.GetMonthCellAppointments(this.VisibleAppointments, date)!.Count : 0;
            // This counts the text appointments drawn over this cell: same row, span covering the
            // column, and position within maxCount.
            var textShown = this.AppointmentViewInfos.Count(info => info.RowIndex == index / 7 && info.StartIndex <= column && info.EndIndex >= column && info.Position < maxCount);
            this.Cells.Add(new MonthCell(date, new Rect(x, this.ViewHeaderHeight + ((index / 7) * cellHeight), cellWidth, cellHeight), isLeadingOrTrailing, isShown)
            {
                // Indicators are capped at AppointmentIndicatorCount. In text mode the rest count
                // as more: 5 appointments with 3 drawn leave 2 more.
                AppointmentCount = monthView.AppointmentDisplayMode == SchedulerMonthAppointmentDisplayMode.Indicator ? Math.Min(appointmentCount, monthView.AppointmentIndicatorCount) : isTextMode ? textShown : 0,
                MoreAppointmentCount = isTextMode ? appointmentCount - textShown : 0,
            });
            if (column == 0)
            {
                // There is one week number per row, taken from the date in its first column.
                this.WeekNumbers.Add(SchedulerViewHelper.GetWeekNumber(this.SchedulerViewInfo.CalendarType, date, this.SchedulerViewInfo.FirstDayOfWeek));
            }
        }

        // The base arrange runs last because it reads the rects set above.
        return base.LayoutArrangeChildren(bounds);
    }

    /// <summary>
    /// Raises the tap, double tap or long press at the point on the appointment there or on the shown cell (its date and appointments).
    /// </summary>
    internal void OnInteractionEvent(Point point, bool isTapped, int tapCount)
    {
        // Hidden cells are skipped, so a tap on a hidden leading day passes a null date and no
        // appointments.
        var cell = this.Cells.FirstOrDefault(monthCell => monthCell.IsShown && monthCell.Bounds.Contains(point));
        var appointments = cell == null ? null : AppointmentHelper.GetMonthCellAppointments(this.VisibleAppointments, cell.Date)!.Cast<object>().ToList();
        this.OnInteractionEvent(point, isTapped, tapCount, cell?.Date, this.SchedulerViewInfo.MinimumDateTime.Date, null, appointments);
    }

    /// <summary>
    /// Gets the month of a six-week view (its middle date), or null when every visible date belongs to the view.
    /// </summary>
    private DateTime? GetCurrentMonth()
    {
        // With six weeks of dates and the 1st within the first week, index 21 falls on day 16 to
        // 22, so it always lies in the month shown.
        return this.VisibleDates.Count == SchedulerDateTimeHelper.MonthViewDatesCount ? this.VisibleDates[21] : null;
    }

    /// <inheritdoc/>
    private protected override void UpdateAppointmentViewInfos()
    {
        var infos = new List<AppointmentViewInfo>();
        var monthView = this.SchedulerViewInfo.MonthView!;
        // Only text mode places appointment views. The other modes leave the list empty, so
        // nothing is arranged.
        if (monthView.AppointmentDisplayMode != SchedulerMonthAppointmentDisplayMode.Text)
        {
            this.AppointmentViewInfos = infos;
            return;
        }

        var month = this.GetCurrentMonth();
        // Hidden dates become null, so an appointment never draws across hidden leading or
        // trailing days.
        var shownDates = this.VisibleDates.Select(date => month == null || monthView.ShowLeadingAndTrailingDates || date.Month == month.Value.Month ? date : (DateTime?)null).ToList();
        for (var row = 0; row < this.VisibleDates.Count / 7; row++)
        {
            var rowInfos = new List<AppointmentViewInfo>();
            var rowDates = shownDates.GetRange(row * 7, 7);
            // Appointments are placed in this order, each taking the lowest position free of
            // overlap in the row. A (columns 0–2) gets 0, B (2–4) gets 1, C (3–5) gets 0.
            foreach (var appointment in AppointmentHelper.GetOrderedAppointments(this.VisibleAppointments, true))
            {
                var columns = Enumerable.Range(0, 7).Where(column => rowDates[column] != null && AppointmentHelper.GetMonthCellAppointments(new List<SchedulerAppointment>() { appointment }, rowDates[column]!.Value)!.Count > 0).ToList();
                if (columns.Count == 0)
                {
                    continue;
                }

                // The span runs from the first to the last column the appointment falls on in this
                // row.
                var info = new AppointmentViewInfo(appointment, columns[0], columns[columns.Count - 1], row);
                var position = 0;
                while (rowInfos.Any(placed => placed.Position == position && placed.StartIndex <= info.EndIndex && placed.EndIndex >= info.StartIndex))
                {
                    position++;
                }

                info.Position = position;
                rowInfos.Add(info);
            }

            infos.AddRange(rowInfos);
        }

        this.AppointmentViewInfos = infos;
    }
}

/// <summary>
/// A cell of the month view: its date and place, whether it is a leading or trailing day and shown, and
/// the appointments it shows (text appointments or indicators) and those counted as more.
/// </summary>
internal class MonthCell
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MonthCell"/> class.
    /// </summary>
    internal MonthCell(DateTime date, Rect bounds, bool isLeadingOrTrailing, bool isShown)
    {
        this.Date = date;
        this.Bounds = bounds;
        this.IsLeadingOrTrailing = isLeadingOrTrailing;
        this.IsShown = isShown;
    }

    /// <summary>
    /// Gets the date of the cell.
    /// </summary>
    internal DateTime Date { get; }

    /// <summary>
    /// Gets the place of the cell.
    /// </summary>
    internal Rect Bounds { get; }

    /// <summary>
    /// Gets a value indicating whether the date lies before or after the month shown.
    /// </summary>
    internal bool IsLeadingOrTrailing { get; }

    /// <summary>
    /// Gets a value indicating whether the cell shows its date.
    /// </summary>
    internal bool IsShown { get; }

    /// <summary>
    /// Gets or sets the number of appointments (text mode) or indicators (indicator mode) the cell shows.
    /// </summary>
    internal int AppointmentCount { get; set; }

    /// <summary>
    /// Gets or sets the number of appointments of the cell that do not fit in it (text mode).
    /// </summary>
    internal int MoreAppointmentCount { get; set; }
}
