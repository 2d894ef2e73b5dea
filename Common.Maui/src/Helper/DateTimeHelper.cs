/*
 * Provides calendar arithmetic: the start of the current week, ISO-style week boundaries for a
 * year and week number, month lengths, month names and month differences. The current week start
 * and month names use the de-CH culture, while the week-number calculation reads the current
 * culture's calendar. Returned dates carry no time of day.
 */
using System.Globalization;

namespace Common.Maui.Helper;

public static class DateTimeHelper
{
    
    public static DateTime GetFirstDayOfTodayWeek()
    {
        var firstDayOfWeekImCH = new CultureInfo("de-CH").DateTimeFormat.FirstDayOfWeek;
        var todaysDayOfWeek = DateTime.Now.DayOfWeek;

        // DayOfWeek numbers Sunday as 0, so with a Monday week start the general formula would
        // give 0 - 1 = -1 and move forward to the next Monday; Sunday steps back six days instead.
        if (todaysDayOfWeek == DayOfWeek.Sunday)
        {
            return DateTime.Now.AddDays(-6).Date;
        }
        
        // Steps back by the distance from the week start, e.g. Wednesday (3) minus Monday (1) goes
        // back 2 days.
        return DateTime.Now.AddDays(-(todaysDayOfWeek-firstDayOfWeekImCH)).Date;
    }

    public static DateTime GetFirstDayOfWeekNr(int year, int weekOfYear)
    {
        var jan1 = new DateTime(year, 1, 1);
        // Finds the Thursday of the week containing 1 January; the offset can be negative, so a
        // Friday 1 January leads to Thursday 31 December of the previous year.
        var daysOffset = DayOfWeek.Thursday - jan1.DayOfWeek;
        var firstThursday = jan1.AddDays(daysOffset);
        var cal = CultureInfo.CurrentCulture.Calendar;
        var firstWeek = cal.GetWeekOfYear(firstThursday, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

        var weekNum = weekOfYear;
        // If that Thursday is in week 1, week n starts n - 1 weeks later; otherwise it belongs to
        // the previous year and n weeks are added. E.g. 1 January on a Wednesday: Thursday 2
        // January is week 1, so week 1 gives 2 January minus 3 days, Monday 30 December.
        if (firstWeek == 1)
        {
            weekNum -= 1;
        }

        var result = firstThursday.AddDays(weekNum * 7);
        // Three days before a Thursday is the Monday of that week.
        return result.AddDays(-3);
    }
    
    public static DateTime GetLastDayOfWeekNr(int year, int weekOfYear)
    {
        // Monday plus six days gives the closing Sunday.
        return GetFirstDayOfWeekNr(year, weekOfYear).AddDays(6);
    }
    
    public static int GetDayCountOfMonth(int year, int month)
    {
        switch (month)
        {
            case 1:
            case 3:
            case 5:
            case 7:
            case 8:
            case 10:
            case 12:
                return 31;
            case 4:
            case 6:
            case 9:
            case 11:
                return 30;
            case 2:
                if (DateTime.IsLeapYear(year))
                {
                    return 29;
                }

                return 28;
            // A month outside 1 to 12 takes February's length, so 13 returns 28 or 29 depending on
            // the year.
            default:
                if (DateTime.IsLeapYear(year))
                {
                    return 29;
                }

                return 28;
        }
    }
    
    public static bool IsDateToday(DateTime date)
    {
        try
        {
            // DateTime.Equals compares ticks only, so the value's Kind is ignored and a UTC time
            // is compared against local today without conversion.
            return date.Date.Equals(DateTime.Today);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            return false;
        }
    }

    public static string GetMonthName(int nr)
    {
        var dtfi = new CultureInfo("de-CH").DateTimeFormat;
        // Expects 1 to 13; out-of-range values throw from GetMonthName and are not caught here.
        return dtfi.GetMonthName(nr);
    }
    
    public static int GetMonthCountBetween(DateTime dateFrom, DateTime dateTo)
    {
        // Counts month boundaries and ignores days: 31 January to 1 February gives 1, December
        // 2022 to March 2023 gives 12 + 3 - 12 = 3, and an earlier dateTo gives a negative count.
        return (dateTo.Year - dateFrom.Year) * 12 + dateTo.Month - dateFrom.Month;
    }
}
