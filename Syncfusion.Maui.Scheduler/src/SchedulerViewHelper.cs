using System.Globalization;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The view rules of the scheduler: kinds of views, time slots and their sizes, navigation limits, week
/// numbers, cultures of the calendar types, paddings and font sizes, colours and templates.
/// </summary>
internal static class SchedulerViewHelper
{
    /// <summary>
    /// Checks whether the view is a timeline view.
    /// </summary>
    internal static bool IsTimelineView(SchedulerView view)
    {
        // TimelineMonth counts as a timeline view as well.
        return view == SchedulerView.TimelineDay || view == SchedulerView.TimelineWeek || view == SchedulerView.TimelineWorkWeek || view == SchedulerView.TimelineMonth;
    }

    /// <summary>
    /// Checks whether the view shows vertical time slots (day, week, work week).
    /// </summary>
    internal static bool IsVerticalTimeSlotView(SchedulerView view)
    {
        return view == SchedulerView.Day || view == SchedulerView.Week || view == SchedulerView.WorkWeek;
    }

    /// <summary>
    /// Checks whether the view shows a single day (the day view, or a days view of one visible day).
    /// </summary>
    internal static bool IsSingleNumberOfDay(SchedulerView view, int numberOfVisibleDays)
    {
        // The day view counts as single for 1 or fewer visible days, including the -1 default.
        // Week and work week count only at exactly 1, so a week view at -1 is not single.
        return (view == SchedulerView.Day && numberOfVisibleDays <= 1) || (IsVerticalTimeSlotView(view) && numberOfVisibleDays == 1);
    }

    /// <summary>
    /// Checks whether the calendar type is the Gregorian calendar.
    /// </summary>
    internal static bool IsDefaultCalendar(CalendarType calendarType)
    {
        return calendarType == CalendarType.Gregorian;
    }

    /// <summary>
    /// Checks whether the date lies between the start and end.
    /// </summary>
    internal static bool IsDateWithinVisibleDates(DateTime date, DateTime startDate, DateTime endDate)
    {
        // Both ends are included and times are compared too: 5 March 10:00 is outside a range
        // ending 5 March 00:00.
        return date >= startDate && date <= endDate;
    }

    /// <summary>
    /// Gets the length of one time slot in minutes.
    /// </summary>
    internal static double GetTimeInterval(SchedulerTimeSlotView timeSlotView)
    {
        // A zero or negative interval falls back to 60 minutes.
        return timeSlotView.TimeInterval.TotalMinutes > 0 ? timeSlotView.TimeInterval.TotalMinutes : 60;
    }

    /// <summary>
    /// Gets the size of one time slot: the set size, or (-1) the view size shared by the slots.
    /// </summary>
    internal static float GetTimeIntervalSize(double timeIntervalSize, SchedulerView view, double viewSize, int timeSlotCount)
    {
        // Only exactly -1 means "fit into the view"; any other value, even 0, is returned as set.
        if (timeIntervalSize != -1)
        {
            return (float)timeIntervalSize;
        }

        // 1200 over 24 slots gives 50. With no slots or no view size, the fixed 50 avoids dividing
        // by zero.
        return timeSlotCount > 0 && viewSize > 0 ? (float)(viewSize / timeSlotCount) : 50;
    }

    /// <summary>
    /// Gets the number of time slots a day shows between the start and end hour.
    /// </summary>
    internal static int GetHorizontalLinesCount(SchedulerTimeSlotView timeSlotView, SchedulerView view)
    {
        // Hours are clamped to 0–24 and a partial last slot rounds up. 8 to 17.5 with 60 minutes
        // gives 9.5, so 10 slots. 8 to 17.5 with 30 minutes gives 19 slots.
        var minutes = (Math.Min(timeSlotView.EndHour, 24) - Math.Max(timeSlotView.StartHour, 0)) * 60;
        return minutes <= 0 ? 0 : (int)Math.Ceiling(minutes / GetTimeInterval(timeSlotView));
    }

    /// <summary>
    /// Gets the number of weeks the month view shows (six unless 1 to 5 are set).
    /// </summary>
    internal static int GetNumberOfVisibleWeeks(SchedulerMonthView monthView)
    {
        // 0, negative values and anything from 6 upward all give 6.
        return monthView.NumberOfVisibleWeeks > 0 && monthView.NumberOfVisibleWeeks < 6 ? monthView.NumberOfVisibleWeeks : 6;
    }

    /// <summary>
    /// Gets the height of a view's view header (dates and days above the cells): the set height, or (-1) the view's default.
    /// </summary>
    internal static double GetViewHeaderHeight(double height, SchedulerView view)
    {
        if (height != -1)
        {
            return height;
        }

        return view == SchedulerView.Month ? 25 : 50;
    }

