using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The current-time line of the day, week and work week views: its position follows the time of day when
/// today is visible; the line lies across today's column at that time. Drawing the line and its timer are
/// not done here.
/// </summary>
internal class CurrentTimeIndicatorView : SfView
{
    private readonly ISchedulerViewInfo schedulerViewInfo;
    private List<DateTime> visibleDates;
    private int timeSlotCount;

    /// <summary>
    /// Initializes a new instance of the <see cref="CurrentTimeIndicatorView"/> class.
    /// </summary>
    internal CurrentTimeIndicatorView(ISchedulerViewInfo schedulerViewInfo, List<DateTime> visibleDates, int timeSlotCount)
    {
        this.schedulerViewInfo = schedulerViewInfo;
        this.visibleDates = visibleDates;
        this.timeSlotCount = timeSlotCount;
        // Computed at once so that TodayIndex and the position are valid before the first arrange.
        this.UpdateCurrentTimeIndicator();
    }

    /// <summary>
    /// Gets the index of today among the visible dates, -1 when today is not shown.
    /// </summary>
    internal int TodayIndex { get; private set; } = -1;

    /// <summary>
    /// Gets the position of the current time in time slots from the start hour.
    /// </summary>
    internal double CurrentTimeSlotPosition { get; private set; }

    /// <summary>
    /// Takes new visible dates.
    /// </summary>
    internal void UpdateVisibleDates(List<DateTime> visibleDates)
    {
        this.visibleDates = visibleDates;
        this.UpdateCurrentTimeIndicator();
    }

    /// <summary>
    /// Takes a new number of time slots.
    /// </summary>
    internal void UpdateTimeSlotCount(int timeSlotCount)
    {
        this.timeSlotCount = timeSlotCount;
        this.UpdateCurrentTimeIndicator();
    }

    /// <summary>
    /// Places the line at the current time of the scheduler's time zone.
    /// </summary>
    internal void UpdateCurrentTimeIndicator()
    {
        // Converting from UTC to the scheduler's zone, or local when none is set, keeps "today"
        // and the time of day in the zone the dates are shown in.
        var now = TimeZoneInfo.ConvertTime(DateTime.UtcNow, TimeZoneInfo.Utc, this.schedulerViewInfo.TimeZone ?? TimeZoneInfo.Local);
        // Dates are compared without their time. The result is -1 when today is not among the
        // visible dates.
        this.TodayIndex = this.visibleDates.FindIndex(date => date.Date == now.Date);
        // These are minutes past the start hour, negative before it. For example, 9:30 with start
        // hour 8 gives 90.
        var minutes = now.TimeOfDay.TotalMinutes - (this.schedulerViewInfo.DaysView.StartHour * 60);
        // With a 30 minute interval, 90 minutes is slot 3. The clamp holds the line at the top
        // before the start hour and at the bottom past the last slot.
        this.CurrentTimeSlotPosition = Math.Clamp(minutes / SchedulerViewHelper.GetTimeInterval(this.schedulerViewInfo.DaysView), 0, this.timeSlotCount);
        this.InvalidateDrawable();
    }

    /// <summary>
    /// Gets the line of the current time (from the start to the end of today's column), empty when today is not shown.
    /// </summary>
    internal Rect LineRect { get; private set; }

    /// <inheritdoc/>
    protected override Size ArrangeContent(Rect bounds)
    {
        var daysView = this.schedulerViewInfo.DaysView;
        // No visible dates gives a width of 0 rather than a division by zero.
        var cellWidth = this.visibleDates.Count == 0 ? 0 : (bounds.Width - daysView.TimeRulerWidth) / this.visibleDates.Count;
        var intervalSize = SchedulerViewHelper.GetTimeIntervalSize(daysView.TimeIntervalHeight, this.schedulerViewInfo.View, bounds.Height, this.timeSlotCount);
        // In RTL the columns run leftward from the time ruler. With width 800, ruler 100, 7 dates
        // and today index 2, LTR gives x 300 and RTL gives 800-100-300=400.
        var x = this.schedulerViewInfo.IsRTLLayout ? bounds.Width - daysView.TimeRulerWidth - ((this.TodayIndex + 1) * cellWidth) : daysView.TimeRulerWidth + (this.TodayIndex * cellWidth);
        // The height of 0 makes a line, not a box. The x computed for index -1 is discarded.
        this.LineRect = this.TodayIndex < 0 ? Rect.Zero : new Rect(x, this.CurrentTimeSlotPosition * intervalSize, cellWidth, 0);
        return bounds.Size;
    }
}
