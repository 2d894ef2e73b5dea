namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The selection rules of the scheduler's views: which time slot a point is on, whether it can be selected,
/// and the drawing of the selected cell and appointments.
/// </summary>
internal static class SelectionHelper
{
    /// <summary>
    /// Checks whether the time slot can be selected: it lies between the minimum and maximum date and its date is not disabled.
    /// </summary>
    internal static bool CanSelectTimeSlot(DateTime dateTime, List<DateTime> disabledDates, DateTime minimumDateTime, DateTime maximumDateTime, SchedulerView view, SchedulerDaysView? daysView)
    {
        // Both bounds are inclusive, so a slot exactly at the minimum or the maximum can still be
        // selected.
        if (dateTime < minimumDateTime || dateTime > maximumDateTime)
        {
            return false;
        }

        // A null list disables no date. The match is by calendar date, so every time on a disabled
        // day is refused.
        return disabledDates == null || !disabledDates.Any(date => date.Date == dateTime.Date);
    }

    /// <summary>
    /// Gets the start time of the day view time slot at the point (the time ruler on the left, or on the right
    /// in a right-to-left layout); null off the slots or on a time region that takes no pointer interaction.
    /// </summary>
    internal static DateTime? GetDayViewSelectedDate(Point point, SchedulerDaysView daysView, List<DateTime> visibleDates, List<SchedulerTimeRegion>? timeRegions, double width, float timeIntervalSize, bool isRTL, double timeRulerWidth)
    {
        var slotsWidth = width - timeRulerWidth;
        // x is measured from the edge of the slots next to the ruler. For example, width 500 and
        // ruler 50 give 450 of slots, and point.X 95 gives x 45, or 355 in right-to-left.
        var x = isRTL ? slotsWidth - point.X : point.X - timeRulerWidth;
        // These guards keep the divisions below off zero and the column inside the visible dates.
        if (visibleDates.Count == 0 || slotsWidth <= 0 || timeIntervalSize <= 0 || x < 0 || x >= slotsWidth || point.Y < 0)
        {
            return null;
        }

        // Each visible date takes an equal column, so 450 wide with 3 dates gives 150 each and x
        // 355 falls in column 2.
        var column = (int)(x / (slotsWidth / visibleDates.Count));
        var slot = (int)(point.Y / timeIntervalSize);
        // For example, start hour 9, a 30 minute interval and slot 3 give 540 + 90 = 630 minutes,
        // which is 10:30.
        var minutes = (daysView.StartHour * 60) + (slot * SchedulerViewHelper.GetTimeInterval(daysView));
        // A point below the last slot before the end hour selects nothing.
        if (minutes >= daysView.EndHour * 60)
        {
            return null;
        }

        var date = visibleDates[column].Date.AddMinutes(minutes);
        // A region covers its start but not its end.
        if (timeRegions != null && timeRegions.Any(region => !region.EnablePointerInteraction && date >= region.StartTime && date < region.EndTime))
        {
            return null;
        }

        return date;
    }

    /// <summary>
    /// Gets the colour that marks a selected appointment of the background.
    /// </summary>
    internal static Color GetAppointmentSelectionColor(Brush background)
    {
        // The mark uses the contrast of the appointment's own colour so it shows on it, at 0.4
        // alpha.
        return SchedulerViewHelper.GetContrastColor(SchedulerViewHelper.BrushToColorConverter(background)).WithAlpha(0.4f);
    }

    /// <summary>
    /// Draws the selected appointments (their rectangles) in the selection colour.
    /// </summary>
    internal static void DrawSelectionView(ICanvas canvas, RectF dirtyRect, DateTime? selectedDate, Color? appointmentSelectionColor, List<Rect>? selectedAppointmentRects, List<DateTime> visibleDates, ISchedulerViewInfo schedulerViewInfo, int timeSlotCount, bool isAllDayAppointmentSelection, bool isSelectionView, object? selectedResourceId)
    {
        if (selectedAppointmentRects == null || appointmentSelectionColor == null)
        {
            return;
        }

        // The saved state keeps the stroke colour and size from leaking into later drawing on the
        // canvas.
        canvas.SaveState();
        canvas.StrokeColor = appointmentSelectionColor;
        canvas.StrokeSize = 2;
        foreach (var rect in selectedAppointmentRects)
        {
            canvas.DrawRectangle(rect);
        }

        canvas.RestoreState();
    }

    /// <summary>
    /// Draws the highlight of the selected all-day cell.
    /// </summary>
    internal static void DrawAlldayCellHighlight(ICanvas canvas, RectF dirtyRect, DateTime? selectedDate, ISchedulerViewInfo schedulerViewInfo, List<DateTime> visibleDates, bool isAlldayCellSelection)
    {
        // The lookup is by calendar date. A missing or not visible date gives -1, and nothing is
        // drawn.
        var index = selectedDate == null ? -1 : visibleDates.FindIndex(date => date.Date == selectedDate.Value.Date);
        if (!isAlldayCellSelection || index < 0)
        {
            return;
        }

        // Each date is an equal column, so 700 wide with 7 dates gives 100, and index 2 starts 200
        // in.
        var cellWidth = dirtyRect.Width / visibleDates.Count;
        canvas.SaveState();
        canvas.StrokeColor = SchedulerViewHelper.BrushToColorConverter(schedulerViewInfo.CellSelectionView.Stroke);
        canvas.StrokeSize = 2;
        canvas.DrawRectangle(new RectF(dirtyRect.X + (index * cellWidth), dirtyRect.Y, cellWidth, dirtyRect.Height));
        canvas.RestoreState();
    }
}
