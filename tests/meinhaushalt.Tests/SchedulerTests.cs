/*
 * Checks the scheduler's data side without layout: which appointments become visible for a
 * Monday-first week, how they follow changes to the source and to the items themselves, and how
 * recurrence, time zones, view navigation, reminders, resources and recurring time regions come
 * out. Mapped business objects are read through property names, and their PropertyChanged events
 * and observable collections are picked up. Visible flattens VisibleAppointments into ordered
 * text, so one string assertion covers subjects and start times.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Syncfusion.Maui.Scheduler;

namespace meinhaushalt.Tests;

/// <summary> The scheduler control run headless: appointments, recurrence, time zones, visible dates, reminders, resources, time regions. </summary>
public class SchedulerTests
{
    private static readonly DateTime Monday = new(2026, 1, 5);

    /// <summary>
    /// A scheduler over the fixed Monday week with no layout; the view defaults to Week.
    /// </summary>
    private static SfScheduler Week(SchedulerView view = SchedulerView.Week) => new() { FirstDayOfWeek = DayOfWeek.Monday, DisplayDate = Monday, View = view };

    /// <summary>
    /// Sorts by ActualStartTime, so the text does not depend on the source order.
    /// </summary>
    private static string Visible(SfScheduler scheduler) =>
        string.Join(", ", scheduler.VisibleAppointments.OrderBy(a => a.ActualStartTime).Select(a => $"{a.Subject} {a.ActualStartTime:ddd HH:mm}"));

    [Fact]
    public void Scheduler_appointments_follow_the_source_collection_and_their_changes()
    {
        var scheduler = Week();
        var standup = new SchedulerAppointment { Subject = "Standup", StartTime = Monday.AddHours(9), EndTime = Monday.AddHours(10) };
        var source = new ObservableCollection<SchedulerAppointment> { standup };
        scheduler.AppointmentsSource = source;
        // This end lies before its start; the visible copy is given a 30-minute length instead.
        source.Add(new SchedulerAppointment { Subject = "Review", StartTime = Monday.AddDays(2).AddHours(14), EndTime = Monday.AddDays(2).AddHours(13) });
        // Nine days on lies outside the shown week, so this one never becomes visible.
        source.Add(new SchedulerAppointment { Subject = "Later", StartTime = Monday.AddDays(9), EndTime = Monday.AddDays(9).AddHours(1) });
        Assert.Equal("Standup Mon 09:00, Review Wed 14:00", Visible(scheduler));
        Assert.Equal(Monday.AddDays(2).AddHours(14.5), scheduler.VisibleAppointments[1].ActualEndTime); // an end before the start: 30 minutes

        // Changing an existing item's start and removing the second item both reach
        // VisibleAppointments without reassigning the source.
        standup.StartTime = Monday.AddDays(1).AddHours(8);
        source.RemoveAt(1);
        Assert.Equal("Standup Tue 08:00", Visible(scheduler));
    }

    [Fact]
    public void Business_objects_are_mapped_and_their_changes_reach_the_visible_appointments()
    {
        var scheduler = Week();
        // Maps subject, times and resource ids to Meeting's property names, with the resource ids
        // read from its People collection.
        scheduler.AppointmentMapping = new SchedulerAppointmentMapping { Subject = nameof(Meeting.Title), StartTime = nameof(Meeting.From), EndTime = nameof(Meeting.To), ResourceIds = nameof(Meeting.People) };
        var meeting = new Meeting { Title = "Plan", From = Monday.AddHours(10), To = Monday.AddHours(11) };
        var source = new ObservableCollection<Meeting> { meeting };
        scheduler.AppointmentsSource = source;
        source.Add(new Meeting { Title = "Retro", From = Monday.AddDays(4).AddHours(15), To = Monday.AddDays(4).AddHours(16) });
        Assert.Same(meeting, scheduler.VisibleAppointments[0].DataItem);

        // Title and From raise PropertyChanged, and People is observable, so all three changes
        // show up below.
        meeting.Title = "Planning";
        meeting.From = Monday.AddDays(3).AddHours(9);
        meeting.People.Add("Anna");
        Assert.Equal("Planning Thu 09:00, Retro Fri 15:00", Visible(scheduler));
        Assert.Equal(new object[] { "Anna" }, scheduler.VisibleAppointments.First(a => a.Subject == "Planning").ResourceIds!);

        source.Remove(meeting);
        Assert.Equal("Retro Fri 15:00", Visible(scheduler));
    }

    /// <summary>
    /// A weekly Monday, Wednesday and Friday series that starts a week earlier, so this week's
    /// occurrences come from expansion.
    /// </summary>
    [Fact]
    public void Recurring_appointment_shows_its_occurrences_without_exception_dates_and_with_changed_occurrences()
    {
        var scheduler = Week();
        var series = new SchedulerAppointment { Id = 1, Subject = "Gym", StartTime = Monday.AddDays(-7).AddHours(7), EndTime = Monday.AddDays(-7).AddHours(8), RecurrenceRule = "FREQ=WEEKLY;BYDAY=MO,WE,FR" };
        // Removes this week's Wednesday occurrence from the series.
        series.RecurrenceExceptionDates = new ObservableCollection<DateTime> { Monday.AddDays(2) };
        // An occurrence changed through RecurrenceId 1, shown on its own at Thursday 18:00.
        var moved = new SchedulerAppointment { Id = 2, Subject = "Gym moved", RecurrenceId = 1, StartTime = Monday.AddDays(3).AddHours(18), EndTime = Monday.AddDays(3).AddHours(19) };
        scheduler.AppointmentsSource = new ObservableCollection<SchedulerAppointment> { series, moved };
        Assert.Equal("Gym Mon 07:00, Gym moved Thu 18:00, Gym Fri 07:00", Visible(scheduler));
        Assert.All(scheduler.VisibleAppointments.Where(a => a.Subject == "Gym"), a => Assert.Equal(SchedulerAppointmentType.Occurrence, a.Type));

        // Adding to the observable exception dates hides the Friday occurrence at once.
        series.RecurrenceExceptionDates.Add(Monday.AddDays(4));
        Assert.Equal("Gym Mon 07:00, Gym moved Thu 18:00", Visible(scheduler));
    }

    [Fact]
    public void Appointment_times_are_shown_in_the_scheduler_time_zone()
    {
        var newYork = TimeZoneInfo.FindSystemTimeZoneById("America/New_York");
        var scheduler = Week();
        scheduler.TimeZone = TimeZoneInfo.FindSystemTimeZoneById("Europe/Berlin");
        var call = new SchedulerAppointment { Subject = "Call", StartTime = Monday.AddHours(9), EndTime = Monday.AddHours(10), StartTimeZone = newYork, EndTimeZone = newYork };
        var holiday = new SchedulerAppointment { Subject = "Holiday", StartTime = Monday.AddDays(1), EndTime = Monday.AddDays(1), IsAllDay = true };
        scheduler.AppointmentsSource = new ObservableCollection<SchedulerAppointment> { call, holiday };
        // 9:00 in New York shows as 15:00 in Berlin in winter; the all-day appointment stays at
        // midnight.
        Assert.Equal("Call Mon 15:00, Holiday Tue 00:00", Visible(scheduler));

        scheduler.TimeZone = TimeZoneInfo.FindSystemTimeZoneById("Asia/Tokyo");
        // In Tokyo the same call shows at 23:00, and the all-day appointment again does not move.
        Assert.Equal("Call Mon 23:00, Holiday Tue 00:00", Visible(scheduler));
    }

    [Fact]
    public void Visible_dates_follow_the_view_and_move_forward_and_backward_within_the_limits()
    {
        var scheduler = Week(SchedulerView.WorkWeek);
        var changes = new List<SchedulerViewChangedEventArgs>();
        scheduler.ViewChanged += (_, e) => changes.Add(e);
        // With three non-working days, the work week has four dates, Monday to Thursday.
        scheduler.DaysView.NonWorkingDays = SchedulerWeekDays.Friday | SchedulerWeekDays.Saturday | SchedulerWeekDays.Sunday;
        Assert.Equal(Enumerable.Range(0, 4).Select(i => Monday.AddDays(i)), changes.Last().NewVisibleDates);

        // The maximum is ten days after Monday, so the second Forward is refused: the week after
        // next starts past it, and the display date stays on the next Monday.
        scheduler.MaximumDateTime = Monday.AddDays(10);
        scheduler.Forward();
        scheduler.Forward();
        Assert.Equal(Monday.AddDays(7), changes.Last().NewVisibleDates[0]);
        Assert.Equal(Monday.AddDays(7), scheduler.DisplayDate);

        scheduler.View = SchedulerView.Month;
        // Month view shows 42 dates, six rows of seven, starting on the Monday on or before the
        // first of the month.
        Assert.Equal((SchedulerView.WorkWeek, SchedulerView.Month, 42), (changes.Last().OldView, changes.Last().NewView, changes.Last().NewVisibleDates.Count));
        Assert.Equal(new DateTime(2025, 12, 29), changes.Last().NewVisibleDates[0]);
        // Backward moves by a month to the first day of the previous month.
        scheduler.Backward();
        Assert.Equal(new DateTime(2025, 12, 1), scheduler.DisplayDate);
    }

    [Fact]
    public void Reminders_alert_at_start_minus_their_time_for_appointments_and_occurrences()
    {
        var now = DateTime.Now;
        // The next whole minute plus ten, so a 15-minute reminder is already due while a 5-minute
        // one is not.
        var start = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0).AddMinutes(10);
        SchedulerAppointment WithReminder(string subject, DateTime from, int minutes, string rule = "") => new()
        {
            Subject = subject, StartTime = from, EndTime = from.AddMinutes(30), RecurrenceRule = rule,
            Reminders = new ObservableCollection<SchedulerReminder> { new() { TimeBeforeStart = TimeSpan.FromMinutes(minutes) } },
        };

        var scheduler = new SfScheduler();
        var alerts = new List<SchedulerReminder>();
        scheduler.ReminderAlertOpening += (_, e) => alerts.AddRange(e.Reminders!);
        scheduler.AppointmentsSource = new ObservableCollection<SchedulerAppointment>
        {
            WithReminder("Soon", start, 15),
            WithReminder("Not yet", start, 5),
            WithReminder("Daily", start.AddDays(-3), 15, "FREQ=DAILY;COUNT=10"),
        };
        // Turning reminders on after setting the source raises the due alerts straight away, as
        // the assertions read them.
        scheduler.EnableReminder = true;

        // Soon is due because 15 minutes is more than the 10 left, Not yet waits, and Daily is due
        // through today's occurrence.
        Assert.Equal("Soon, Daily", string.Join(", ", alerts.Select(r => r.Appointment.Subject)));
        Assert.Equal(start.AddMinutes(-15), alerts[1].AlertTime);
        // The alert refers to today's occurrence, not to the series start three days earlier.
        Assert.Equal(start, alerts[1].Appointment.ActualStartTime);
    }

    [Fact]
    public void Resources_are_made_from_mapped_objects_and_appointments_keep_their_resource_ids()
    {
        var scheduler = Week(SchedulerView.TimelineWeek);
        // Builds resources from Person objects through property names; the colour string becomes a
        // SolidColorBrush, so the first hex value gives Colors.Red.
        scheduler.ResourceView.Mapping = new SchedulerResourceMapping { Id = nameof(Person.Key), Name = nameof(Person.Name), Background = nameof(Person.Color) };
        var people = new ObservableCollection<Person> { new("a", "Anna", "#FF0000"), new("b", "Ben", "#00FF00") };
        scheduler.ResourceView.Resources = people;
        var ids = new ObservableCollection<object> { "a" };
        scheduler.AppointmentsSource = new ObservableCollection<SchedulerAppointment> { new() { Subject = "Shift", StartTime = Monday.AddHours(8), EndTime = Monday.AddHours(16), ResourceIds = ids } };
        // A person added after assignment still becomes a resource, making three.
        people.Add(new Person("c", "Cleo", "#0000FF"));

        var resources = ((IResourceViewInfo)scheduler).SchedulerResources;
        Assert.Equal("Anna Ben Cleo", string.Join(" ", resources.Select(r => r.Name)));
        Assert.Equal(Colors.Red, ((SolidColorBrush)resources[0].Background).Color);
        // Adding to the ids collection after assignment reaches the visible appointment.
        ids.Add("c");
        Assert.Equal(new object[] { "a", "c" }, scheduler.VisibleAppointments.Single().ResourceIds!);
    }

    [Fact]
    public void Recurring_time_regions_are_expanded_for_the_visible_dates()
    {
        var scheduler = Week();
        // Starts 30 days before Monday and repeats every two days; 30 is even, so the Monday falls
        // on it and the week gets Monday, Wednesday, Friday and Sunday.
        scheduler.DaysView.TimeRegions.Add(new SchedulerTimeRegion { Text = "Lunch", StartTime = Monday.AddDays(-30).AddHours(12), EndTime = Monday.AddDays(-30).AddHours(13), RecurrenceRule = "FREQ=DAILY;INTERVAL=2", EnablePointerInteraction = false });
        // Lies 20 days after Monday, outside the shown week.
        scheduler.DaysView.TimeRegions.Add(new SchedulerTimeRegion { Text = "Offsite", StartTime = Monday.AddDays(20), EndTime = Monday.AddDays(21) });

        // Finds the single DayViewLayout by walking the content tree without any layout pass.
        var dayView = Views((View)((IContentView)scheduler).Content!).OfType<DayViewLayout>().Single();
        Assert.Equal("Mon 12:00, Wed 12:00, Fri 12:00, Sun 12:00", string.Join(", ", dayView.GetVisibleTimeRegions().Select(r => $"{r.StartTime:ddd HH:mm}")));
        scheduler.Forward();
        // The Sunday occurrence plus two days is the next Tuesday, Monday + 8, which becomes the
        // first region of the following week.
        Assert.Equal(Monday.AddDays(8).AddHours(12), dayView.GetVisibleTimeRegions()[0].StartTime);
    }

    /// <summary>
    /// Depth-first walk of a view and every View below Layout children.
    /// </summary>
    private static IEnumerable<View> Views(View view) =>
        new[] { view }.Concat(view is Layout layout ? layout.Children.OfType<View>().SelectMany(Views) : []);

    private sealed record Person(string Key, string Name, string Color);

    /// <summary>
    /// Only Title and From raise PropertyChanged; To and the People collection itself have no
    /// notification.
    /// </summary>
    private sealed class Meeting : INotifyPropertyChanged
    {
        private string _title = string.Empty;
        private DateTime _from;

        public event PropertyChangedEventHandler? PropertyChanged;

        public string Title { get => _title; set => Set(ref _title, value); }

        public DateTime From { get => _from; set => Set(ref _from, value); }

        public DateTime To { get; set; }

        public ObservableCollection<object> People { get; } = new();

        /// <summary>
        /// Stores the value and raises PropertyChanged with the calling property's name, every
        /// time, even when the value is unchanged.
        /// </summary>
        private void Set<T>(ref T field, T value, [CallerMemberName] string name = "")
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
