// Example of Syncfusion.Maui.Scheduler: a scheduler is given the appointments of a file (subject | start | end |
// RRULE | time zone | resource | reminder minutes) and a view, display date, first day of week and time zone
// from the command line; it prints what the scheduler computed: the visible dates (ViewChanged), the visible
// appointments with their occurrences, the dates after Forward and Backward, and the reminders that are due.
// Example: dotnet run --project examples/Scheduler -- examples/Scheduler/appointments.txt view=Week date=2026-01-05 fdw=Monday timezone=UTC
// With size=WIDTHxHEIGHT it lays the scheduler out at that size (headless: Measure/Arrange, nothing drawn) and
// prints the header (title, week number, arrows), each appointment's rectangle and column, and the month cells;
// format= sets HeaderView.TextFormat, weeknumber=true ShowWeekNumber, and start=/end=/interval= (minutes) the
// DaysView/TimelineView hours and time interval.
using System.Collections.ObjectModel;
using System.Globalization;
using Syncfusion.Maui.Scheduler;

// The first argument without '=' names the appointments file; without one, appointments.txt beside
// the built program is read.
var file = args.FirstOrDefault(a => !a.Contains('=')) ?? Path.Combine(AppContext.BaseDirectory, "appointments.txt");
// Every key=value argument is split at its first '=' only, so values may hold '='; keys are
// lowercased but values keep their case, and a repeated key keeps its last value, e.g.
// "Date=2026-01-01 date=2026-02-02" gives date 2026-02-02.
var options = args.Where(a => a.Contains('=')).Select(a => a.Split('=', 2)).GroupBy(a => a[0].ToLowerInvariant()).ToDictionary(g => g.Key, g => g.Last()[1]);
string Option(string name, string fallback) => options.TryGetValue(name, out var value) ? value : fallback;

var scheduler = new SfScheduler();
Interaction.Attach(scheduler);
// For views of up to seven days each visible date is printed; longer ranges are shortened by
// Dates.
scheduler.ViewChanged += (_, e) => Console.WriteLine($"ViewChanged: {e.OldView} -> {e.NewView}, visible {Dates(e.NewVisibleDates)}");
scheduler.ReminderAlertOpening += (_, e) =>
{
    foreach (var reminder in e.Reminders!)
    {
        Console.WriteLine($"Reminder due: {reminder.Appointment.Subject} at {reminder.Appointment.ActualStartTime:yyyy-MM-dd HH:mm}, alert {reminder.AlertTime:yyyy-MM-dd HH:mm}");
    }
};
// Day and view names are parsed case-insensitively, so fdw=sunday works; an unknown name throws
// and stops the program.
scheduler.FirstDayOfWeek = Enum.Parse<DayOfWeek>(Option("fdw", "Monday"), true);
// An unknown time zone id throws here before anything is printed.
scheduler.TimeZone = TimeZoneInfo.FindSystemTimeZoneById(Option("timezone", "UTC"));
// The invariant culture makes ISO dates parse the same on every machine, whatever its regional
// settings.
scheduler.MinimumDateTime = DateTime.Parse(Option("min", "0001-01-01"), CultureInfo.InvariantCulture);
scheduler.MaximumDateTime = DateTime.Parse(Option("max", "9999-12-31"), CultureInfo.InvariantCulture);
scheduler.DisplayDate = DateTime.Parse(Option("date", "2026-01-05"), CultureInfo.InvariantCulture);
scheduler.View = Enum.Parse<SchedulerView>(Option("view", "Week"), true);
scheduler.HeaderView.TextFormat = Option("format", string.Empty);
scheduler.ShowWeekNumber = bool.Parse(Option("weeknumber", "false"));
// Both time-slot views get the same start hour, end hour and interval.
foreach (var slots in new SchedulerTimeSlotView[] { scheduler.DaysView, scheduler.TimelineView })
{
    slots.StartHour = double.Parse(Option("start", "0"), CultureInfo.InvariantCulture);
    slots.EndHour = double.Parse(Option("end", "24"), CultureInfo.InvariantCulture);
    // interval is in minutes: interval=30 gives 30-minute slots.
    slots.TimeInterval = TimeSpan.FromMinutes(double.Parse(Option("interval", "60"), CultureInfo.InvariantCulture));
}

