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
        this.EndDrag();
        var dragStartingEventArgs = new AppointmentDragStartingEventArgs() { Appointment = appointment, Resource = this.dragAndDropInfo.GetPositionToResource(point)! };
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

        this.dragAppointmentView?.UpdatePosition(this.appointmentRect.X + point.X - this.dragStartPoint.X, this.appointmentRect.Y + point.Y - this.dragStartPoint.Y);
        var dragOverEventArgs = new AppointmentDragOverEventArgs() { Appointment = this.appointment, DragPoint = point, DragTime = this.dragAndDropInfo.GetPositionToDateTime(this.appointmentRect, this.dragStartPoint, point), DragResource = this.dragAndDropInfo.GetPositionToResource(point) };
        this.dragAndDropInfo.RaiseAppointmentDragOverEvent(dragOverEventArgs);
    }

    /// <summary>
    /// Drops the dragged appointment at the point: raises AppointmentDrop and, unless cancelled, moves the appointment to the drop time.
    /// </summary>
    internal void Drop(Point point)
    {
        var appointment = this.appointment;
        var (dropTime, dragStartPoint) = (this.dragAndDropInfo.GetPositionToDateTime(this.appointmentRect, this.dragStartPoint, point), this.dragStartPoint);
        this.EndDrag();
        if (appointment == null || dropTime == DateTime.MinValue)
        {
            return;
        }

        var dropEventArgs = new AppointmentDropEventArgs() { Appointment = appointment, DropTime = dropTime, SourceResource = this.dragAndDropInfo.GetPositionToResource(dragStartPoint), TargetResource = this.dragAndDropInfo.GetPositionToResource(point) };
        this.dragAndDropInfo.RaiseAppointmentDropEvent(dropEventArgs);
        dropTime = dropEventArgs.DropTime;
        if (dropEventArgs.Cancel || !SelectionHelper.CanSelectTimeSlot(dropTime, this.dragAndDropInfo.GetDisabledDates(), this.dragAndDropInfo.MinimumDateTime, this.dragAndDropInfo.MaximumDateTime, this.dragAndDropInfo.View, null))
        {
            return;
        }

        // dropped on another resource row: the appointment (or the changed occurrence made of it) moves from the source resource to it
        if (dropEventArgs.TargetResource != null && dropEventArgs.TargetResource != dropEventArgs.SourceResource)
        {
            appointment.ResourceIds = new ObservableCollection<object>((appointment.ResourceIds ?? new ObservableCollection<object>()).Where(id => dropEventArgs.SourceResource == null || !id.Equals(dropEventArgs.SourceResource.Id)).Append(dropEventArgs.TargetResource.Id));
        }

        if (appointment.Type == SchedulerAppointmentType.Occurrence || appointment.Type == SchedulerAppointmentType.Pattern)
        {
            this.dragAndDropInfo.AddChangedOcurrenceAppointment(appointment, dropTime, appointment.IsAllDay);
            return;
        }

        var duration = appointment.ActualEndTime - appointment.ActualStartTime;
        var timeZone = this.dragAndDropInfo.SchedulerTimeZoneInfo;
        appointment.StartTime = appointment.IsAllDay ? dropTime : AppointmentHelper.ConvertTimeToSchedulerTimeZone(dropTime, appointment.StartTimeZone, timeZone);
        appointment.EndTime = appointment.IsAllDay ? dropTime.Add(duration) : AppointmentHelper.ConvertTimeToSchedulerTimeZone(dropTime.Add(duration), appointment.EndTimeZone, timeZone);

        // a business object takes the times through its mapping
        foreach (var propertyName in new[] { nameof(SchedulerAppointment.StartTime), nameof(SchedulerAppointment.EndTime) })
        {
            if (appointment.DataItem != null && this.dragAndDropInfo.PropertyInfoCache != null && this.dragAndDropInfo.PropertyInfoCache.TryGetValue(propertyName, out var propertyInfo))
            {
                propertyInfo.ObjectInfo?.SetValue(appointment.DataItem, propertyInfo.AppointmentInfo.GetValue(appointment)!);
            }
        }
    }

    /// <summary>
    /// Ends the drag: removes the dragged appointment's preview.
    /// </summary>
    internal void EndDrag()
    {
        if (this.dragAppointmentView != null)
        {
            this.dragAndDropInfo.RemoveDraggableAppointmentView(this.dragAppointmentView);
        }

        this.dragAppointmentView = null;
        this.appointment = null;
        this.IsAppointmentDragging = false;
    }
}
