namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// Gives the time regions a view shows for its visible dates.
/// </summary>
internal static class TimeRegionHelper
{
    /// <summary>
    /// Gets the time regions of the visible dates: each region that falls in them, and each occurrence of a
    /// recurring region in them (its exception dates left out).
    /// </summary>
    internal static List<SchedulerTimeRegion> GetVisbleTimeRegions(SchedulerTimeSlotView timeSlotView, List<DateTime> visibleDates, DayOfWeek firstDayOfWeek)
    {
        var regions = new List<SchedulerTimeRegion>();
        // Null regions or no visible dates give an empty list, never null.
        if (timeSlotView.TimeRegions == null || visibleDates.Count == 0)
        {
            return regions;
        }

        var visibleStart = visibleDates[0].Date;
        // This is the last tick of the last visible day, so a region ending late on that day still
        // overlaps. For example, dates 5th..7th give the 7th at 23:59:59.9999999.
        var visibleEnd = visibleDates[visibleDates.Count - 1].Date.AddDays(1).AddTicks(-1);
        foreach (var region in timeSlotView.TimeRegions)
        {
            if (string.IsNullOrEmpty(region.RecurrenceRule))
            {
                // The test is inclusive at both ends, so a region that only touches the visible
                // range is still shown.
                if (region.StartTime <= visibleEnd && region.EndTime >= visibleStart)
                {
                    regions.Add(region);
                }

                continue;
            }

            // Each occurrence keeps the region's length. A 09:00–10:30 region recurring daily
            // gives 09:00–10:30 on each visible day.
            var duration = region.EndTime - region.StartTime;
            var occurrences = SchedulerRecurrenceManager.GetDateTimeOccurrences(region.RecurrenceRule, region.StartTime, visibleStart, visibleEnd, region.EndTime, firstDayOfWeek);
            foreach (var occurrence in occurrences)
            {
                // Exception dates match by day only, so an exception at any time of that day drops
                // the occurrence.
                if (region.RecurrenceExceptionDates != null && region.RecurrenceExceptionDates.Any(date => date.Date == occurrence.Date))
                {
                    continue;
                }

                regions.Add(CloneTimeRegion(region, occurrence, occurrence.Add(duration)));
            }
        }

        return regions;
    }

    /// <summary>
    /// Makes an occurrence of a recurring region.
    /// </summary>
    private static SchedulerTimeRegion CloneTimeRegion(SchedulerTimeRegion region, DateTime startTime, DateTime endTime)
    {
        return new SchedulerTimeRegion()
        {
            StartTime = startTime,
            EndTime = endTime,
            Text = region.Text,
            TimeZone = region.TimeZone,
            EnablePointerInteraction = region.EnablePointerInteraction,
            Background = region.Background,
            TextStyle = region.TextStyle,
            ResourceIds = region.ResourceIds,
        };
    }
}