var resources = new ObservableCollection<SchedulerResource>();
var appointments = new ObservableCollection<SchedulerAppointment>();
// Taken once, so every "now..." time in the file counts from the same instant.
var now = DateTime.Now;
// Blank lines and lines whose first non-space character is '#' are skipped.
foreach (var line in File.ReadAllLines(file).Where(l => !string.IsNullOrWhiteSpace(l) && !l.TrimStart().StartsWith('#')))
{
    // Padding with seven empty strings lets short lines leave trailing fields out: "Lunch |
    // 2026-01-05 12:00 | 2026-01-05 13:00" gives an empty RRULE, time zone, resource and reminder;
    // fields past the seventh are ignored.
    var part = line.Split('|').Select(p => p.Trim()).Concat(Enumerable.Repeat(string.Empty, 7)).ToArray();
    var appointment = new SchedulerAppointment { Subject = part[0], StartTime = Time(part[1]), EndTime = Time(part[2]), RecurrenceRule = part[3] };
    if (part[4].Length > 0)
    {
        // Start and end share one zone; the times in columns two and three are read as wall-clock
        // times in it.
        appointment.StartTimeZone = appointment.EndTimeZone = TimeZoneInfo.FindSystemTimeZoneById(part[4]);
    }

    if (part[5].Length > 0)
    {
        // Each resource name becomes one resource, created at its first use, with the same text as
        // both Id and Name.
        if (!resources.Any(r => (string)r.Id == part[5]))
        {
            resources.Add(new SchedulerResource { Id = part[5], Name = part[5] });
        }

        appointment.ResourceIds = new ObservableCollection<object> { part[5] };
    }

    if (part[6].Length > 0)
    {
        // The reminder column is minutes before the start, e.g. 15 gives one reminder 15 minutes
        // ahead.
        appointment.Reminders = new ObservableCollection<SchedulerReminder> { new() { TimeBeforeStart = TimeSpan.FromMinutes(double.Parse(part[6], CultureInfo.InvariantCulture)) } };
    }

    appointments.Add(appointment);
}

scheduler.ResourceView.Resources = resources;
scheduler.AppointmentsSource = appointments;
Console.WriteLine($"Scheduler: view {scheduler.View}, display date {scheduler.DisplayDate:yyyy-MM-dd}, time zone {scheduler.TimeZone.Id}, first day {scheduler.FirstDayOfWeek}");
Console.WriteLine($"Resources: {string.Join(", ", resources.Select(r => r.Name))}");
foreach (var appointment in appointments)
{
    Console.WriteLine($"Appointment {appointment.Subject}: given {appointment.StartTime:yyyy-MM-dd HH:mm} - {appointment.EndTime:yyyy-MM-dd HH:mm}, in the scheduler's time zone {appointment.ActualStartTime:yyyy-MM-dd HH:mm} - {appointment.ActualEndTime:yyyy-MM-dd HH:mm}");
}

Show("Visible");
// Forward moves one view period on; the two Backward calls then end one period before the starting
// period, e.g. Week view from 2026-01-05 shows the week of 2026-01-12, then the week of
// 2025-12-29.
scheduler.Forward();
Show("After Forward");
scheduler.Backward();
scheduler.Backward();
Show("After Backward twice");
// Reminders are turned on only after navigation, and the 200 ms pause gives ReminderAlertOpening
// time to print due reminders before the layout output.
scheduler.EnableReminder = true;
Thread.Sleep(200);
if (options.TryGetValue("size", out var size))
{
    // Navigation above moved the display date, so it is reset to the requested one before laying
    // out.
    scheduler.DisplayDate = DateTime.Parse(Option("date", "2026-01-05"), CultureInfo.InvariantCulture);
    Layout(size);
}

Interaction.Run(scheduler, args, DateTime.Parse(Option("date", "2026-01-05"), CultureInfo.InvariantCulture));

// Plain text is parsed as an invariant date; text starting with "now" applies each signed offset
// in order, e.g. "now+1d-30m" is tomorrow at this time minus 30 minutes; other characters are
// ignored.
DateTime Time(string text)
{
    if (!text.StartsWith("now", StringComparison.Ordinal))
    {
        return DateTime.Parse(text, CultureInfo.InvariantCulture);
    }

    var time = now;
    foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(text[3..], @"([+-]\d+)([mhd])"))
    {
        var amount = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
        time = m.Groups[2].Value switch { "m" => time.AddMinutes(amount), "h" => time.AddHours(amount), _ => time.AddDays(amount) };
    }

    // Seconds and fractions are dropped, so appointments start on whole minutes.
    return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0);
}

void Show(string title)
{
    Console.WriteLine($"{title}: display date {scheduler.DisplayDate:yyyy-MM-dd}");
    // Sorted by start in the scheduler's time zone; Type tells single appointments from recurrence
    // occurrences.
    foreach (var appointment in scheduler.VisibleAppointments.OrderBy(a => a.ActualStartTime))
    {
        var resource = appointment.ResourceIds == null ? string.Empty : $" [{string.Join(",", appointment.ResourceIds)}]";
        Console.WriteLine($"  {appointment.ActualStartTime:ddd yyyy-MM-dd HH:mm} - {appointment.ActualEndTime:HH:mm} {appointment.Subject} ({appointment.Type}){resource}");
    }
}

