using System.Globalization;
using Ical.Net;
using Ical.Net.CalendarComponents;
using Ical.Net.DataTypes;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Expands the recurrence rule (RFC 5545 RRULE) of an appointment into its occurrence start times.
    /// The expansion itself is done by Ical.Net; the times are read and returned as wall-clock times of the
    /// appointment (the time zone conversion is done by the callers before and after).
    /// </summary>
    internal static class RecurrenceHelperEngine
    {
        #region Internal methods

        /// <summary>
        /// Gets the last moment covered by the UNTIL value of a recurrence rule.
        /// </summary>
        /// <param name="until">The UNTIL value: yyyyMMdd, or yyyyMMddTHHmmss with an optional trailing Z.</param>
        /// <returns>The end of that day for a date (UNTIL is inclusive), the given time for a date-time, or null when the value is not understood.</returns>
        /// <remarks>A trailing Z is accepted without shifting the time: the engine is given no time zone, so UNTIL is read in the same clock as the appointment.</remarks>
        internal static DateTime? GetUntilDate(string until)
        {
            // A trailing Z is dropped, so a UTC UNTIL is read in the appointment's clock.
            var value = until.Trim().TrimEnd('Z', 'z');
            if (DateTime.TryParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                // A date-only UNTIL covers its whole day: date D becomes D at 23:59:59.
                return date.AddDays(1).AddSeconds(-1);
            }

            if (DateTime.TryParseExact(value, "yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateTime))
            {
                return dateTime;
            }

            return null;
        }

        /// <summary>
        /// Gets the start times of all occurrences of the recurring appointment, exception dates included.
        /// </summary>
        /// <param name="appointment">The recurring appointment.</param>
        /// <param name="firstDayOfWeek">The week start used when the rule names no WKST.</param>
        /// <returns>The occurrence start times in order, evaluated lazily (a rule without COUNT or UNTIL never ends).</returns>
        internal static IEnumerable<DateTime> GetRecurrenceDateTimeOccurrences(SchedulerAppointment appointment, DayOfWeek firstDayOfWeek)
        {
            return GetOccurrences(appointment.RecurrenceRule, appointment.ActualStartTime, firstDayOfWeek, null);
        }

        /// <summary>
        /// Gets the occurrence start times of a recurrence rule, lazily and in order.
        /// </summary>
        /// <param name="rrule">The recurrence rule, e.g. FREQ=WEEKLY;INTERVAL=2;BYDAY=MO,FR;COUNT=10.</param>
        /// <param name="start">The start of the first occurrence.</param>
        /// <param name="firstDayOfWeek">The week start used when the rule names no WKST.</param>
        /// <param name="from">The earliest start time wanted, or null for the whole series. COUNT is still counted from <paramref name="start"/>.</param>
        /// <returns>The occurrence start times, with the kind and the sub-second part of <paramref name="start"/>.</returns>
        internal static IEnumerable<DateTime> GetOccurrences(string rrule, DateTime start, DayOfWeek firstDayOfWeek, DateTime? from)
        {
            var pattern = new RecurrencePattern(rrule);
            // A WKST in the rule takes precedence over the scheduler's first day of the week. The
            // check is case-sensitive.
            if (!rrule.Contains("WKST"))
            {
                pattern.FirstDayOfWeek = firstDayOfWeek;
            }

            var untilValue = GetRuleValue(rrule, "UNTIL");
            // An UNTIL this cannot parse leaves the pattern's Until as the RecurrencePattern parse
            // of the rule set it.
            var until = untilValue == null ? null : GetUntilDate(untilValue);
            if (until.HasValue)
            {
                pattern.Until = new CalDateTime(until.Value);
            }

            // Without COUNT, a daily or weekly series may start from its last period before the wanted time: the same
            // occurrences follow, without walking all the years before.
            if (from > start && !rrule.Contains("COUNT") && (pattern.Frequency == FrequencyType.Daily || pattern.Frequency == FrequencyType.Weekly))
            {
                // Moving start by whole periods keeps occurrences on the same grid. For a weekly
                // rule with INTERVAL=2 and from 100 days after start, 100 / 14 = 7, so start moves
                // 98 days. COUNT is excluded because the count would restart from the moved start.
                var periodDays = (pattern.Frequency == FrequencyType.Weekly ? 7 : 1) * Math.Max(1, pattern.Interval);
                start = start.AddDays((from.Value - start).Days / periodDays * periodDays);
            }

            // The sub-second part is stripped before Ical.Net and added back to each occurrence. A
            // start at .500 seconds gives occurrences at .500 seconds.
            var subSecond = start.Ticks % TimeSpan.TicksPerSecond;
            var calendarEvent = new CalendarEvent { DtStart = new CalDateTime(Floating(start.AddTicks(-subSecond))) };
            calendarEvent.RecurrenceRules.Add(pattern);
            var occurrences = from.HasValue ? calendarEvent.GetOccurrences(new CalDateTime(Floating(from.Value))) : calendarEvent.GetOccurrences();
            foreach (var occurrence in occurrences)
            {
                // Each occurrence gets the kind of start back, since Ical.Net is given floating
                // times.
                yield return DateTime.SpecifyKind(occurrence.Period.StartTime.Value.AddTicks(subSecond), start.Kind);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets the value of a part (NAME=value) of a recurrence rule.
        /// </summary>
        /// <param name="rrule">The recurrence rule.</param>
        /// <param name="name">The part name.</param>
        /// <returns>The value, or null when the rule has no such part.</returns>
        private static string? GetRuleValue(string rrule, string name)
        {
            // Parts match case-insensitively, and the first match wins.
            var part = rrule.Split(';').FirstOrDefault(p => p.Trim().StartsWith(name + "=", StringComparison.OrdinalIgnoreCase));
            return part?.Substring(part.IndexOf('=') + 1);
        }

        /// <summary>
        /// Gets the same wall-clock time without a kind, which Ical.Net reads as a floating time.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>The floating date time.</returns>
        private static DateTime Floating(DateTime dateTime)
        {
            return DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified);
        }

        #endregion
    }
}
