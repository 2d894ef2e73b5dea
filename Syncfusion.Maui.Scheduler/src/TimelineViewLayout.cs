namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The timeline day, week, work week and month views: a view header above the time slots of the visible
/// dates laid side by side (one slot per day in the timeline month), one row per scheduler resource when
/// resources are given, and the appointments in rows of overlapping appointments within each resource row.
/// </summary>
internal class TimelineViewLayout : AppointmentsViewLayout
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TimelineViewLayout"/> class.
    /// </summary>
    internal TimelineViewLayout(ISchedulerViewInfo schedulerViewInfo, List<DateTime> visibleDates, List<SchedulerAppointment> visibleAppointments)
        : base(schedulerViewInfo, visibleDates, visibleAppointments)
    {
        this.UpdateAppointmentViewInfos();
    }

    /// <summary>
    /// Gets the width of one time slot, as last arranged.
    /// </summary>
    internal double TimeIntervalSize { get; private set; }

    /// <summary>
    /// Gets the height of the view header, as last arranged.
    /// </summary>
    internal double ViewHeaderHeight { get; private set; }

    /// <summary>
    /// Gets the rows of the resources (one row without resources), as last arranged.
    /// </summary>
    internal List<(SchedulerResource? Resource, Rect Bounds)> ResourceRows { get; } = new List<(SchedulerResource? Resource, Rect Bounds)>();

    private bool IsResourceView => this.SchedulerViewInfo.SchedulerResources != null && this.SchedulerViewInfo.SchedulerResources.Count > 0;

    /// <inheritdoc/>
    internal override Size LayoutArrangeChildren(Rect bounds)
    {
        var view = this.SchedulerViewInfo.View;
        var timelineView = this.SchedulerViewInfo.TimelineView;
        var isTimelineMonth = view == SchedulerView.TimelineMonth;
        // The timeline month has one slot per day. The other views have as many slots as lines in
        // a day.
        var slotsPerDay = isTimelineMonth ? 1 : SchedulerViewHelper.GetHorizontalLinesCount(timelineView, view);
        var slotCount = slotsPerDay * this.VisibleDates.Count;
        this.TimeIntervalSize = SchedulerViewHelper.GetTimeIntervalSize(timelineView.TimeIntervalWidth, view, bounds.Width, slotCount);
        var dayWidth = slotsPerDay * this.TimeIntervalSize;
        // GetTimeInterval is in minutes, as it feeds AddMinutes in GetDateTime. A slot width of
        // 100 with a 30-minute interval gives 200 per hour.
        var hourWidth = this.TimeIntervalSize * 60 / SchedulerViewHelper.GetTimeInterval(timelineView);
        this.ViewHeaderHeight = SchedulerViewHelper.GetViewHeaderHeight(timelineView.ViewHeaderSettings.Height, view);

        var resources = this.IsResourceView ? this.SchedulerViewInfo.SchedulerResources!.Cast<SchedulerResource?>().ToList() : new List<SchedulerResource?>() { null };
        // Without resources, a single null entry gives one row filling the height under the
        // header, so the divisor is never zero. Math.Max keeps the row height non-negative when
        // the bounds are shorter than the header.
        var rowHeight = Math.Max(0, bounds.Height - this.ViewHeaderHeight) / resources.Count;
        // The minimum row height applies only with resources. The -1 default never beats a
        // non-negative height, and a larger minimum can make the rows taller than the bounds in
        // total.
        var minimumRowHeight = this.IsResourceView ? this.SchedulerViewInfo.ResourceView?.MinimumRowHeight ?? -1 : -1;
        rowHeight = minimumRowHeight > rowHeight ? minimumRowHeight : rowHeight;
        // Rows from an earlier pass are dropped because hit testing reads this list.
        this.ResourceRows.Clear();
        for (var index = 0; index < resources.Count; index++)
        {
            this.ResourceRows.Add((resources[index], new Rect(0, this.ViewHeaderHeight + (index * rowHeight), slotCount * this.TimeIntervalSize, rowHeight)));
        }

        // An AppointmentHeight of -1 makes an appointment fill its row.
        var appointmentHeight = timelineView.AppointmentHeight == -1 ? rowHeight : timelineView.AppointmentHeight;
        foreach (var info in this.AppointmentViewInfos)
        {
            // Without resources every appointment starts right under the header, whatever its
            // RowIndex.
            var rowStart = this.ViewHeaderHeight + (this.IsResourceView ? info.RowIndex * rowHeight : 0);
            info.AppointmentViewRect = isTimelineMonth
                ? AppointmentsViewHelper.GetTimelineMonthAppointmentViewPosition(info, dayWidth, appointmentHeight, rowHeight, rowStart)
                : AppointmentsViewHelper.GetTimelineAppointmentViewPosition(info, timelineView.MinimumAppointmentDuration, dayWidth, appointmentHeight, rowHeight, hourWidth, timelineView.StartHour * hourWidth, this.VisibleDates, view, rowStart);
        }

        return base.LayoutArrangeChildren(bounds);
    }

    /// <summary>
    /// Raises the tap, double tap or long press at the point on the appointment or time slot there, with the resource of its row.
    /// </summary>
    internal void OnInteractionEvent(Point point, bool isTapped, int tapCount)
    {
        // A point in the header or below the last row matches no row and raises nothing.
        var row = this.ResourceRows.FindIndex(resourceRow => resourceRow.Bounds.Contains(point));
        if (row >= 0)
        {
            this.OnInteractionEvent(point, isTapped, tapCount, this.GetDateTime(point.X), this.SchedulerViewInfo.MinimumDateTime, this.ResourceRows[row].Resource);
        }
    }

    /// <summary>
    /// Gets the start of the time slot (the date in the timeline month) at the position across the view, or null off the slots.
    /// </summary>
    internal DateTime? GetDateTime(double x)
    {
        var view = this.SchedulerViewInfo.View;
        var slotsPerDay = view == SchedulerView.TimelineMonth ? 1 : SchedulerViewHelper.GetHorizontalLinesCount(this.SchedulerViewInfo.TimelineView, view);
        // The cast truncates: x 250 with a slot width of 100 is slot 2. A zero width (before any
        // arrange) or a negative x gives null.
        var slot = this.TimeIntervalSize > 0 && x >= 0 ? (int)(x / this.TimeIntervalSize) : -1;
        if (slot < 0 || slot >= slotsPerDay * this.VisibleDates.Count)
        {
            return null;
        }

        var date = this.VisibleDates[slot / slotsPerDay].Date;
        // With 4 slots per day, a 30-minute interval and StartHour 8, slot 5 is the second date at
        // 08:30.
        return view == SchedulerView.TimelineMonth ? date : date.AddMinutes((this.SchedulerViewInfo.TimelineView.StartHour * 60) + (slot % slotsPerDay * SchedulerViewHelper.GetTimeInterval(this.SchedulerViewInfo.TimelineView)));
    }

    /// <summary>
    /// Gets the date and time under the start of the appointment rectangle moved by the drag (to the slot's minute; the day in the
    /// timeline month), or <see cref="DateTime.MinValue"/> off the slots.
    /// </summary>
    internal DateTime GetPositionToDateTime(Rect appViewRect, Point dragStartPoint, Point draggingPoint)
    {
        // The value is clamped at 0, so a drag past the left edge lands on the first slot.
        var left = Math.Max(0, appViewRect.Left + draggingPoint.X - dragStartPoint.X);
        var slotDate = this.GetDateTime(left);
        var slotMinutes = this.SchedulerViewInfo.View == SchedulerView.TimelineMonth ? 0 : SchedulerViewHelper.GetTimeInterval(this.SchedulerViewInfo.TimelineView);
        // This adds the rounded minutes into the slot. Left 250, slot width 100 and 30 minutes
        // give slot 2's start plus 15. In the timeline month slotMinutes is 0, so only the day
        // counts.
        return slotDate == null ? DateTime.MinValue : slotDate.Value.AddMinutes(Math.Round(left % this.TimeIntervalSize / this.TimeIntervalSize * slotMinutes));
    }

    /// <inheritdoc/>
    private protected override void UpdateAppointmentViewInfos()
    {
        // With no visible dates there is nothing to place, and the helpers are not called.
        if (this.VisibleDates.Count == 0)
        {
            this.AppointmentViewInfos = new List<AppointmentViewInfo>();
            return;
        }

        var appointments = AppointmentsViewHelper.GetTimelineVisibleAppointments(this.VisibleAppointments.ToList(), this.SchedulerViewInfo, this.VisibleDates, this.IsResourceView);
        this.AppointmentViewInfos = AppointmentsViewHelper.UpdateTimelineAppointmentsViewInfo(this.SchedulerViewInfo, appointments, this.VisibleDates, this.IsResourceView);
    }
}
