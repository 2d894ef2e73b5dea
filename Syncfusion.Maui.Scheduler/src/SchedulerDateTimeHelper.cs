namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Holds the date calculations of the scheduler views: the visible dates of each view and the moves between views.
    /// </summary>
    internal static class SchedulerDateTimeHelper
    {
        #region Fields

        /// <summary>
        /// The number of dates of a month view that shows six weeks, the leading and trailing days of the months around it included.
        /// </summary>
        internal const int MonthViewDatesCount = 6 * 7;

        #endregion

        #region Internal methods

        /// <summary>
        /// Gets the start date of the week shown by the visible dates.
        /// </summary>
        /// <param name="visibleDates">The visible dates of a day, week, work week or timeline view.</param>
        /// <returns>The first visible date: those views start at the week start, or show days of one week.</returns>
        internal static DateTime GetWeekStartDate(List<DateTime> visibleDates)
        {
            // The list must not be empty; an empty list throws ArgumentOutOfRangeException. Only
            // the first date's day is kept, and its time is dropped.
            return visibleDates[0].Date;
        }

        /// <summary>
        /// Gets the dates of the month a month view shows.
        /// </summary>
        /// <param name="visibleDates">The visible dates of the month view.</param>
        /// <returns>For six weeks, the dates of the month of the middle date, without the leading and trailing days; for fewer weeks, all visible dates.</returns>
        internal static List<DateTime> GetCurrentMonthDates(List<DateTime> visibleDates)
        {
            // A month view of 1 to 5 weeks yields fewer than 42 dates, and all of those dates
            // count as current.
            if (visibleDates.Count != MonthViewDatesCount)
            {
                return new List<DateTime>(visibleDates);
            }

            // Index 21 lies 21 days after the grid start. The grid starts 0 to 6 days before the
            // 1st, so this date is always day 16 to 22 of the shown month.
            var monthDate = visibleDates[visibleDates.Count / 2];
            return visibleDates.FindAll(date => date.Year == monthDate.Year && date.Month == monthDate.Month);
        }

        /// <summary>
        /// Gets the visible dates of a view.
        /// </summary>
        /// <param name="displayDate">The date the view shows.</param>
        /// <param name="view">The scheduler view.</param>
        /// <param name="firstDayOfWeek">The first day of the week.</param>
        /// <param name="numberOfVisibleDays">The number of days of a day, week or timeline view, or 0 or less for the view's own (1 for a day, the week otherwise).</param>
        /// <param name="nonWorkingDays">The days a work week view leaves out.</param>
        /// <param name="numberOfVisibleWeeks">The number of weeks of a month view (1 to 6; otherwise 6).</param>
        /// <returns>
        /// Day and TimelineDay: the visible days from the display date. Week and TimelineWeek: the week of the display date, or the visible days from it.
        /// WorkWeek and TimelineWorkWeek: the same without the non-working days (the visible days then count working days).
        /// Month: six weeks from the week start of the month's first day, or the visible weeks from the week of the display date.
        /// TimelineMonth and Agenda: the days of the display date's month.
        /// </returns>
        internal static List<DateTime> GetVisibleDates(DateTime displayDate, SchedulerView view, DayOfWeek firstDayOfWeek, int numberOfVisibleDays, SchedulerWeekDays nonWorkingDays, int numberOfVisibleWeeks)
        {
            // The time of day is dropped, so every returned date is midnight.
            var date = displayDate.Date;
            switch (view)
            {
                case SchedulerView.Month:
                    var weeks = GetNumberOfWeeks(numberOfVisibleWeeks);
                    // Six weeks anchor on the month's 1st. Fewer weeks anchor on the week of the
                    // display date, so they can span two months.
                    var monthStart = weeks == 6 ? new DateTime(date.Year, date.Month, 1) : date;
                    return GetDates(GetWeekStart(monthStart, firstDayOfWeek), weeks * 7, 1, 0);
                case SchedulerView.TimelineMonth:
                case SchedulerView.Agenda:
                    // DaysInMonth gives 28 to 31 dates, always starting on the 1st.
                    return GetDates(new DateTime(date.Year, date.Month, 1), DateTime.DaysInMonth(date.Year, date.Month), 1, 0);
                case SchedulerView.Day:
                case SchedulerView.TimelineDay:
                    return GetDates(date, numberOfVisibleDays > 0 ? numberOfVisibleDays : 1, 1, 0);
                default:
                    // Week views skip nothing (0 has no flags); only the work week views drop
                    // non-working days.
                    var skippedDays = IsWorkWeekView(view) ? nonWorkingDays : 0;
                    if (numberOfVisibleDays > 0)
                    {
                        // With a set count, the view starts on the display date itself, not the
                        // week start, and the count counts only working days.
                        return GetDates(date, numberOfVisibleDays, 1, skippedDays);
                    }

                    // With a Monday start and Saturday and Sunday as non-working days, this gives
                    // the 5 dates Monday to Friday.
                    return GetDates(GetWeekStart(date, firstDayOfWeek), 7, 1, 0).FindAll(day => !IsSkipped(day, skippedDays));
            }
        }

        /// <summary>
        /// Gets the display date of the view that follows the view of the display date (Forward).
        /// </summary>
        /// <param name="displayDate">The date the current view shows.</param>
        /// <param name="view">The scheduler view.</param>
        /// <param name="firstDayOfWeek">The first day of the week.</param>
        /// <param name="numberOfVisibleDays">The number of days of a day, week or timeline view, or 0 or less for the view's own.</param>
        /// <param name="nonWorkingDays">The days a work week view leaves out.</param>
        /// <param name="numberOfVisibleWeeks">The number of weeks of a month view.</param>
        /// <returns>The date to pass to <see cref="GetVisibleDates"/> for the next view.</returns>
        internal static DateTime GetNextViewStartDate(DateTime displayDate, SchedulerView view, DayOfWeek firstDayOfWeek, int numberOfVisibleDays, SchedulerWeekDays nonWorkingDays, int numberOfVisibleWeeks)
        {
            return GetViewStartDate(displayDate, view, firstDayOfWeek, numberOfVisibleDays, nonWorkingDays, numberOfVisibleWeeks, 1);
        }

        /// <summary>
        /// Gets the display date of the view that precedes the view of the display date (Backward).
        /// </summary>
        /// <param name="displayDate">The date the current view shows.</param>
        /// <param name="view">The scheduler view.</param>
        /// <param name="firstDayOfWeek">The first day of the week.</param>
        /// <param name="numberOfVisibleDays">The number of days of a day, week or timeline view, or 0 or less for the view's own.</param>
        /// <param name="nonWorkingDays">The days a work week view leaves out.</param>
        /// <param name="numberOfVisibleWeeks">The number of weeks of a month view.</param>
        /// <returns>The date to pass to <see cref="GetVisibleDates"/> for the previous view.</returns>
        internal static DateTime GetPreviousViewStartDate(DateTime displayDate, SchedulerView view, DayOfWeek firstDayOfWeek, int numberOfVisibleDays, SchedulerWeekDays nonWorkingDays, int numberOfVisibleWeeks)
        {
            return GetViewStartDate(displayDate, view, firstDayOfWeek, numberOfVisibleDays, nonWorkingDays, numberOfVisibleWeeks, -1);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets the display date of the next (direction 1) or previous (direction -1) view.
        /// </summary>
        private static DateTime GetViewStartDate(DateTime displayDate, SchedulerView view, DayOfWeek firstDayOfWeek, int numberOfVisibleDays, SchedulerWeekDays nonWorkingDays, int numberOfVisibleWeeks, int direction)
        {
            // The time of day is dropped, so the next or previous start is always midnight.
            var date = displayDate.Date;
            switch (view)
            {
                case SchedulerView.Month:
                    var weeks = GetNumberOfWeeks(numberOfVisibleWeeks);
                    // Two weeks from a Monday start move the week start by 14 days in either
                    // direction.
                    return weeks == 6 ? new DateTime(date.Year, date.Month, 1).AddMonths(direction) : GetWeekStart(date, firstDayOfWeek).AddDays(direction * weeks * 7);
                case SchedulerView.TimelineMonth:
                case SchedulerView.Agenda:
                    // The move starts from the 1st so that AddMonths never clamps the day. From 31
                    // January, for example, it gives 1 February.
                    return new DateTime(date.Year, date.Month, 1).AddMonths(direction);
                case SchedulerView.Day:
                case SchedulerView.TimelineDay:
                    return date.AddDays(direction * (numberOfVisibleDays > 0 ? numberOfVisibleDays : 1));
                default:
                    if (numberOfVisibleDays <= 0)
                    {
                        // Without a set count, a whole week is shown, so the move is 7 days from
                        // the week start.
                        return GetWeekStart(date, firstDayOfWeek).AddDays(direction * 7);
                    }

                    // The next view starts after the visible days; the previous one ends on the working day before the display date.
                    var skippedDays = IsWorkWeekView(view) ? nonWorkingDays : 0;
                    // For 3 days from a Monday with weekends skipped: forward gives Mon to Thu,
                    // and Thu starts the next view. Backward walks from Sunday to Fri, Thu, Wed,
                    // and Wed starts the previous view.
                    return direction > 0 ? GetDates(date, numberOfVisibleDays + 1, 1, skippedDays).Last() : GetDates(date.AddDays(-1), numberOfVisibleDays, -1, skippedDays).Last();
            }
        }

        /// <summary>
        /// Gets a number of dates, stepping by days from a date and leaving out the skipped week days.
        /// </summary>
        /// <param name="date">The date to start with.</param>
        /// <param name="count">The number of dates wanted.</param>
        /// <param name="step">1 to step forward, -1 to step backward.</param>
        /// <param name="skippedDays">The week days left out.</param>
        /// <returns>The dates, fewer only when every week day is skipped.</returns>
        private static List<DateTime> GetDates(DateTime date, int count, int step, SchedulerWeekDays skippedDays)
        {
            var dates = new List<DateTime>(count);
            // The bound of count * 7 days ends the loop even when every week day is skipped. With
            // count 3 and weekends skipped, at most 21 days are scanned. A count of 0 gives an
            // empty list.
            for (var day = 0; dates.Count < count && day < count * 7; day++)
            {
                // A step of -1 walks backward, so the list is then in descending order.
                var current = date.AddDays(day * step);
                if (!IsSkipped(current, skippedDays))
                {
                    dates.Add(current);
                }
            }

            return dates;
        }

        /// <summary>
        /// Gets the start date of the week holding the date.
        /// </summary>
        private static DateTime GetWeekStart(DateTime date, DayOfWeek firstDayOfWeek)
        {
            // Adding 7 keeps the value non-negative before the remainder. For a Sunday (0) with a
            // Monday start (1): (0 - 1 + 7) % 7 = 6, so the date moves back 6 days to Monday.
            return date.AddDays(-(((int)date.DayOfWeek - (int)firstDayOfWeek + 7) % 7));
        }

        /// <summary>
        /// Gets the number of weeks a month view shows.
        /// </summary>
        private static int GetNumberOfWeeks(int numberOfVisibleWeeks)
        {
            // 0, negative values and values of 6 or more all give six weeks.
            return numberOfVisibleWeeks > 0 && numberOfVisibleWeeks < 6 ? numberOfVisibleWeeks : 6;
        }

        /// <summary>
        /// Checks whether the view leaves out the non-working days.
        /// </summary>
        private static bool IsWorkWeekView(SchedulerView view)
        {
            return view == SchedulerView.WorkWeek || view == SchedulerView.TimelineWorkWeek;
        }

        /// <summary>
        /// Checks whether the week day of the date is one of the skipped days.
        /// </summary>
        private static bool IsSkipped(DateTime date, SchedulerWeekDays skippedDays)
        {
            // The flag of each week day must equal 1 << its DayOfWeek value, from Sunday 1 to
            // Saturday 64.
            return skippedDays.HasFlag((SchedulerWeekDays)(1 << (int)date.DayOfWeek));
        }

        #endregion
    }
}
