namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Provides the occurrences of recurring appointments from their recurrence rule (RFC 5545 RRULE).
    /// </summary>
    /// <remarks>
    /// Supported: FREQ=DAILY, WEEKLY, MONTHLY or YEARLY with INTERVAL, COUNT, UNTIL, BYDAY (also with an ordinal such as 2MO or -1FR),
    /// BYMONTHDAY, BYMONTH, BYSETPOS and WKST. A start that does not match the rule is not an occurrence.
    /// </remarks>
    public static class SchedulerRecurrenceManager
    {
        #region Public methods

        /// <summary>
        /// Gets the start times of the occurrences of a recurrence rule that fall within a range of days.
        /// </summary>
        /// <param name="rrule">The recurrence rule, e.g. FREQ=MONTHLY;BYDAY=FR;BYSETPOS=-1;COUNT=12.</param>
        /// <param name="start">The start time of the first occurrence (the appointment's start).</param>
        /// <param name="rangeStart">The first day of the range, or null to start with the series. Only its date counts.</param>
        /// <param name="rangeEnd">The last day of the range, included to its end, or null to end with the series. Only its date counts.</param>
        /// <param name="end">The end time of the first occurrence, or null. With it, an occurrence that starts before the range but still lasts into it is included.</param>
        /// <param name="firstDayOfWeek">The first day of the week, used as WKST when the rule names none.</param>
        /// <returns>The occurrence start times in order, as wall-clock times of <paramref name="start"/>. Exception dates are not removed.</returns>
        /// <exception cref="ArgumentException">The rule is not a valid recurrence rule, or neither the rule nor <paramref name="rangeEnd"/> ends the series.</exception>
        /// <example>
        /// <code>
        /// var dates = SchedulerRecurrenceManager.GetDateTimeOccurrences("FREQ=WEEKLY;BYDAY=MO,WE;COUNT=6", new DateTime(2026, 1, 5, 9, 0, 0), null, null, null, DayOfWeek.Monday);
        /// </code>
        /// </example>
        public static List<DateTime> GetDateTimeOccurrences(string rrule, DateTime start, DateTime? rangeStart, DateTime? rangeEnd, DateTime? end, DayOfWeek firstDayOfWeek)
        {
            // Without COUNT, UNTIL or a range end, the series has no last occurrence and the loop
            // below would not stop. The check only looks for the text COUNT or UNTIL anywhere in
            // the rule.
            if (rangeEnd == null && !rrule.Contains("COUNT") && !rrule.Contains("UNTIL"))
            {
                throw new ArgumentException("A recurrence rule without COUNT or UNTIL needs a range end.", nameof(rangeEnd));
            }

            // A missing end, or one at or before the start, gives zero length; then only
            // occurrences that start within the range are kept.
            var duration = end.HasValue && end.Value > start ? end.Value - start : TimeSpan.Zero;
            var rangeFirst = rangeStart?.Date;
            // One day past the end's date includes the whole last day: a range end of 10 March
            // 14:00 gives 11 March 00:00 as the exclusive limit.
            var rangeLast = rangeEnd?.Date.AddDays(1);
            // The engine starts early by the duration, so an occurrence that began before the
            // range but lasts into it is still produced. With range start 10 March and 3 h
            // duration, it starts at 9 March 21:00. The guard keeps the subtraction above
            // DateTime.MinValue; otherwise no lower limit is passed.
            DateTime? from = rangeFirst.HasValue && rangeFirst.Value - DateTime.MinValue > duration ? rangeFirst.Value - duration : null;
            var occurrences = new List<DateTime>();
            foreach (var occurrence in RecurrenceHelperEngine.GetOccurrences(rrule, start, firstDayOfWeek, from))
            {
                // Occurrences come in order, so the first one past the range ends the loop.
                if (rangeLast.HasValue && occurrence >= rangeLast.Value)
                {
                    break;
                }

                // Keeps an occurrence whose end reaches the range start: 9 March 22:00 plus 3 h
                // ends 10 March 01:00 and is kept.
                if (!rangeFirst.HasValue || occurrence + duration >= rangeFirst.Value)
                {
                    occurrences.Add(occurrence);
                }
            }

            return occurrences;
        }

        #endregion
    }
}