    /// <summary>
    /// Gets the single views the allowed views hold.
    /// </summary>
    internal static List<SchedulerViews> GetAllowedViewCollection(SchedulerViews allowedViews)
    {
        // Default is left out; the list holds only the single views set in the flags.
        return Enum.GetValues<SchedulerViews>().Where(view => view != SchedulerViews.Default && allowedViews.HasFlag(view)).ToList();
    }

    /// <summary>
    /// Checks whether the view can move forward: its last date is before the maximum date.
    /// </summary>
    internal static bool IsValidNextDatesNavigation(List<DateTime> visibleDates, SchedulerView view, int numberOfVisibleWeeks, DateTime maximumDate)
    {
        // For a six-week month view, only the dates from GetCurrentMonthDates are compared, not
        // the whole grid. Dates compare by day only. An empty list never allows navigation.
        var dates = view == SchedulerView.Month && numberOfVisibleWeeks == 6 ? SchedulerDateTimeHelper.GetCurrentMonthDates(visibleDates) : visibleDates;
        return dates.Count > 0 && dates[dates.Count - 1].Date < maximumDate.Date;
    }

    /// <summary>
    /// Checks whether the view can move backward: its first date is after the minimum date.
    /// </summary>
    internal static bool IsValidPreviousDatesNavigation(List<DateTime> visibleDates, SchedulerView view, int numberOfVisibleWeeks, DateTime minimumDate)
    {
        // Same rule as forward navigation, checked against the first date instead of the last.
        var dates = view == SchedulerView.Month && numberOfVisibleWeeks == 6 ? SchedulerDateTimeHelper.GetCurrentMonthDates(visibleDates) : visibleDates;
        return dates.Count > 0 && dates[0].Date > minimumDate.Date;
    }

    /// <summary>
    /// Gets the culture to show dates in: the current UI culture with the calendar of the calendar type.
    /// </summary>
    internal static CultureInfo GetCurrentUICultureInfo(CalendarType calendarType)
    {
        // A clone is needed because CurrentUICulture is read-only, and setting its calendar would
        // throw.
        var culture = (CultureInfo)CultureInfo.CurrentUICulture.Clone();
        System.Globalization.Calendar calendar = calendarType switch
        {
            CalendarType.Hebrew => new HebrewCalendar(),
            CalendarType.Hijri => new HijriCalendar(),
            CalendarType.Korean => new KoreanCalendar(),
            CalendarType.Persian => new PersianCalendar(),
            CalendarType.Taiwan => new TaiwanCalendar(),
            CalendarType.ThaiBuddhist => new ThaiBuddhistCalendar(),
            CalendarType.Japanese => new JapaneseCalendar(),
            CalendarType.UmAlQura => new UmAlQuraCalendar(),
            _ => new GregorianCalendar(),
        };

        // Setting a calendar the culture does not list throws, so the culture's own calendar is
        // kept instead.
        if (culture.OptionalCalendars.Any(optional => optional.GetType() == calendar.GetType()))
        {
            culture.DateTimeFormat.Calendar = calendar;
        }

        return culture;
    }

    /// <summary>
    /// Gets the week number of the date in the calendar of the calendar type, weeks starting on the first day of week
    /// (the first week of a year holds at least four of its days).
    /// </summary>
    internal static int GetWeekNumber(CalendarType calendarType, DateTime date, DayOfWeek firstDayOfWeek)
    {
        // A week belongs to the year of its fourth day (the year holding four or more of its days).
        var calendar = GetCurrentUICultureInfo(calendarType).DateTimeFormat.Calendar;
        // Steps back to the week's first day. A Thursday (4) with Monday (1) first goes back
        // (7+4-1)%7 = 3 days. The added 7 keeps the value non-negative: a Sunday (0) with Monday
        // first goes back 6.
        var weekStart = date.Date.AddDays(-((7 + (int)date.DayOfWeek - (int)firstDayOfWeek) % 7));
        return calendar.GetWeekOfYear(weekStart.AddDays(3), CalendarWeekRule.FirstFourDayWeek, firstDayOfWeek);
    }

    /// <summary>
    /// Gets the week number text of the header ("Week 12").
    /// </summary>
    internal static string GetHeaderWeekNumberText(IHeader headerInfo)
    {
        if (headerInfo.VisibleDates.Count == 0)
        {
            return string.Empty;
        }

        var weekStartDate = SchedulerDateTimeHelper.GetWeekStartDate(headerInfo.VisibleDates);
        // The number is formatted in the current UI culture.
        return SfSchedulerResources.GetLocalizedString("Week") + " " + GetWeekNumber(headerInfo.CalendarType, weekStartDate, headerInfo.FirstDayOfWeek).ToString(CultureInfo.CurrentUICulture);
    }

