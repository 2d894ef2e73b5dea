/*
 * Runs a scheduler through simulated taps, long presses, pointer drags and arrow keys, and checks
 * the selected slot, the order of the events and commands raised, and how dropped appointments
 * change. Each test first lays the scheduler out with Measure and Arrange so that a point can be
 * resolved to a slot, a resource row or an appointment. Pixel points come from the layout sizes in
 * the class summary, mostly through At. A drag is always the same sequence: Pressed, LongPress,
 * Moved, then Released. Handlers append strings to one list, so a single assertion checks both
 * what was raised and in what order.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Scheduler;

namespace meinhaushalt.Tests;

/// <summary> The scheduler's work week view taken by a finger and keys, headless: 800x1300, a header of 50 and a view header of 50, a time ruler of 50, five columns of 150, hourly slots of 50. </summary>
public class SchedulerInteractionTests
{
    /// <summary>
    /// The fixed Monday that every visible date is counted from; with FirstDayOfWeek Monday, the
    /// work week shows this day and the four after it.
    /// </summary>
    private static readonly DateTime Monday = new(2026, 1, 5);

    /// <summary>
    /// Builds the work week scheduler over the given appointments and lays it out straight away, so
    /// taps resolve to slots without any further step.
    /// </summary>
    private static SfScheduler WorkWeek(params SchedulerAppointment[] appointments) =>
        Arranged(new SfScheduler { FirstDayOfWeek = DayOfWeek.Monday, DisplayDate = Monday, View = SchedulerView.WorkWeek, AppointmentsSource = new ObservableCollection<SchedulerAppointment>(appointments) });

    /// <summary>
    /// Measures and then arranges at 800x1300, which gives the views their bounds; without this,
    /// taps hit nothing. It returns the same instance so it can wrap an initializer, and it is
    /// called again after View changes so the new view is laid out.
    /// </summary>
    private static SfScheduler Arranged(SfScheduler scheduler)
    {
        scheduler.Measure(800, 1300);
        scheduler.Arrange(new Rect(0, 0, 800, 1300));
        return scheduler;
    }

    // the point of a day (0 = Monday) and an hour, a little inside the slot
    private static Point At(int day, double hour) => new(50 + (day * 150) + 10, 100 + (hour * 50) + 5);

    [Fact]
    public void A_tap_selects_the_time_slot_at_its_point_and_taps_raise_their_events_and_commands()
    {
        var scheduler = WorkWeek();
        var raised = new List<string>();
        scheduler.Tapped += (_, e) => raised.Add($"Tapped {e.Element} {e.Date:ddd HH:mm}");
        scheduler.DoubleTapped += (_, e) => raised.Add($"DoubleTapped {e.Date:ddd HH:mm}");
        scheduler.LongPressed += (_, e) => raised.Add($"LongPressed {e.Date:ddd HH:mm}");
        scheduler.SelectionChanged += (_, e) => raised.Add($"SelectionChanged {e.OldValue:HH:mm} -> {e.NewValue:ddd HH:mm}");
        scheduler.TappedCommand = new Command<SchedulerTappedEventArgs>(e => raised.Add("TappedCommand"));
        scheduler.SelectionChangedCommand = new Command<SchedulerSelectionChangedEventArgs>(e => raised.Add("SelectionChangedCommand"));
        // CanExecute returns false, so the double tap raises its event but not its command; the
        // expected list accordingly has no DoubleTappedCommand.
        scheduler.DoubleTappedCommand = new Command<SchedulerDoubleTappedEventArgs>(e => raised.Add("DoubleTappedCommand"), e => false);

        // At(2, 10) is (50 + 300 + 10, 100 + 500 + 5) = (360, 605), inside Wednesday's 10:00 slot.
        scheduler.Tap(At(2, 10));
        // A tap count of 2 at the same point raises DoubleTapped; no second SelectionChanged
        // follows because that slot is already selected.
        scheduler.Tap(At(2, 10), 2);
        // At(4, 23) = (660, 1255) is Friday's last slot; the long press raises LongPressed but
        // leaves the selection on Wednesday, as the SelectedDate assertion shows.
        scheduler.LongPress(At(4, 23));

        Assert.Equal(Monday.AddDays(2).AddHours(10), scheduler.SelectedDate);
        // Selection events come before the tap events, and each event comes before its command;
        // the old value was null, so it prints as nothing, which leaves two spaces.
        Assert.Equal(new[] { "SelectionChanged  -> Wed 10:00", "SelectionChangedCommand", "Tapped SchedulerCell Wed 10:00", "TappedCommand", "DoubleTapped Wed 10:00", "LongPressed Fri 23:00" }, raised);
    }

    [Fact]
    public void Taps_in_the_timeline_month_and_agenda_views_select_the_resource_row_slot_or_month_cell_and_hand_over_the_appointment()
    {
        // timeline day 800x300: a header of 50, a view header of 50, rows of 100 for Anna and Ben, hourly slots of 50
        var review = new SchedulerAppointment { Subject = "Review", StartTime = Monday.AddHours(9), EndTime = Monday.AddHours(10), ResourceIds = new ObservableCollection<object> { "ben" } };
        // The maximum date lies twenty days after Monday, so the month view's last rows fall past
        // it and the second month tap is refused.
        var scheduler = new SfScheduler { FirstDayOfWeek = DayOfWeek.Monday, DisplayDate = Monday, View = SchedulerView.TimelineDay, MaximumDateTime = Monday.AddDays(20), AppointmentsSource = new ObservableCollection<SchedulerAppointment> { review } };
        scheduler.ResourceView.Resources = new ObservableCollection<SchedulerResource> { new() { Id = "anna", Name = "Anna" }, new() { Id = "ben", Name = "Ben" } };
        scheduler.Measure(800, 300);
        scheduler.Arrange(new Rect(0, 0, 800, 300));
        var raised = new List<string>();
        scheduler.Tapped += (_, e) => raised.Add($"{e.Element} {e.Date:dd HH:mm} {e.Resource?.Name} {string.Join(",", e.Appointments?.Cast<SchedulerAppointment>().Select(a => a.Subject) ?? [])}");
        scheduler.SelectionChanged += (_, e) => raised.Add($"selected {e.NewValue:dd HH:mm} {e.OldResource?.Name}->{e.NewResource?.Name}");

        // x 505 / 50 = 10.1 gives the 10:00 slot, and y 110 lies in the first resource row, which
        // spans y 100 to 200.
        scheduler.Tap(new Point(505, 110)); // Anna 10:00
        scheduler.Tap(new Point(505, 210)); // Ben 10:00
        // x 455 falls in 9:00-10:00, where the review sits in the second row, so this is an
        // appointment tap: it carries the resource but no date and changes no selection.
        scheduler.Tap(new Point(455, 210)); // Review
        scheduler.View = SchedulerView.Month;
        Arranged(scheduler);
        // In month view the tap selects the cell's date at 00:00 and reports that day's
        // appointment, but no resource, so the selected resource changes from the second row to
        // none.
        scheduler.Tap(new Point(60, 290)); // Monday 5: the top of the cell, above its appointment
        scheduler.Tap(new Point(60, 1200)); // Monday 2 February: after the maximum date
        scheduler.View = SchedulerView.Agenda;
        Arranged(scheduler);
        // Walks the presented content (root layout, then CustomScrollLayout, then
        // AgendaScrollView) to the single item that holds an appointment; if the content is not a
        // Layout, the bounds stay default.
        var row = ((IContentView)scheduler).PresentedContent is Layout root ? root.Children.OfType<CustomScrollLayout>().Single().Children.OfType<AgendaScrollView>().Single().Items.Single(item => item.Appointment != null).Bounds : default;
        // Taps the centre of that row moved 50 down; the final expected entry is an appointment
        // tap with no date and no resource.
        scheduler.Tap(new Point(row.Center.X, row.Center.Y + 50));

        Assert.Equal(new[] { "selected 05 10:00 ->Anna", "SchedulerCell 05 10:00 Anna ", "selected 05 10:00 Anna->Ben", "SchedulerCell 05 10:00 Ben ", "Appointment  Ben Review", "selected 05 00:00 Ben->", "SchedulerCell 05 00:00  Review", "Appointment   Review" }, raised);
        // The month selection reported no new resource, yet the resource view still holds the id
        // from the second timeline tap.
        Assert.Equal("ben", scheduler.ResourceView.SelectedResourceId);
    }

    [Fact]
    public void The_slot_of_a_point_is_refused_in_the_time_ruler_past_the_last_slot_and_on_disabled_dates()
    {
        // the predicate is asked for the visible dates when they are made
        var scheduler = Arranged(new SfScheduler { SelectableDayPredicate = date => date.DayOfWeek != DayOfWeek.Tuesday, FirstDayOfWeek = DayOfWeek.Monday, DisplayDate = Monday, View = SchedulerView.WorkWeek, MaximumDateTime = Monday.AddDays(4).AddHours(12) });
        var tapped = new List<DateTime?>();
        scheduler.Tapped += (_, e) => tapped.Add(e.Date);

        // x 30 lies inside the 50-wide time ruler, left of every day column, so no Tapped is
        // raised.
        scheduler.Tap(new Point(30, 500)); // the time ruler
        scheduler.Tap(At(1, 10)); // Tuesday: refused by SelectableDayPredicate
        scheduler.Tap(At(4, 13)); // Friday 13:00: after the maximum date and time
        // (1299 - 100) / 50 = 23.98 gives Monday's 23:00 slot, the first entry expected.
        scheduler.Tap(new Point(60, 1299)); // the last pixel row: the last slot
        // (799 - 50) / 150 = 4.99 gives Friday, and y 100 is its 00:00 slot, which is before the
        // 12:00 maximum and so is accepted.
        scheduler.Tap(new Point(799, 100)); // the last column's first slot

        Assert.Equal(new DateTime?[] { Monday.AddHours(23), Monday.AddDays(4) }, tapped);
    }

    [Fact]
    public void A_tap_on_an_appointment_hands_it_over_and_leaves_the_selected_slot()
    {
        var review = new SchedulerAppointment { Subject = "Review", StartTime = Monday.AddDays(1).AddHours(14), EndTime = Monday.AddDays(1).AddHours(15) };
        var scheduler = WorkWeek(review);
        SchedulerTappedEventArgs? tapped = null;
        scheduler.Tapped += (_, e) => tapped = e;

        // At(1, 14.5) = (210, 830) lies inside the Tuesday 14:00-15:00 review.
        scheduler.Tap(At(1, 14.5));

        // An appointment tap reports the Appointment element and a null date.
        Assert.Equal((SchedulerElement.Appointment, null), (tapped!.Element, tapped.Date));
        Assert.Same(review, Assert.Single(tapped.Appointments!));
        // Nothing was selected before, and the appointment tap selects nothing, so SelectedDate
        // stays null.
        Assert.Null(scheduler.SelectedDate);
    }

    [Fact]
    public void QueryAppointments_asks_for_the_visible_dates_and_the_busy_indicator_holds_off_taps_until_it_is_off()
    {
        var scheduler = WorkWeek();
        var asked = new List<string>();
        scheduler.QueryAppointments += (_, e) =>
        {
            asked.Add($"event {e.VisibleDates![0]:dd.MM}-{e.VisibleDates[^1]:dd.MM}");
            // Every query turns the busy indicator on, which is what holds off the next tap.
            scheduler.ShowBusyIndicator = true;
        };
        // The command runs after the event for the same query and receives the five work days.
        scheduler.QueryAppointmentsCommand = new Command<SchedulerQueryAppointmentsEventArgs>(e => asked.Add($"command {e.VisibleDates!.Count} dates"));
        var tapped = 0;
        scheduler.Tapped += (_, e) => tapped++;

        // Looks for a SchedulerBusyIndicatorLayout among the children of the root layout.
        bool BusyIndicatorShown() => ((Layout)((IContentView)scheduler).PresentedContent!).Children.Any(view => view is SchedulerBusyIndicatorLayout);

        // Forward moves to the next work week, which raises one query for its five dates; the
        // query from building the scheduler came before the handler was attached.
        scheduler.Forward();
        // This tap is dropped while the indicator shows, so the count stays 0.
        scheduler.Tap(At(0, 9));
        var busy = (tapped, BusyIndicatorShown());
        scheduler.ShowBusyIndicator = false;
        scheduler.Tap(At(0, 9));

        Assert.Equal(new[] { "event 12.01-16.01", "command 5 dates" }, asked);
        Assert.Equal((0, true), busy);
        Assert.Equal((1, false), (tapped, BusyIndicatorShown()));
        // After Forward, At(0, 9) is the following Monday at 9:00.
        Assert.Equal(Monday.AddDays(7).AddHours(9), scheduler.SelectedDate);
    }

    [Fact]
    public void Dragging_an_appointment_moves_it_to_the_dropped_time_unless_its_start_or_drop_is_cancelled()
    {
        // The review lasts 90 minutes, from 9:00 to 10:30, and every drop keeps that length.
        var review = new SchedulerAppointment { Subject = "Review", StartTime = Monday.AddHours(9), EndTime = Monday.AddHours(10.5) };
        var scheduler = WorkWeek(review);
        var raised = new List<string>();
        // "start" cancels AppointmentDragStarting and "drop" cancels AppointmentDrop; an empty
        // string lets both go through.
        var cancel = "start";
        scheduler.AppointmentDragStarting += (_, e) => e.Cancel = cancel == "start";
        scheduler.AppointmentDragOver += (_, e) => raised.Add($"over {e.DragTime:ddd HH:mm}");
        scheduler.AppointmentDrop += (_, e) => { raised.Add($"drop {e.Appointment.Subject} {e.DropTime:ddd HH:mm}"); e.Cancel = cancel == "drop"; };

        // Presses and long presses at the review, then moves and releases it by days * 150 and
        // hours * 50 pixels. The drag time is the appointment's start plus that offset, not the
        // slot under the pointer.
        void Drag(int days, double hours)
        {
            scheduler.Touch(PointerActions.Pressed, At(0, 9));
            scheduler.LongPress(At(0, 9));
            scheduler.Touch(PointerActions.Moved, new Point(At(0, 9).X + (days * 150), At(0, 9).Y + (hours * 50)));
            scheduler.Touch(PointerActions.Released, new Point(At(0, 9).X + (days * 150), At(0, 9).Y + (hours * 50)));
        }

        // Cancelled at the start, so no over or drop entry is recorded for this drag.
        Drag(1, 1);
        cancel = "drop";
        // Over and drop are raised, but the cancelled drop leaves the start unchanged, as the next
        // line checks.
        Drag(2, 1);
        Assert.Equal(Monday.AddHours(9), review.StartTime);
        cancel = string.Empty;
        // 1.25 hours is 62.5 pixels, so 9:00 + 1:15 gives Wednesday 10:15; the drop time is not
        // rounded to the hourly slot.
        Drag(2, 1.25);

        Assert.Equal(new[] { "over Wed 10:00", "drop Review Wed 10:00", "over Wed 10:15", "drop Review Wed 10:15" }, raised);
        // 10:15 plus the kept 90 minutes gives an end of 11:45.
        Assert.Equal((Monday.AddDays(2).AddHours(10.25), Monday.AddDays(2).AddHours(11.75)), (review.StartTime, review.EndTime));
    }

    [Fact]
    public void Dragging_an_appointment_in_the_timeline_to_another_resource_row_moves_it_to_that_resource_and_time()
    {
        // timeline day 800x400: rows of 100 for Anna (y 100), Ben (y 200) and Carl, hourly slots of 50
        var review = new SchedulerAppointment { Subject = "Review", StartTime = Monday.AddHours(9), EndTime = Monday.AddHours(10), ResourceIds = new ObservableCollection<object> { "anna", "carl" } };
        // The review belongs to both the first and third resources, so it appears in two rows.
        var scheduler = new SfScheduler { FirstDayOfWeek = DayOfWeek.Monday, DisplayDate = Monday, View = SchedulerView.TimelineDay, AppointmentsSource = new ObservableCollection<SchedulerAppointment> { review } };
        scheduler.ResourceView.Resources = new ObservableCollection<SchedulerResource> { new() { Id = "anna", Name = "Anna" }, new() { Id = "ben", Name = "Ben" }, new() { Id = "carl", Name = "Carl" } };
        scheduler.Measure(800, 400);
        scheduler.Arrange(new Rect(0, 0, 800, 400));
        var raised = new List<string>();
        scheduler.AppointmentDragStarting += (_, e) => raised.Add($"start {e.Resource?.Name}");
        scheduler.AppointmentDragOver += (_, e) => raised.Add($"over {e.DragTime:HH:mm} {e.DragResource?.Name}");
        scheduler.AppointmentDrop += (_, e) => raised.Add($"drop {e.DropTime:HH:mm} {e.SourceResource?.Name}->{e.TargetResource?.Name}");

        // (455, 110) is 9:06 in the first row, where that row's copy of the review sits.
        scheduler.Touch(PointerActions.Pressed, new Point(455, 110));
        scheduler.LongPress(new Point(455, 110));
        // The move is 100 pixels right (two hours) and 100 down (one row), so the drag time is
        // 9:00 + 2:00 = 11:00 in the second row.
        scheduler.Touch(PointerActions.Moved, new Point(555, 210));
        scheduler.Touch(PointerActions.Released, new Point(555, 210));

        Assert.Equal(new[] { "start Anna", "over 11:00 Ben", "drop 11:00 Anna->Ben" }, raised);
        Assert.Equal(Monday.AddHours(11), review.StartTime);
        // Only the dragged copy's resource changes: the first resource's id is removed and the
        // second's is appended, while the third stays.
        Assert.Equal(new object[] { "carl", "ben" }, review.ResourceIds);

        // Ben's copy onto Carl's row, which it is in already: once
        scheduler.Measure(800, 400);
        // Lays out again so that the moved appointment's copies sit in their new rows at 11:00
        // before the second drag.
        scheduler.Arrange(new Rect(0, 0, 800, 400));
        scheduler.Touch(PointerActions.Pressed, new Point(555, 210));
        scheduler.LongPress(new Point(555, 210));
        scheduler.Touch(PointerActions.Moved, new Point(555, 310));
        scheduler.Touch(PointerActions.Released, new Point(555, 310));
        // The target row's id is already present, so the second resource's id is removed and the
        // third's is not added again.
        Assert.Equal(new object[] { "carl" }, review.ResourceIds);
    }

    [Fact]
    public void Dropping_a_mapped_business_object_moves_the_object()
    {
        var plan = new Plan { Title = "Plan", From = Monday.AddHours(9), To = Monday.AddHours(10) };
        // The mapping names Plan's properties, so a drop writes the new times back into the Plan
        // object itself.
        var scheduler = Arranged(new SfScheduler { FirstDayOfWeek = DayOfWeek.Monday, DisplayDate = Monday, View = SchedulerView.WorkWeek, AppointmentMapping = new SchedulerAppointmentMapping { Subject = nameof(Plan.Title), StartTime = nameof(Plan.From), EndTime = nameof(Plan.To) }, AppointmentsSource = new ObservableCollection<Plan> { plan } });

        scheduler.Touch(PointerActions.Pressed, At(0, 9));
        scheduler.LongPress(At(0, 9));
        // No Moved step is sent; the release point alone decides the drop, which is Tuesday at
        // 13:00, and the one-hour length is kept.
        scheduler.Touch(PointerActions.Released, At(1, 13));

        Assert.Equal((Monday.AddDays(1).AddHours(13), Monday.AddDays(1).AddHours(14)), (plan.From, plan.To));
    }

    [Fact]
    public void Arrow_keys_move_the_selected_slot_within_its_day_and_past_the_last_visible_date_into_the_next_view()
    {
        var scheduler = WorkWeek();
        // Selects Friday 23:00, the last slot of the last visible day.
        scheduler.Tap(At(4, 23));

        // Down at 23:00 stays put, Up gives 22:00, Left gives Thursday, Right gives Friday, and
        // Right again crosses into the next view's Monday at 22:00.
        foreach (var key in new[] { KeyboardKey.Down, KeyboardKey.Up, KeyboardKey.Left, KeyboardKey.Right, KeyboardKey.Right })
        {
            scheduler.KeyDown(new KeyEventArgs(key));
        }

        Assert.Equal(Monday.AddDays(7).AddHours(22), scheduler.SelectedDate);
    }

    [Fact]
    public void Arrow_keys_move_the_month_selection_by_days_and_weeks_and_the_timeline_selection_by_slots_into_the_previous_view()
    {
        var month = Arranged(new SfScheduler { FirstDayOfWeek = DayOfWeek.Monday, DisplayDate = Monday, View = SchedulerView.Month });
        var timeline = Arranged(new SfScheduler { FirstDayOfWeek = DayOfWeek.Monday, DisplayDate = Monday, View = SchedulerView.TimelineDay });
        month.Tap(new Point(10, 290)); // Monday 5 January: the second week row (cells of 114x204 below a view header of 25)

        // Monday becomes Tuesday with Right, moves a week on with Down and back with Up, and two
        // more Ups land on the Tuesday two weeks before the first week, which lies in the previous
        // month; the display date follows into that month.
        foreach (var key in new[] { KeyboardKey.Right, KeyboardKey.Down, KeyboardKey.Up, KeyboardKey.Up, KeyboardKey.Up })
        {
            month.KeyDown(new KeyEventArgs(key));
        }

        // With no selection, Right selects the first slot, midnight of the fixed Monday, and Left
        // then moves one hourly slot back into the previous day.
        timeline.KeyDown(new KeyEventArgs(KeyboardKey.Right)); // nothing selected: the first slot
        timeline.KeyDown(new KeyEventArgs(KeyboardKey.Left));

        Assert.Equal((new DateTime(2025, 12, 23), 12), (month.SelectedDate, month.DisplayDate.Month));
        Assert.Equal(Monday.AddHours(-1), timeline.SelectedDate);
    }

    /// <summary>
    /// A plain class with no change notification, used as the mapped item a drop writes to.
    /// </summary>
    private sealed class Plan
    {
        public string Title { get; set; } = string.Empty;

        public DateTime From { get; set; }

        public DateTime To { get; set; }
    }
}
