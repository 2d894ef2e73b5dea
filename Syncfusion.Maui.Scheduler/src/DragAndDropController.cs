using System.Collections.ObjectModel;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// Drags an appointment to another time: started on the appointment (AppointmentDragStarting, which can cancel it),
/// followed while the finger moves (AppointmentDragOver with the time under the appointment) and dropped
/// (AppointmentDrop, which can cancel it), when the appointment (its business object too, or for an occurrence
/// a changed occurrence) takes the dropped time if that time can be selected.
/// </summary>
internal class DragAndDropController
{
    private readonly IDragAndDropInfo dragAndDropInfo;
    private SchedulerAppointment? appointment;
    private Rect appointmentRect;
    private Point dragStartPoint;
    private DragAppointmentView? dragAppointmentView;

    /// <summary>
    /// Initializes a new instance of the <see cref="DragAndDropController"/> class.
    /// </summary>
    internal DragAndDropController(IDragAndDropInfo dragAndDropInfo)
    {
        this.dragAndDropInfo = dragAndDropInfo;
    }

    /// <summary>
    /// Gets a value indicating whether an appointment is being dragged.
    /// </summary>
    internal bool IsAppointmentDragging { get; private set; }

    /// <summary>
    /// Starts the drag of the appointment shown in the rectangle, held at the point, unless AppointmentDragStarting cancels it.
    /// </summary>
    internal void StartDrag(SchedulerAppointment appointment, Rect appointmentRect, Point point)
    {
        // Any earlier drag is ended first, so its preview is gone even if AppointmentDragStarting
        // cancels this one, and no drag is left active after a cancel.
        this.EndDrag();
        // Resource is the resource row under the held point, and is null when there are no
        // resource rows.
        var dragStartingEventArgs = new AppointmentDragStartingEventArgs() { Appointment = appointment, Resource = this.GetPositionToResource(point)! };
        this.dragAndDropInfo.RaiseAppointmentDragStartingEvent(dragStartingEventArgs);
        if (dragStartingEventArgs.Cancel)
        {
            return;
        }

        this.appointment = appointment;
        this.appointmentRect = appointmentRect;
        this.dragStartPoint = point;
        this.dragAppointmentView = new DragAppointmentView(appointment);
        this.dragAndDropInfo.AddDraggableAppointmentView(this.dragAppointmentView);
        this.IsAppointmentDragging = true;
    }

    /// <summary>
    /// Moves the dragged appointment to the point and raises AppointmentDragOver with the time it is over.
    /// </summary>
    internal void Drag(Point point)
    {
        if (this.appointment == null)
        {
            return;
        }

        // The preview keeps the finger's offset inside the appointment. For example, with the
        // rectangle at X 100, a start point at X 120 and the finger at X 150, the preview goes to
        // X 130, moved by the same 30 as the finger.
        this.dragAppointmentView?.UpdatePosition(this.appointmentRect.X + point.X - this.dragStartPoint.X, this.appointmentRect.Y + point.Y - this.dragStartPoint.Y);
        var dragOverEventArgs = new AppointmentDragOverEventArgs() { Appointment = this.appointment, DragPoint = point, DragTime = this.GetPositionToDateTime(this.appointment, point), DragResource = this.GetPositionToResource(point) };
        this.dragAndDropInfo.RaiseAppointmentDragOverEvent(dragOverEventArgs);
    }

