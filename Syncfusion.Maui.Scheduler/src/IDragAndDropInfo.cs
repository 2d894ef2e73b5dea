using Microsoft.Maui.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interface for managing drag and drop functionality in the scheduler.
    /// </summary>
    internal interface IDragAndDropInfo : IReminderInfo, IHeader, ISchedulerTouchGesture, ISchedulerCommon, IWeekHeader, IAppointmentViewInfo
    {
        #region Properties

        /// <summary>
        /// Gets the <see cref="DragAndDropController"/>.
        /// </summary>
        /// <returns>Returns the drag and drop controller.</returns>
        DragAndDropController DragAndDropController { get; }

        /// <summary>
        /// Gets the <see cref="DragDropSettings"/>.
        /// </summary>
        /// <returns>Returns the drag and drop settings.</returns>
        DragDropSettings DragDropSettings { get; }

        /// <summary>
        /// Gets the platform view.
        /// </summary>
        /// <returns>Returns the platform view.</returns>
        object PlatformView { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Raises the appointment drag starting event.
        /// </summary>
        /// <param name="dragStartingEventArgs">The drag starting event arguments.</param>
        void RaiseAppointmentDragStartingEvent(AppointmentDragStartingEventArgs dragStartingEventArgs);

        /// <summary>
        /// Raises the appointment drag over event.
        /// </summary>
        /// <param name="dragOverEventArgs">The drag over event arguments.</param>
        void RaiseAppointmentDragOverEvent(AppointmentDragOverEventArgs dragOverEventArgs);

        /// <summary>
        /// Raises the appointment drop event.
        /// </summary>
        /// <param name="dropEventArgs">The drop event arguments.</param>
        void RaiseAppointmentDropEvent(AppointmentDropEventArgs dropEventArgs);

        /// <summary>
        /// Updates the scroll position on drag.
        /// </summary>
        /// <param name="autoScrollPosition">The current auto scroll position.</param>
        void UpdateScrollOnDrag(AutoScrollPosition autoScrollPosition);

        /// <summary>
        /// Gets the all-day height based on the allday appointment dragging state.
        /// </summary>
        /// <param name="isAllDayAppDragged">If set to true, it indicates that the allday appointment is being dragged.</param>
        double GetAllDayHeight(bool isAllDayAppDragged);

        /// <summary>
        /// Gets the list of disabled dates in the scheduler.
        /// </summary>
        /// <returns>Returns the list of DateTime.</returns>
        List<DateTime> GetDisabledDates();

        /// <summary>
        /// Gets the auto scroll position based on the appointment view information, starting drag point and dragging point.
        /// </summary>
        /// <param name="appViewInfo">The appoinemnt view information.</param>
        /// <param name="dragStartPoint">The starting drag point.</param>
        /// <param name="draggingPoint">The dragging point.</param>
        AutoScrollPosition GetAutoScrollPosition(AppointmentViewInfo appViewInfo, Point dragStartPoint, Point draggingPoint);

        /// <summary>
        /// Gets the dragging point date based on the from the given parameters.
        /// </summary>
        /// <param name="appViewRect">The app view rect.</param>
        /// <param name="dragStartPoint">The starting drag point.</param>
        /// <param name="draggingPoint">The dragging point.</param>
        DateTime GetPositionToDateTime(Rect appViewRect, Point dragStartPoint, Point draggingPoint);

        /// <summary>
        /// Adds the draggable appointment view to the scheduler.
        /// </summary>
        /// <param name="popupView">The popup view of the appointment to be added.</param>
        void AddDraggableAppointmentView(DragAppointmentView popupView);

        /// <summary>
        /// Removes the draggable appointment view from the scheduler.
        /// </summary>
        /// <param name="popupView">The popup view of the appointment to be removed.</param>
        void RemoveDraggableAppointmentView(DragAppointmentView popupView);

        #endregion
    }
}
