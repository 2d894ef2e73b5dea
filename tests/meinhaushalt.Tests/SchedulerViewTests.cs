/*
 * Lays schedulers out at fixed sizes and reads geometry from their internal view types:
 * appointment rectangles and column positions in day and week views, the current time line,
 * timeline resource rows, month cells, agenda items, and header title, buttons and arrows. Lay
 * runs Measure then Arrange and flattens the logical tree, so each test filters it by type. Any
 * change to a property that affects layout is followed by a fresh Lay before geometry is read.
 */
using System.Collections.ObjectModel;
using Syncfusion.Maui.Scheduler;

namespace meinhaushalt.Tests;

/// <summary> The scheduler's views laid out headless at a size: day/week, timeline, month, agenda and the header. </summary>
public class SchedulerViewTests
{
    private static readonly DateTime Monday = new(2026, 1, 5);

    /// <summary>
    /// Builds a scheduler over the fixed Monday with no layout yet.
    /// </summary>
    private static SfScheduler Scheduler(SchedulerView view, params SchedulerAppointment[] appointments) =>
        new() { FirstDayOfWeek = DayOfWeek.Monday, DisplayDate = Monday, View = view, AppointmentsSource = new ObservableCollection<SchedulerAppointment>(appointments) };

    /// <summary>
    /// Day is an offset from Monday and the times are fractional hours, so 9.5 means 9:30.
    /// </summary>
    private static SchedulerAppointment App(string subject, int day, double from, double to) =>
        new() { Subject = subject, StartTime = Monday.AddDays(day).AddHours(from), EndTime = Monday.AddDays(day).AddHours(to) };

    /// <summary>
    /// Measures and arranges at 750x900 unless given a size, then returns the whole content tree in
    /// pre-order.
    /// </summary>
    private static List<Element> Lay(SfScheduler scheduler, double width = 750, double height = 900)
    {
        scheduler.Measure(width, height);
        scheduler.Arrange(new Rect(0, 0, width, height));
        return Tree((Element)((IContentView)scheduler).Content!).ToList();
    }

    /// <summary>
    /// Pre-order walk over LogicalChildren.
    /// </summary>
    private static IEnumerable<Element> Tree(Element element) => new[] { element }.Concat(element.LogicalChildren.SelectMany(Tree));

    /// <summary>
    /// Gives each appointment its column within its overlap group, as Position/MaxPosition, sorted
    /// by subject.
    /// </summary>
    private static string Columns(SfScheduler scheduler) => string.Join(", ", Lay(scheduler).OfType<DayAppointmentsView>().Single().AppointmentViewInfos
        .OrderBy(i => i.Appointment.Subject).Select(i => $"{i.Appointment.Subject} {i.Position}/{i.MaxPosition}"));

    // the header's title: its label that is not an arrow's or a view button's
    private static string Header(List<Element> views) =>
        Tree(views.OfType<HeaderLayout>().Single()).OfType<Label>().FirstOrDefault(l => !Under<SchedulerHeaderArrow>(l) && !Under<HeaderAllowedViews>(l))?.Text ?? string.Empty;

    /// <summary>
    /// True if any ancestor, not the element itself, is a T.
    /// </summary>
    private static bool Under<T>(Element element) => element.Parent != null && (element.Parent is T || Under<T>(element.Parent));

