using Syncfusion.Maui.Core;
using Syncfusion.Maui.Graphics.Internals;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The time slot grid of the day, week and work week views: the visible dates, their disabled dates, the
/// number of time slots and the time regions, with an accessibility node per time slot. Drawing the grid,
/// time ruler and region templates is part 2's work.
/// </summary>
internal class DayView : SfView
{
    private readonly ISchedulerViewInfo schedulerViewInfo;
    private readonly Action<SemanticsNode> scrollTo;
    private readonly Action<SemanticsNode> semanticsNodeClick;
    private List<DateTime> visibleDates;
    private List<DateTime> disabledDates;
    private List<SchedulerTimeRegion> visibleTimeRegions = new List<SchedulerTimeRegion>();
    private int timeSlotCount;

    /// <summary>
    /// Initializes a new instance of the <see cref="DayView"/> class.
    /// </summary>
    internal DayView(List<DateTime> visibleDates, List<DateTime> disabledDates, ISchedulerViewInfo schedulerViewInfo, int timeSlotCount, Action<SemanticsNode> scrollTo, Action<SemanticsNode> semanticsNodeClick)
    {
        this.visibleDates = visibleDates;
        this.disabledDates = disabledDates;
        this.schedulerViewInfo = schedulerViewInfo;
        this.timeSlotCount = timeSlotCount;
        this.scrollTo = scrollTo;
        this.semanticsNodeClick = semanticsNodeClick;
    }

    /// <summary>
    /// Gets an accessibility node per time slot of each visible date, in the view's size.
    /// </summary>
    internal List<SemanticsNode> GetSemanticsNodes(double width, double height)
    {
        var nodes = new List<SemanticsNode>();
        // There are no nodes without dates or slots, which also guards the division by the date
        // count.
        if (this.visibleDates.Count == 0 || this.timeSlotCount == 0)
        {
            return nodes;
        }

        var rulerWidth = this.schedulerViewInfo.DaysView.TimeRulerWidth;
        // The day columns share the width left after the time ruler. For example, (800 − 50) / 7 ≈
        // 107.1.
        var cellWidth = (width - rulerWidth) / this.visibleDates.Count;
        var cellHeight = SchedulerViewHelper.GetTimeIntervalSize(this.schedulerViewInfo.DaysView.TimeIntervalHeight, this.schedulerViewInfo.View, height, this.timeSlotCount);
        var interval = SchedulerViewHelper.GetTimeInterval(this.schedulerViewInfo.DaysView);
        for (var column = 0; column < this.visibleDates.Count; column++)
        {
            for (var slot = 0; slot < this.timeSlotCount; slot++)
            {
                // Each slot's time is StartHour plus slot × interval. For example, StartHour 9, a
                // 30-minute interval and slot 3 give 10:30.
                var time = this.visibleDates[column].Date.AddHours(this.schedulerViewInfo.DaysView.StartHour).AddMinutes(slot * interval);
                // The Id is unique across columns: column 2, slot 5 with 24 slots gives 53. Touch
                // is off for slots on disabled dates, compared by date only.
                nodes.Add(new SemanticsNode()
                {
                    Id = (column * this.timeSlotCount) + slot,
                    Text = time.ToString("f", SchedulerViewHelper.GetCurrentUICultureInfo(this.schedulerViewInfo.CalendarType)),
                    Bounds = new Rect(rulerWidth + (column * cellWidth), slot * cellHeight, cellWidth, cellHeight),
                    IsTouchEnabled = !this.disabledDates.Contains(time.Date),
                });
            }
        }

        return nodes;
    }

    /// <summary>
    /// Takes new disabled dates.
    /// </summary>
    internal void UpdateDisabledDatesChange(List<DateTime> disabledDates)
    {
        this.disabledDates = disabledDates;
        this.InvalidateDrawable();
    }

    /// <summary>
    /// Takes new visible dates.
    /// </summary>
    internal void UpdateVisibleDatesChange(List<DateTime> visibleDates, bool isCurrentView)
    {
        this.visibleDates = visibleDates;
        this.InvalidateDrawable();
    }

    /// <summary>
    /// Takes a new number of time slots.
    /// </summary>
    internal void UpdateTimeSlotCount(int timeSlotCount)
    {
        this.timeSlotCount = timeSlotCount;
        this.InvalidateMeasure();
    }

    /// <summary>
    /// Takes the time regions of the visible dates.
    /// </summary>
    internal void UpdateVisibleTimeRegions(List<SchedulerTimeRegion> timeRegions)
    {
        this.visibleTimeRegions = timeRegions;
        this.InvalidateDrawable();
    }

    /// <summary>
    /// Asks for a new measure of the region template views.
    /// </summary>
    internal void InvalidateTemplateMeasure()
    {
        this.InvalidateMeasure();
    }

    /// <summary>
    /// Removes the region template views.
    /// </summary>
    internal void RemoveTimeRegionTemplateViews()
    {
        // Children is copied before removing, so the loop does not change the collection it
        // enumerates.
        foreach (var child in this.Children.ToList())
        {
            this.Remove(child);
        }
    }
}
