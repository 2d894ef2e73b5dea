/*
 * Expands recurrence rule strings with SchedulerRecurrenceManager.GetDateTimeOccurrences from a
 * series start, an optional date range, an optional end of the first occurrence and a first day of
 * the week. The tests compare the occurrence days as text. The cases cover two-week intervals that
 * depend on the week start, BYSETPOS, an nth weekday of a month, UNTIL bounds and COUNT cut by a
 * range.
 */
using System.Globalization;
using Syncfusion.Maui.Scheduler;

namespace meinhaushalt.Tests;

/// <summary> The scheduler's recurrence rules (RRULE) expanded into occurrence start times, as the scheduler asks for them. </summary>
public class SchedulerRecurrenceTests
{
    /// <summary>
    /// Parses the date with the invariant culture and adds the hour, 9 by default, so every series
    /// starts at 9:00.
    /// </summary>
    private static DateTime At(string date, int hour = 9) => DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture).AddHours(hour);

    /// <summary>
    /// Keeps only the date part of each occurrence, so times are checked separately.
    /// </summary>
    private static string Days(IEnumerable<DateTime> dates) => string.Join(" ", dates.Select(d => d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)));

    /// <summary>
    /// The second and third rows differ only in the week start. From Sunday, Sunday and Tuesday
    /// share a week; from Monday, that Sunday closes one week and the Tuesday opens the next, so
    /// the pairs shift. In the fourth row the Monday start itself is not an occurrence, because
    /// only Friday matches.
    /// </summary>
    [Theory]
    [InlineData("FREQ=WEEKLY;INTERVAL=2;BYDAY=MO,FR;COUNT=5", "2026-01-05", DayOfWeek.Monday, "2026-01-05 2026-01-09 2026-01-19 2026-01-23 2026-02-02")]
    [InlineData("FREQ=WEEKLY;INTERVAL=2;BYDAY=SU,TU;COUNT=4", "2026-01-04", DayOfWeek.Sunday, "2026-01-04 2026-01-06 2026-01-18 2026-01-20")]
    [InlineData("FREQ=WEEKLY;INTERVAL=2;BYDAY=SU,TU;COUNT=4", "2026-01-04", DayOfWeek.Monday, "2026-01-04 2026-01-13 2026-01-18 2026-01-27")]
    [InlineData("FREQ=WEEKLY;BYDAY=FR;COUNT=2", "2026-01-05", DayOfWeek.Monday, "2026-01-09 2026-01-16")]
    [InlineData("FREQ=MONTHLY;BYDAY=FR;BYSETPOS=-1;COUNT=3", "2026-01-30", DayOfWeek.Monday, "2026-01-30 2026-02-27 2026-03-27")]
    [InlineData("FREQ=YEARLY;BYMONTH=11;BYDAY=4TH;COUNT=3", "2026-11-26", DayOfWeek.Monday, "2026-11-26 2027-11-25 2028-11-23")]
    public void Series_follows_the_rule(string rule, string start, DayOfWeek firstDayOfWeek, string expected)
    {
        // Called with no range and no occurrence end, so only COUNT limits the series.
        var occurrences = SchedulerRecurrenceManager.GetDateTimeOccurrences(rule, At(start), null, null, null, firstDayOfWeek);

        Assert.Equal(expected, Days(occurrences));
        // Every occurrence keeps the series start's 9:00 time of day.
        Assert.All(occurrences, o => Assert.Equal(9, o.Hour));
    }

    /// <summary>
    /// A date-only UNTIL and one at exactly 09:00 both keep the last day; one second before the
    /// 9:00 start drops it.
    /// </summary>
    [Theory]
    [InlineData("FREQ=DAILY;UNTIL=20260107", "2026-01-05 2026-01-06 2026-01-07")]
    [InlineData("FREQ=DAILY;UNTIL=20260107T090000", "2026-01-05 2026-01-06 2026-01-07")]
    [InlineData("FREQ=DAILY;UNTIL=20260107T085959Z", "2026-01-05 2026-01-06")]
    public void Until_is_inclusive(string rule, string expected)
    {
        Assert.Equal(expected, Days(SchedulerRecurrenceManager.GetDateTimeOccurrences(rule, At("2026-01-05"), null, null, null, DayOfWeek.Monday)));
    }

    [Fact]
    public void Count_is_counted_from_the_series_start_when_the_range_cuts_it()
    {
        // COUNT=5 gives five days counted from the series start; the range begins on the fourth of
        // them, so only the fourth and fifth remain.
        var occurrences = SchedulerRecurrenceManager.GetDateTimeOccurrences("FREQ=DAILY;COUNT=5", At("2026-01-05"), At("2026-01-08", 0), At("2026-01-20", 0), null, DayOfWeek.Monday);

        Assert.Equal("2026-01-08 2026-01-09", Days(occurrences));
    }

    /// <summary>
    /// With the overnight series, the Sunday before the range ends at 02:00 inside it, so it is
    /// included. With the Monday series, the Monday at the range end is included even though the
    /// range ends at that day's midnight.
    /// </summary>
    [Theory]
    [InlineData(false, "2026-02-02 2026-02-09 2026-02-16")]
    [InlineData(true, "2026-02-01 2026-02-08 2026-02-15")]
    public void Range_takes_whole_days_and_occurrences_lasting_into_it(bool overnight, string expected)
    {
        // A weekly series without end: on Mondays 09:00-10:00, or on Sundays 22:00 to Monday 02:00.
        var start = overnight ? At("2026-01-04", 22) : At("2026-01-05");
        var end = overnight ? At("2026-01-05", 2) : At("2026-01-05", 10);

        var occurrences = SchedulerRecurrenceManager.GetDateTimeOccurrences("FREQ=WEEKLY", start, At("2026-02-02", 0), At("2026-02-16", 0), end, DayOfWeek.Monday);

        Assert.Equal(expected, Days(occurrences));
    }
}