    [Fact]
    public void Week_view_places_appointments_by_time_and_day_and_all_day_ones_in_rows_above()
    {
        var scheduler = Scheduler(SchedulerView.Week, App("A", 1, 9, 10), new SchedulerAppointment { Subject = "Trip", StartTime = Monday.AddDays(2), EndTime = Monday.AddDays(4), IsAllDay = true },
            new SchedulerAppointment { Subject = "Fair", StartTime = Monday.AddDays(3), EndTime = Monday.AddDays(3), IsAllDay = true });
        var views = Lay(scheduler);

        // 750 wide: 50 ruler + 7 columns of 100; 50 per hour (TimeIntervalHeight); the cell keeps 1 free at its end
        Assert.Equal(new Rect(100, 450, 98, 49), views.OfType<DayAppointmentsView>().Single().AppointmentViewInfos.Single().AppointmentViewRect);
        // Saturday 22:00 to Sunday 02:00 is split per day: Saturday at y 1100 with 2 * 50 - 1 =
        // 99, and Sunday at y 0 with 99.
        scheduler.AppointmentsSource = new ObservableCollection<SchedulerAppointment>(((IEnumerable<SchedulerAppointment>)scheduler.AppointmentsSource!).Append(App("Night", 5, 22, 26)));
        Assert.Equal("A (100,450), Night (500,1100 99), Night (600,0 99)", string.Join(", ", Lay(scheduler).OfType<DayAppointmentsView>().Single().AppointmentViewInfos
            .Select(i => i.Appointment.Subject + $" ({i.AppointmentViewRect.X},{i.AppointmentViewRect.Y}" + (i.Appointment.Subject == "A" ? ")" : $" {Math.Round(i.AppointmentViewRect.Height, 1)})"))));
        var allDay = views.OfType<AllDayAppointmentsView>().Single().AppointmentViewInfos;
        // Trip covers days 2 to 4 (three columns, 299 wide) in row 0; Fair overlaps it on day 3
        // and so takes row 1 at y 25. Rows are 25 high with 24 drawn.
        Assert.Equal("Trip 2..4 row 0 (250,0 299x24), Fair 3..3 row 1 (350,25 99x24)", string.Join(", ", allDay.Select(i => $"{i.Appointment.Subject} {i.StartIndex}..{i.EndIndex} row {i.Position} ({i.AppointmentViewRect.X},{i.AppointmentViewRect.Y} {i.AppointmentViewRect.Width}x{i.AppointmentViewRect.Height})")));

        scheduler.DaysView.StartHour = 8;
        scheduler.DaysView.TimeInterval = TimeSpan.FromMinutes(30);
        // Slots stay 50 high, but now last 30 minutes, so an hour is 100: 9:00 from an 8:00 start
        // lies at y 100, and the height is 99.
        Assert.Equal(new Rect(100, 100, 98, 99), Lay(scheduler).OfType<DayAppointmentsView>().Single().AppointmentViewInfos.First().AppointmentViewRect);
    }

    [Fact]
    public void Current_time_line_lies_at_the_time_of_day_in_todays_column()
    {
        var scheduler = new SfScheduler { View = SchedulerView.Day, DisplayDate = DateTime.Today };
        var now = DateTime.Now;
        // At width 450 the day view has a 50-wide ruler and one 400-wide column.
        var line = Lay(scheduler, 450).OfType<CurrentTimeIndicatorView>().Single().LineRect;
        Assert.Equal(50, line.X);
        Assert.Equal(400, line.Width);
        // The line lies at hours * 50; the range allows for time passing between reading the clock
        // and laying out.
        Assert.InRange(line.Y, (now.TimeOfDay.TotalHours * 50) - 1, (now.TimeOfDay.TotalHours * 50) + 2);
    }

    [Fact]
    public void Overlapping_appointments_share_the_width_in_columns_touching_ones_do_not()
    {
        // A, B and C all overlap between 10:00 and 10:30, giving three columns. D only touches C
        // at 12:00 and forms its own group.
        Assert.Equal("A 0/3, B 1/3, C 2/3, D 0/1", Columns(Scheduler(SchedulerView.Day, App("A", 0, 9, 11), App("B", 0, 9.5, 10.5), App("C", 0, 10, 12), App("D", 0, 12, 13))));
        Assert.Equal("A 0/1, B 0/1", Columns(Scheduler(SchedulerView.Day, App("A", 0, 9, 10), App("B", 0, 10, 11))));
    }

    [Fact]
    public void Appointment_shorter_than_the_minimum_duration_is_laid_out_as_long_as_it()
    {
        // Short lasts 6 minutes and ends before Next starts at 9:15, so by default they do not
        // overlap.
        var scheduler = Scheduler(SchedulerView.Day, App("Short", 0, 9, 9.1), App("Next", 0, 9.25, 10));
        Assert.Equal("Next 0/1, Short 0/1", Columns(scheduler));
        // Laid out as 9:00 to 9:30, Short now overlaps Next, and the two share two columns.
        scheduler.DaysView.MinimumAppointmentDuration = TimeSpan.FromMinutes(30);
        Assert.Equal("Next 1/2, Short 0/2", Columns(scheduler));
        var rect = Lay(scheduler).OfType<DayAppointmentsView>().Single().AppointmentViewInfos.Single(i => i.Appointment.Subject == "Short").AppointmentViewRect;
        // 30 minutes at 50 per hour is 25, minus 1 gives 24.
        Assert.Equal(24, rect.Height);
    }