    /// <summary>
    /// Drops the dragged appointment at the point: raises AppointmentDrop and, unless cancelled, moves the appointment to the drop time.
    /// </summary>
    internal void Drop(Point point)
    {
        // The appointment is copied before EndDrag clears it. The drag ends even when the drop is
        // refused below.
        var appointment = this.appointment;
        var (dropTime, dragStartPoint) = (this.GetPositionToDateTime(appointment, point), this.dragStartPoint);
        this.EndDrag();
        // DateTime.MinValue means there is no time under the point, so nothing is moved.
        if (appointment == null || dropTime == DateTime.MinValue)
        {
            return;
        }

        var dropEventArgs = new AppointmentDropEventArgs() { Appointment = appointment, DropTime = dropTime, SourceResource = this.GetPositionToResource(dragStartPoint), TargetResource = this.GetPositionToResource(point) };
        this.dragAndDropInfo.RaiseAppointmentDropEvent(dropEventArgs);
        // A handler may change DropTime. The changed time is the one checked and applied.
        dropTime = dropEventArgs.DropTime;
        if (dropEventArgs.Cancel || !SelectionHelper.CanSelectTimeSlot(dropTime, this.dragAndDropInfo.GetDisabledDates(), this.dragAndDropInfo.MinimumDateTime, this.dragAndDropInfo.MaximumDateTime, this.dragAndDropInfo.View, null))
        {
            return;
        }

        // dropped on another resource row: the appointment (or the changed occurrence made of it) moves from the source resource to it
        if (dropEventArgs.TargetResource != null && dropEventArgs.TargetResource != dropEventArgs.SourceResource)
        {
            // The source resource id is swapped for the target's. For example, ids [A, B] with
            // source A and target C become [B, C]. Distinct keeps the target only once if it was
            // already there.
            appointment.ResourceIds = new ObservableCollection<object>((appointment.ResourceIds ?? new ObservableCollection<object>()).Where(id => dropEventArgs.SourceResource == null || !id.Equals(dropEventArgs.SourceResource.Id)).Append(dropEventArgs.TargetResource.Id).Distinct());

            // a business object keeps its resource ids in its own list, which the mapping names
            if (appointment.DataItem != null && this.dragAndDropInfo.PropertyInfoCache != null && this.dragAndDropInfo.PropertyInfoCache.TryGetValue(nameof(SchedulerAppointment.ResourceIds), out var resourceInfo) && resourceInfo.ObjectInfo?.GetValue(appointment.DataItem) is System.Collections.IList ids)
            {
                // The business object's own list is cleared and refilled rather than replaced, so
                // the object keeps the same list instance.
                ids.Clear();
                foreach (var id in appointment.ResourceIds)
                {
                    ids.Add(id);
                }
            }
        }

        // Occurrences and patterns are not moved themselves. A changed occurrence is made at the
        // drop time, and the series' start and end stay as they are.
        if (appointment.Type == SchedulerAppointmentType.Occurrence || appointment.Type == SchedulerAppointmentType.Pattern)
        {
            this.dragAndDropInfo.AddChangedOcurrenceAppointment(appointment, dropTime, appointment.IsAllDay);
            return;
        }

        // The duration is kept. For example, 9:00–10:30 dropped at 14:00 becomes 14:00–15:30.
        var duration = appointment.ActualEndTime - appointment.ActualStartTime;
        var timeZone = this.dragAndDropInfo.SchedulerTimeZoneInfo;
        // All-day times are taken as they are. Other times are converted using the appointment's
        // start or end time zone and the scheduler's time zone.
        appointment.StartTime = appointment.IsAllDay ? dropTime : AppointmentHelper.ConvertTimeToSchedulerTimeZone(dropTime, appointment.StartTimeZone, timeZone);
        appointment.EndTime = appointment.IsAllDay ? dropTime.Add(duration) : AppointmentHelper.ConvertTimeToSchedulerTimeZone(dropTime.Add(duration), appointment.EndTimeZone, timeZone);

        // a business object takes the times through its mapping
        foreach (var propertyName in new[] { nameof(SchedulerAppointment.StartTime), nameof(SchedulerAppointment.EndTime) })
        {
            if (appointment.DataItem != null && this.dragAndDropInfo.PropertyInfoCache != null && this.dragAndDropInfo.PropertyInfoCache.TryGetValue(propertyName, out var propertyInfo))
            {
                // The value is read back from the appointment after it was set above, so the
                // object gets the same time the appointment holds.
                propertyInfo.ObjectInfo?.SetValue(appointment.DataItem, propertyInfo.AppointmentInfo.GetValue(appointment)!);
            }
        }
    }

    /// <summary>
    /// Gets the date and time the dragged appointment would start at; the timeline month's cells are days, so there it keeps its time of day.
    /// </summary>
    private DateTime GetPositionToDateTime(SchedulerAppointment? appointment, Point point)
    {
        var dateTime = this.dragAndDropInfo.GetPositionToDateTime(this.appointmentRect, this.dragStartPoint, point);
        // For example, in TimelineMonth a drop on the 5th's day cell gives that date. An
        // appointment starting at 9:30 then starts on the 5th at 9:30.
        return appointment != null && dateTime != DateTime.MinValue && this.dragAndDropInfo.View == SchedulerView.TimelineMonth ? dateTime.Date.Add(appointment.ActualStartTime.TimeOfDay) : dateTime;
    }

    /// <summary>
    /// Gets the resource of the timeline resource row at the point (null without resource rows).
    /// </summary>
    private SchedulerResource? GetPositionToResource(Point point) => (this.dragAndDropInfo as SfScheduler)?.GetPositionToResource(point);

    /// <summary>
    /// Ends the drag: removes the dragged appointment's preview.
    /// </summary>
    internal void EndDrag()
    {
        // The preview is only removed if a drag added one, since a cancelled start never creates
        // it.
        if (this.dragAppointmentView != null)
        {
            this.dragAndDropInfo.RemoveDraggableAppointmentView(this.dragAppointmentView);
        }

        this.dragAppointmentView = null;
        this.appointment = null;
        this.IsAppointmentDragging = false;
    }
}
