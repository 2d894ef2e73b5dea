using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core.Internals;
using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interface for notifying changes in the scheduler layout.
    /// </summary>
    internal interface INotifySchedulerLayout : ISchedulerView
    {
        #region Methods

        /// <summary>
        /// Updates the list of visible appointments.
        /// </summary>
        /// <param name="appointments">The list of visible appointments.</param>
        void UpdateVisibleAppointments(List<SchedulerAppointment> appointments, bool isCurrentView = false);

        /// <summary>
        /// Updates the selected date and appointment in the scheduler layout.
        /// </summary>
        /// <param name="selectedDate">The selected date.</param>
        /// <param name="appointment">The associated appointment with the scheduler layout.</param>
        /// <param name="selectedResource">The selected resource.</param>
        /// <returns>Returns true if selection update is success.</returns>
        bool UpdateSelection(DateTime? selectedDate, SchedulerAppointment? appointment = null, SchedulerResource? selectedResource = null);

        /// <summary>
        /// Update the today change information.
        /// </summary>
        void UpdateTodayTimer();

        /// <summary>
        /// Updates the view header.
        /// </summary>
        void UpdateViewHeader(bool isHeightChange);

        /// <summary>
        /// Updates the appointments drawing view.
        /// </summary>
        void InvalidateAppointmentsDraw();

        /// <summary>
        /// Updates the drawing view.
        /// </summary>
        void InvalidateDrawView(string? propertyName = null);

        /// <summary>
        /// Updates the layout of the scheduler.
        /// </summary>
        void InvalidateLayout();

        /// <summary>
        /// Updates the change of today's date.
        /// </summary>
        void UpdateTodayStyleChange();

        /// <summary>
        /// Updates the layout interaction
        /// </summary>
        void UpdateLayoutInteraction(bool showBusyIndicator);

        /// <summary>
        /// Remove the scheduler components handlers.
        /// </summary>
        void RemoveHandler();

        /// <summary>
        /// Processes the key down arguments.
        /// </summary>
        void OnKeyDown(KeyEventArgs args, DateTime oldSelectedDate, bool isAfterSwipe);

        /// <summary>
        /// Updates the scroll position on drag.
        /// </summary>
        /// <param name="autoScrollPosition">The current auto scroll position.</param>
        void UpdateScrollOnDrag(AutoScrollPosition autoScrollPosition);

        /// <summary>
        /// Gets the dragging point date based on the from the given parameters.
        /// </summary>
        /// <param name="appViewRect">The app view rect.</param>
        /// <param name="dragStartPoint">The starting drag point.</param>
        /// <param name="draggingPoint">The dragging point.</param>
        DateTime GetPositionToDateTime(Rect appViewRect, Point dragStartPoint, Point draggingPoint);

        /// <summary>
        /// Gets the auto scroll position based on the appointment view information, starting drag point and dragging point.
        /// </summary>
        /// <param name="appViewInfo">The appoinemnt view information.</param>
        /// <param name="dragStartPoint">The starting drag point.</param>
        /// <param name="draggingPoint">The dragging point.</param>
        AutoScrollPosition GetAutoScrollPosition(AppointmentViewInfo appViewInfo, Point dragStartPoint, Point draggingPoint);

        /// <summary>
        /// Updates the selection.
        /// </summary>
        /// <param name="tapPoint">The tapped point to get the datetime.</param>
        /// <param name="isTapped">IsTapped to determine whether it is single tap or doubletap.</param>
        /// <param name="tapCount">Indicates the tap count.</param>
        /// <param name="isAllday">IsAllday to determine whether it is all-day app or normal app.</param>
        void UpdateSelection(Point tapPoint, bool isTapped, int tapCount = 1, bool isAllday = false);
        #endregion
    }
}