    [Fact]
    public void Timeline_week_lays_days_side_by_side_with_a_row_per_resource()
    {
        var review = App("Review", 2, 14, 16);
        review.ResourceIds = new ObservableCollection<object> { "ben" };
        var scheduler = Scheduler(SchedulerView.TimelineWeek, review);
        scheduler.ResourceView.Resources = new ObservableCollection<SchedulerResource> { new() { Id = "anna", Name = "Anna" }, new() { Id = "ben", Name = "Ben" } };
        var timeline = Lay(scheduler, 800, 500).OfType<TimelineViewLayout>().Single();

        // 50 per hour slot, 1200 per day; below the header (50), the view header (50), then two rows of 200
        Assert.Equal(new[] { "Anna 50", "Ben 250" }, timeline.ResourceRows.Select(r => $"{r.Resource!.Name} {r.Bounds.Y}"));
        // Wednesday is day 2, so 2400, plus 14 hours * 50 = 700, gives x 3100. Two hours are 100
        // wide, minus 1; the review sits in the second row at y 250, 200 high minus 1.
        Assert.Equal(new Rect(2400 + 700, 250, 99, 199), timeline.AppointmentViewInfos.Single().AppointmentViewRect);
    }

    [Fact]
    public void Month_view_shows_six_weeks_with_leading_and_trailing_days_and_appointments_per_display_mode()
    {
        var scheduler = Scheduler(SchedulerView.Month, App("A", 0, 9, 10), App("B", 0, 11, 12), App("C", 0, 13, 14), App("D", 0, 15, 16), App("E", 0, 17, 18), App("Old", -5, 9, 10));
        var month = Lay(scheduler, 700, 675).OfType<MonthViewLayout>().Single();
        Assert.Equal(42, month.Cells.Count);
        // The first cell is the Monday before the month starts, with three leading days;
        // subtracting those from all leading and trailing cells leaves the trailing count, 8.
        Assert.Equal((new DateTime(2025, 12, 29), 3, 8), (month.Cells[0].Date, month.Cells.TakeWhile(c => c.IsLeadingOrTrailing).Count(), month.Cells.Count(c => c.IsLeadingOrTrailing) - 3));
        var cell = month.Cells.Single(c => c.Date == Monday);
        Assert.Equal(new Rect(0, 125, 100, 100), cell.Bounds);
        // All five Monday appointments are counted, partly shown and partly as more.
        Assert.Equal(5, cell.AppointmentCount + cell.MoreAppointmentCount);
        Assert.True(cell.MoreAppointmentCount > 0);

        scheduler.MonthView.AppointmentDisplayMode = SchedulerMonthAppointmentDisplayMode.Indicator;
        scheduler.MonthView.AppointmentIndicatorCount = 3;
        scheduler.MonthView.ShowLeadingAndTrailingDates = false;
        month = Lay(scheduler, 700, 675).OfType<MonthViewLayout>().Single();
        // Indicator mode caps the shown count at 3; the leading date five days before shows
        // nothing once leading and trailing dates are hidden.
        Assert.Equal((3, 0), (month.Cells.Single(c => c.Date == Monday).AppointmentCount, month.Cells.Single(c => c.Date == Monday.AddDays(-5)).AppointmentCount));
        Assert.Empty(month.AppointmentViewInfos);
        Assert.False(month.Cells[0].IsShown);
    }