    /// <summary>
    /// Trims the week number text to the width: the number alone when the whole text does not fit.
    /// </summary>
    internal static string TrimWeekNumberText(double width, string text, IHeader headerInfo)
    {
        var fontSize = GetWeekNumberFontSize(headerInfo.WeekNumberStyle, headerInfo.View, headerInfo.DaysViewNumberOfVisibleDays);
        // An estimate, not a measurement: each character is taken as 0.6 × font size. "Week 12" at
        // size 12 needs 7 × 12 × 0.6 = 50.4.
        if (text.Length * fontSize * 0.6 <= width)
        {
            return text;
        }

        var index = text.LastIndexOf(' ');
        // Keeps the text after the last space, the number. Text without a space is returned whole
        // even when too wide.
        return index < 0 ? text : text.Substring(index + 1);
    }

    /// <summary>
    /// Gets the background of the week number.
    /// </summary>
    internal static Brush GetWeekNumberBackground(SchedulerView view, SchedulerWeekNumberStyle weekNumberStyle)
    {
        return weekNumberStyle.Background ?? Brush.Transparent;
    }

    /// <summary>
    /// Gets the font size of the week number: the set size, or the default (14 in the header, 12 in the views).
    /// </summary>
    internal static float GetWeekNumberFontSize(SchedulerWeekNumberStyle weekNumberStyle, SchedulerView view, int numberOfVisibleDays)
    {
        // Exactly -1 takes the default; any other value is used as set.
        if (weekNumberStyle.TextStyle.FontSize != -1)
        {
            return (float)weekNumberStyle.TextStyle.FontSize;
        }

        // Single-day and timeline views use 14; all others use 12.
        return IsSingleNumberOfDay(view, numberOfVisibleDays) || IsTimelineView(view) ? 14 : 12;
    }

    /// <summary>
    /// Gets the default font size of the month view's day numbers.
    /// </summary>
    internal static double GetDefaultMonthDayFontSize()
    {
        return 12;
    }

    /// <summary>
    /// Gets the smallest font size the month view uses beside a day number of the size.
    /// </summary>
    internal static double GetMinimumFontSize(double fontSize)
    {
        // Never larger than 10, and smaller when the given size is smaller.
        return Math.Min(fontSize, 10);
    }

    /// <summary>
    /// Gets the padding at the end of a cell, kept free of appointments.
    /// </summary>
    internal static double GetCellPadding(SchedulerView view)
    {
        return view == SchedulerView.Month ? 2 : 1;
    }

    /// <summary>
    /// Gets the padding before the header arrows.
    /// </summary>
    internal static double GetHeaderArrowBeforePadding()
    {
        return 8;
    }

    /// <summary>
    /// Gets the padding between the header text and its drop-down arrow.
    /// </summary>
    internal static double GetHeaderTextAndDropArrowPadding()
    {
        return 30;
    }

    /// <summary>
    /// Gets the colour of a brush (transparent for none or a brush without one colour).
    /// </summary>
    internal static Color BrushToColorConverter(Brush? brush)
    {
        // Gradient and other non-solid brushes give transparent.
        return (brush as SolidColorBrush)?.Color ?? Colors.Transparent;
    }

    /// <summary>
    /// Gets black or white, whichever reads better on the colour.
    /// </summary>
    internal static Color GetContrastColor(Color? color)
    {
        if (color == null)
        {
            return Colors.Black;
        }

        // Colour components are 0–1, weighted by eye sensitivity. Yellow gives 0.886, so black
        // text; pure blue gives 0.114, so white text.
        var luminance = (0.299 * color.Red) + (0.587 * color.Green) + (0.114 * color.Blue);
        return luminance > 0.5 ? Colors.Black : Colors.White;
    }

    /// <summary>
    /// Makes the view of a template with the binding context.
    /// </summary>
    internal static View CreateTemplateView(DataTemplate template, object bindingContext, bool isRTL)
    {
        // The template's root must be a View, or the cast throws InvalidCastException.
        var view = (View)template.CreateContent();
        view.BindingContext = bindingContext;
        // Flow direction is set on every view so templates follow the scheduler's direction.
        view.FlowDirection = isRTL ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        return view;
    }

    /// <summary>
    /// Moves a settings object from the old to the new: the owner (the scheduler or a settings object) becomes the parent of the new one.
    /// </summary>
    internal static void SetParent(Element? oldElement, Element? newElement, Element? parent)
    {
        // Either element may be null. The old one is detached first, so it no longer reports this
        // owner as its parent.
        if (oldElement != null)
        {
            oldElement.Parent = null;
        }

        if (newElement != null)
        {
            newElement.Parent = parent;
        }
    }

    /// <summary>
    /// Asks for a new measure of the view.
    /// </summary>
    internal static void InvalidateMeasure(View view)
    {
        view.InvalidateMeasure();
    }
}
