// Interaction part of the example: the scheduler, measured and arranged at a size (size=WxH, default 800x1300: a
// header of 50 and a view header of 50 above 24 hourly slots of 50), is given, in the order written, taps, double taps and
// long presses at points of the scheduler (tap=x,y doubletap=x,y longpress=x,y), drags of an appointment to a
// date and time by a finger (drag=subject->2026-01-07T10:00, in a timeline view with resources also to a resource's
// row: drag=subject->2026-01-07T10:00@Ben), arrow keys (key=Down) and the busy indicator
// (busy=on|off); it prints the events the scheduler raises. QueryAppointments is printed for each new range.
using System.Globalization;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Scheduler;

internal static class Interaction
{
    private static readonly string[] Inputs = ["size", "tap", "doubletap", "longpress", "drag", "key", "busy"];
    private static List<DateTime> visibleDates = new();

    internal static void Attach(SfScheduler scheduler)
    {
        // The visible dates are kept from ViewChanged because PointOf finds a date's column by its
        // index in them.
        scheduler.ViewChanged += (_, e) => visibleDates = e.NewVisibleDates!.ToList();
        scheduler.QueryAppointments += (_, e) => Console.WriteLine($"QueryAppointments: {e.VisibleDates![0]:yyyy-MM-dd} .. {e.VisibleDates[^1]:yyyy-MM-dd}");
        scheduler.Tapped += (_, e) => Console.WriteLine($"Tapped: {e.Element} {Time(e.Date)}{Of(e.Resource)} appointments: {Subjects(e.Appointments)}");
        scheduler.DoubleTapped += (_, e) => Console.WriteLine($"DoubleTapped: {e.Element} {Time(e.Date)}{Of(e.Resource)} appointments: {Subjects(e.Appointments)}");
        scheduler.LongPressed += (_, e) => Console.WriteLine($"LongPressed: {e.Element} {Time(e.Date)}{Of(e.Resource)} appointments: {Subjects(e.Appointments)}");
        scheduler.SelectionChanged += (_, e) => Console.WriteLine($"SelectionChanged: {Time(e.OldValue)}{Of(e.OldResource)} -> {Time(e.NewValue)}{Of(e.NewResource)}");
        scheduler.AppointmentDragStarting += (_, e) => Console.WriteLine($"AppointmentDragStarting: {e.Appointment.Subject}");
        scheduler.AppointmentDragOver += (_, e) => Console.WriteLine($"AppointmentDragOver: {e.Appointment.Subject} over {Time(e.DragTime)}{Of(e.DragResource)}");
        scheduler.AppointmentDrop += (_, e) => Console.WriteLine($"AppointmentDrop: {e.Appointment.Subject} at {Time(e.DropTime)}{Of(e.TargetResource)} (from{Of(e.SourceResource)})");
    }

    internal static void Run(SfScheduler scheduler, string[] args, DateTime displayDate)
    {
        // Only known names with a value are kept, in the order written. Anything else is ignored.
        var inputs = args.Select(a => a.Split('=', 2)).Where(a => a.Length == 2 && Inputs.Contains(a[0])).ToList();
        // The last size given wins. Without one, 800x1300 is used.
        var size = inputs.LastOrDefault(a => a[0] == "size")?[1].Split('x').Select(double.Parse).ToArray() ?? [800, 1300];
        // With no inputs, the display date is left untouched.
        if (inputs.Count == 0)
        {
            return;
        }

        scheduler.DisplayDate = displayDate;
        foreach (var (name, value) in inputs.Select(a => (a[0], a[1])))
        {
            // a layout pass before each input, as the device lays out what the previous one changed
            scheduler.Measure(size[0], size[1]);
            scheduler.Arrange(new Rect(0, 0, size[0], size[1]));
            Console.WriteLine($"{name}={value}");
            // Points are "x,y" in the invariant culture. A value without a comma gives (0,0).
            var point = value.Contains(',') ? new Point(double.Parse(value.Split(',')[0], CultureInfo.InvariantCulture), double.Parse(value.Split(',')[1], CultureInfo.InvariantCulture)) : default;
            var taken = name switch
            {
                "tap" => scheduler.Tap(point),
                "doubletap" => scheduler.Tap(point, 2),
                "longpress" => Hold(scheduler, point),
                "drag" => Drag(scheduler, value, size[0]),
                "key" => Key(scheduler, Enum.Parse<KeyboardKey>(value, true)),
                "busy" => (scheduler.ShowBusyIndicator = value == "on") || true,
                _ => true,
            };
            Console.WriteLine(taken ? $"  selected {Time(scheduler.SelectedDate)}" : "  not taken");
        }
    }

    // A finger goes down at the point, holds (a long press), moves to the end point (if any) and goes up there.
    private static bool Hold(SfScheduler scheduler, Point point, Point? end = null)
    {
        scheduler.Touch(PointerActions.Pressed, point);
        // The long press decides whether the input is taken. The finger is released at the end
        // point so a drag drops there.
        var taken = scheduler.LongPress(point);
        if (end != null)
        {
            scheduler.Touch(PointerActions.Moved, end.Value);
        }

        scheduler.Touch(PointerActions.Released, end ?? point);
        return taken;
    }