    [Fact]
    public void Agenda_lists_month_week_and_day_headers_with_the_appointments_of_each_day()
    {
        var scheduler = Scheduler(SchedulerView.Agenda, App("Late", 0, 15, 16), App("Early", 0, 9, 10), App("Next", 8, 9, 10));
        var items = Lay(scheduler).OfType<AgendaScrollView>().Single().Items;
        // Headers come for the month and each week, clipped to the month, but day headers only for
        // days with appointments; within a day the appointments are ordered by start, so Early
        // comes before Late.
        Assert.Equal(new[] { "Month January 2026", "Week Jan 01 - Jan 04", "Week Jan 05 - Jan 11", "Day Mon 5", "Appointment Early 09:00 AM - 10:00 AM", "Appointment Late 03:00 PM - 04:00 PM",
            "Week Jan 12 - Jan 18", "Day Tue 13", "Appointment Next 09:00 AM - 10:00 AM", "Week Jan 19 - Jan 25", "Week Jan 26 - Jan 31" }, items.Select(i => $"{i.Kind} {i.Text}"));
        Assert.Equal(150 + 30 + 30 + 50, items.Single(i => i.Text.StartsWith("Late")).Bounds.Y);
    }

    [Fact]
    public void Header_shows_the_title_of_each_view_its_format_the_week_number_and_arrows_within_the_limits()
    {
        var scheduler = Scheduler(SchedulerView.Day);
        scheduler.ShowWeekNumber = true;
        var views = Lay(scheduler);
        // The day view's title is month and year, and the week number appears in an SfIconView.
        Assert.Equal(("January 2026", "Week 2"), (Header(views), views.OfType<Syncfusion.Maui.Core.SfIconView>().Single().Text));
        scheduler.WeekNumberStyle.Background = new SolidColorBrush(Colors.Red);
        // A style change reaches the already built Border without a new layout.
        Assert.Equal(Colors.Red, ((SolidColorBrush)views.OfType<Border>().Single().Background!).Color);

        scheduler.View = SchedulerView.TimelineWeek;
        views = Lay(scheduler);
        Assert.Equal("5 - 11 Jan 2026", Header(views));
        Assert.Contains(views.OfType<Label>(), l => l.Text == "Today");
        scheduler.ShowTodayButton = false;
        views = Lay(scheduler);
        Assert.Equal("5 Jan - 11 Jan 2026", Header(views)); // the short form only beside week number, arrows and today button
        Assert.DoesNotContain(views.OfType<Label>(), l => l.Text == "Today");
        scheduler.HeaderView.TextFormat = "dd.MM";
        // TextFormat applies to both ends of the range.
        Assert.Equal("05.01 - 11.01", Header(Lay(scheduler)));

        scheduler.MinimumDateTime = Monday;
        scheduler.MaximumDateTime = Monday.AddDays(20);
        scheduler.View = SchedulerView.Week;
        views = Lay(scheduler);
        // The week title shows only one date in this format.
        Assert.Equal("05.01", Header(views));
        // At the minimum date the back arrow is off, while forward is still on.
        Assert.Equal((false, true), Arrows(views));
        scheduler.Forward();
        scheduler.Forward();
        // Two Forwards reach the week holding the maximum, so forward turns off.
        Assert.Equal((true, false), Arrows(Lay(scheduler)));
    }

    [Fact]
    public void Switching_the_view_and_the_allowed_views_changes_the_layout_and_the_header_buttons()
    {
        var scheduler = Scheduler(SchedulerView.Week, App("A", 0, 9, 10));
        scheduler.AllowedViews = SchedulerViews.Day | SchedulerViews.Month;
        var views = Lay(scheduler);
        // Only the allowed views get buttons, next to Today, even though the current view is Week
        // and is not in the list.
        Assert.Equal(new[] { "Today", "Day", "Month" }, views.OfType<Label>().Select(l => l.Text).Where(t => t is "Today" or "Day" or "Week" or "Month"));
        scheduler.View = SchedulerView.Month;
        views = Lay(scheduler);
        Assert.Single(views.OfType<MonthViewLayout>());
        Assert.Empty(views.OfType<DayViewLayout>());
        scheduler.DisplayDate = Monday.AddMonths(1);
        // Changing DisplayDate alone updates the month view's title.
        Assert.Equal("February 2026", Header(Lay(scheduler)));
    }

    private static (bool Back, bool Forward) Arrows(List<Element> views)
    {
        // The first child is the back arrow and the second the forward arrow.
        var arrows = views.OfType<SchedulerHeaderArrow>().Single().Children.OfType<View>().ToList();
        return (arrows[0].IsEnabled, arrows[1].IsEnabled);
    }
}