void Layout(string size)
{
    // size=800x600 gives width 800 and height 600; without an 'x' the second index throws.
    var (width, height) = (double.Parse(size.Split('x')[0], CultureInfo.InvariantCulture), double.Parse(size.Split('x')[1], CultureInfo.InvariantCulture));
    scheduler.Measure(width, height);
    scheduler.Arrange(new Rect(0, 0, width, height));
    // Measure and Arrange build the scheduler's content, whose logical tree is then flattened into
    // one list.
    var views = Tree((Element)((IContentView)scheduler).Content!).ToList();
    // Single throws unless the tree holds exactly one header.
    var header = views.OfType<HeaderLayout>().Single();
    // The title is the first label that is neither an arrow's nor part of the allowed-views list.
    Console.WriteLine($"Layout {width}x{height}: header \"{Tree(header).OfType<Label>().FirstOrDefault(l => !Under<SchedulerHeaderArrow>(l) && !Under<HeaderAllowedViews>(l))?.Text}\", week number {Week(views)}, back {Arrow(views, "<")}, forward {Arrow(views, ">")}, today button {views.OfType<Label>().Any(l => l.Text == "Today")}");
    // Appointment placements are gathered from day, all-day, timeline and month layouts, whichever
    // the current view made.
    var infos = views.OfType<DayAppointmentsView>().SelectMany(v => v.AppointmentViewInfos).Concat(views.OfType<AllDayAppointmentsView>().SelectMany(v => v.AppointmentViewInfos))
        .Concat(views.OfType<TimelineViewLayout>().SelectMany(v => v.AppointmentViewInfos)).Concat(views.OfType<MonthViewLayout>().SelectMany(v => v.AppointmentViewInfos));
    foreach (var info in infos)
    {
        Console.WriteLine($"  {info.Appointment.Subject,-13} {info.Appointment.ActualStartTime:ddd dd.MM HH:mm} column {info.Position}/{info.MaxPosition} row {info.RowIndex} days {info.StartIndex}..{info.EndIndex} rect {R(info.AppointmentViewRect)}");
    }

    foreach (var line in views.OfType<CurrentTimeIndicatorView>().Where(v => v.TodayIndex >= 0))
    {
        Console.WriteLine($"  now line {R(line.LineRect)}");
    }

    foreach (var month in views.OfType<MonthViewLayout>())
    {
        // Month cells are taken seven per row, one row per week number; each cell shows its day
        // (blank if not shown), an apostrophe for leading or trailing days, its appointment count
        // or '.', and "+n" for hidden ones, e.g. "05 2+1".
        for (var week = 0; week < month.WeekNumbers.Count; week++)
        {
            Console.WriteLine($"  week {month.WeekNumbers[week],2}: " + string.Join(" ", month.Cells.Skip(week * 7).Take(7).Select(c => (c.IsShown ? c.Date.Day.ToString("00", CultureInfo.InvariantCulture) : "  ") + (c.IsLeadingOrTrailing ? "'" : " ") + (c.AppointmentCount > 0 ? c.AppointmentCount.ToString(CultureInfo.InvariantCulture) : ".") + (c.MoreAppointmentCount > 0 ? $"+{c.MoreAppointmentCount}" : "  "))));
        }
    }

    foreach (var item in views.OfType<AgendaScrollView>().SelectMany(v => v.Items))
    {
        Console.WriteLine($"  {item.Kind,-11} {item.Text} {R(item.Bounds)}");
    }
}

// One decimal at most: 12.34 prints as 12.3 and 12.0 as 12.
static string R(Rect rect) => string.Format(CultureInfo.InvariantCulture, "({0:0.#},{1:0.#} {2:0.#}x{3:0.#})", rect.X, rect.Y, rect.Width, rect.Height);

// Pre-order: each element comes before its logical children, depth first.
static IEnumerable<Element> Tree(Element element) => new[] { element }.Concat(element.LogicalChildren.SelectMany(Tree));

// True when any ancestor, not only the direct parent, is a T.
static bool Under<T>(Element element) => element.Parent != null && (element.Parent is T || Under<T>(element.Parent));

// The week number's text, or "-" when no icon view was laid out.
static string Week(List<Element> views) => views.OfType<Syncfusion.Maui.Core.SfIconView>().FirstOrDefault()?.Text ?? "-";

// An arrow's state is its parent view's IsEnabled; "-" when no label has that text.
static string Arrow(List<Element> views, string text) => views.OfType<Label>().Where(l => l.Text == text).Select(l => ((View)l.Parent!).IsEnabled ? "enabled" : "disabled").FirstOrDefault() ?? "-";

static string Dates(IEnumerable<DateTime> dates)
{
    var list = dates.ToList();
    // Up to seven dates are listed one by one; more are shown as a range, e.g. Month view's 42
    // dates as "first .. last (42 days)".
    return list.Count <= 7 ? string.Join(" ", list.Select(d => d.ToString("ddd dd.MM", CultureInfo.InvariantCulture))) : $"{list[0]:yyyy-MM-dd} .. {list[^1]:yyyy-MM-dd} ({list.Count} days)";
}