    private static bool Key(SfScheduler scheduler, KeyboardKey key)
    {
        var args = new KeyEventArgs(key);
        scheduler.KeyDown(args);
        return args.Handled;
    }

    // A finger holds the appointment near its top left, moves it by the distance from its start to the time and drops it.
    // The month and agenda views have no drag: there it is not taken.
    private static bool Drag(SfScheduler scheduler, string value, double width)
    {
        var parts = value.Split("->");
        // Occurrences are ordered by start, so a recurring subject drags its earliest shown
        // occurrence.
        var appointment = scheduler.VisibleAppointments.OrderBy(a => a.ActualStartTime).FirstOrDefault(a => a.Subject == parts[0]);
        // Only day-type and timeline layouts support a drag. Elsewhere the input is not taken.
        if (appointment == null || !Tree((Element)((IContentView)scheduler).Content!).Any(view => view is DayViewLayout or TimelineViewLayout))
        {
            return false;
        }

        var target = parts[1].Split('@');
        var from = PointOf(scheduler, appointment.ActualStartTime, width, appointment.ResourceIds?.FirstOrDefault());
        // Without @resource, the target stays in the appointment's first resource row.
        var to = PointOf(scheduler, DateTime.Parse(target[0], CultureInfo.InvariantCulture), width, target.Length > 1 ? target[1] : appointment.ResourceIds?.FirstOrDefault());
        // The 3-point inset puts the press inside the appointment rather than on its edge.
        var start = new Point(from.X + 3, from.Y + 3);
        // The end is moved by the same offset as from→to, so the appointment's start lands on the
        // target time.
        var end = new Point(start.X + to.X - from.X, start.Y + to.Y - from.Y);
        Hold(scheduler, start, end);
        var shown = scheduler.VisibleAppointments.Where(a => a.Subject == parts[0]).OrderBy(a => a.ActualStartTime);
        Console.WriteLine($"  {parts[0]} shown at {string.Join(", ", shown.Select(a => $"{Time(a.ActualStartTime)} ({a.Type}){(a.ResourceIds == null ? string.Empty : " @" + string.Join(",", a.ResourceIds))}"))}");
        return true;
    }

    // The point of a date and time in the scheduler: in a timeline view, in the resource's row at the time's slot; else
    // in the day view layout (below the header, view header and all-day panel), right of the time ruler, in the date's column.
    private static Point PointOf(SfScheduler scheduler, DateTime time, double width, object? resourceId)
    {
        if (Tree((Element)((IContentView)scheduler).Content!).OfType<TimelineViewLayout>().SingleOrDefault() is { } timeline)
        {
            var interval = scheduler.TimelineView.TimeInterval.TotalMinutes;
            // Slots are counted from the first visible date. With StartHour 9, EndHour 17 and 30
            // minutes, 10:00 on the second date is (1·8·60 + 600 − 540) / 30 = 18.
            var slots = ((visibleDates.IndexOf(time.Date) * (scheduler.TimelineView.EndHour - scheduler.TimelineView.StartHour) * 60) + time.TimeOfDay.TotalMinutes - (scheduler.TimelineView.StartHour * 60)) / interval;
            // Without resources the single row has a null resource. Otherwise the row is matched
            // by resource Id.
            return new Point(slots * timeline.TimeIntervalSize, Top(timeline) + timeline.ResourceRows.First(row => row.Resource == null || row.Resource.Id.Equals(resourceId)).Bounds.Y);
        }

        var ruler = scheduler.DaysView.TimeRulerWidth;
        // The columns share equally the width left of the ruler.
        var columnWidth = (width - ruler) / visibleDates.Count;
        var minuteHeight = scheduler.DaysView.TimeIntervalHeight / scheduler.DaysView.TimeInterval.TotalMinutes;
        var top = Top(Tree((Element)((IContentView)scheduler).Content!).OfType<DayViewLayout>().Single());
        // With slots of 50 per hour and StartHour 0, 10:00 is 600 · 50/60 = 500 below the layout's
        // top.
        return new Point(ruler + (visibleDates.IndexOf(time.Date) * columnWidth), top + ((time.TimeOfDay.TotalMinutes - (scheduler.DaysView.StartHour * 60)) * minuteHeight));
    }

    private static IEnumerable<Element> Tree(Element element) => new[] { element }.Concat(element.LogicalChildren.SelectMany(Tree));

    // The top of a view in the scheduler's coordinates.
    private static double Top(Element view) => view is View { Parent: Element parent } shown and not SfScheduler ? shown.Y + Top(parent) : 0;

    /// <summary>
    /// DateTime.MinValue prints as "-" too, as GetPositionToDateTime returns it off the slots.
    /// </summary>
    private static string Time(DateTime? date) => date == null || date == DateTime.MinValue ? "-" : date.Value.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);

    private static string Of(SchedulerResource? resource) => resource == null ? string.Empty : $" @{resource.Name}";

    private static string Subjects(IEnumerable<object>? appointments) => appointments == null ? "-" : string.Join(", ", appointments.OfType<SchedulerAppointment>().Select(a => a.Subject));
}
