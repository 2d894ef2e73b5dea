using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The interaction of the view layout: a tap, double tap or long press selects the time slot or appointment at
/// its point through the scheduler, a long press on an appointment starts its drag (moved and dropped by the
/// finger), and the keys pressed on the scheduler go to the scheduler's key processing.
/// </summary>
internal partial class CustomScrollLayout : ITapGestureListener, IDoubleTapGestureListener, ILongPressGestureListener, ITouchListener, IKeyboardListener
{
    /// <summary>
    /// Gets the date and time of a drag position in the view (<see cref="DateTime.MinValue"/> off the time slots).
    /// </summary>
    internal DateTime GetPositionToDateTime(Rect appViewRect, Point dragStartPoint, Point draggingPoint)
    {
        // The timeline layout is asked only when there is no day view layout. MinValue is returned
        // when neither exists.
        return this.dayViewLayout?.GetPositionToDateTime(appViewRect, dragStartPoint, draggingPoint) ?? this.timelineViewLayout?.GetPositionToDateTime(appViewRect, dragStartPoint, draggingPoint) ?? DateTime.MinValue;
    }

    /// <summary>
    /// Gets the resource of the timeline resource row at the height of the point (null without resource rows).
    /// </summary>
    internal SchedulerResource? GetPositionToResource(Point point)
    {
        // The Y is made relative to the timeline layout. Rows are top-inclusive and
        // bottom-exclusive, so a shared edge belongs to the lower row.
        return this.timelineViewLayout?.ResourceRows.FirstOrDefault(row => point.Y - this.timelineViewLayout.Y >= row.Bounds.Top && point.Y - this.timelineViewLayout.Y < row.Bounds.Bottom).Resource;
    }

    void ITapGestureListener.OnTap(TapEventArgs e)
    {
        ((ISchedulerViewInfo)this.scheduler).UpdateTimeSlotSelection(e.TapPoint, true, e.TapCount);
    }

    /// <summary>
    /// The tap count is fixed at 2 here.
    /// </summary>
    void IDoubleTapGestureListener.OnDoubleTap(TapEventArgs e)
    {
        ((ISchedulerViewInfo)this.scheduler).UpdateTimeSlotSelection(e.TapPoint, true, 2);
    }

    /// <summary>
    /// A long press selects without a tap count, then looks for an appointment to drag.
    /// </summary>
    void ILongPressGestureListener.OnLongPress(LongPressEventArgs e)
    {
        ((ISchedulerViewInfo)this.scheduler).UpdateTimeSlotSelection(e.TouchPoint, false);
        SchedulerAppointment? appointment = null;
        // The day view takes its own converted point, while the timeline point is made relative by
        // subtracting the layout's X and Y.
        var appointmentRects = this.dayViewLayout?.GetAppointmentViewRects(this.ToDayViewPoint(e.TouchPoint), out appointment);
        var timelineInfo = this.timelineViewLayout?.GetAppointmentViewInfo(new Point(e.TouchPoint.X - this.timelineViewLayout.X, e.TouchPoint.Y - this.timelineViewLayout.Y));
        // A timeline hit replaces the day view result with its single rect.
        if (timelineInfo != null)
        {
            (appointment, appointmentRects) = (timelineInfo.Appointment, new List<Rect>() { timelineInfo.AppointmentViewRect });
        }

        // The first rect is the drag origin, so an empty list starts no drag.
        if (appointment != null && appointmentRects != null && appointmentRects.Count > 0)
        {
            ((IDragAndDropInfo)this.scheduler).DragAndDropController?.StartDrag(appointment, appointmentRects[0], e.TouchPoint);
        }
    }

    void ITouchListener.OnTouch(PointerEventArgs e)
    {
        var dragAndDropController = ((IDragAndDropInfo)this.scheduler).DragAndDropController;
        // Touches are ignored unless an appointment drag is in progress. Pressed and other actions
        // also do nothing.
        if (!AppointmentsViewHelper.IsAppointmentDragging(dragAndDropController))
        {
            return;
        }

        if (e.Action == PointerActions.Moved)
        {
            dragAndDropController.Drag(e.TouchPoint);
        }
        else if (e.Action == PointerActions.Released)
        {
            dragAndDropController.Drop(e.TouchPoint);
        }
        else if (e.Action == PointerActions.Cancelled)
        {
            // A cancel ends the drag without dropping.
            dragAndDropController.EndDrag();
        }
    }

    void IKeyboardListener.OnKeyDown(KeyEventArgs args)
    {
        ((ISchedulerKeyListener)this.scheduler).ProcessKeyDown(args);
    }

    void IKeyboardListener.OnKeyUp(KeyEventArgs args)
    {
    }

    /// <summary>
    /// Takes the gestures on the view and the keys pressed on the scheduler.
    /// </summary>
    private void AddInteractionListeners()
    {
        // One registration covers tap, double tap and long press, since this class implements all
        // three.
        this.AddGestureListener(this);
        this.AddTouchListener(this);
        // Keys are taken on the scheduler, not on this layout.
        this.scheduler.AddKeyboardListener(this);
    }
}
