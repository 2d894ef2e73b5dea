using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interface for appointment view information in the scheduler.
    /// </summary>
    internal interface IAppointmentViewInfo
    {
        #region Properties

        /// <summary>
        /// Gets the Time zone information to convert date.
        /// </summary>
        /// <returns>Returns Time zone information of the appointment.</returns>
        TimeZoneInfo TimeZone { get; }

        /// <summary>
        /// Gets a value indicating whether the busy indicator must be displayed.
        /// </summary>
        /// <returns>Returns true if busy indicator is to be displayed; otherwise false.</returns>
        bool ShowBusyIndicator { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Starts the busy indicator.
        /// </summary>
        /// <param name="verticalOption">The vertical option.</param>
        /// <param name="showIndicator">If showIndicator is true, it will start the indicator.</param>
        void StartBusyIndicator(LayoutOptions? verticalOption = null, bool showIndicator = false);

        /// <summary>
        /// Stops the busy indicator display.
        /// </summary>
        void StopBusyIndicator();

        /// <summary>
        /// Determines whether the query appointments event can be raised.
        /// </summary>
        /// <returns>Returns true if the query appointments event can be raised; otherwise false.</returns>
        bool CanRaiseQueryAppointments();

        /// <summary>
        /// Determines whether the tap command can be raised.
        /// </summary>
        /// <returns>Returns true if the tap command can be raised; otherwise false.</returns>
        bool CanRaiseTapCommand();

        /// <summary>
        /// Determines whether the double-tap command can be raised.
        /// </summary>
        /// <returns>Returns true if the double-tap command can be raised; otherwise false.</returns>
        bool CanRaiseDoubleTapCommand();

        /// <summary>
        /// Determines whether the long press command can be raised.
        /// </summary>
        /// <returns>Returns true if the long press command can be raised; otherwise false.</returns>
        bool CanRaiseLongPressCommand();

        /// <summary>
        /// Determines whether the selection changed command can be raised.
        /// </summary>
        /// <returns>Returns true if the selection changed command can be raised; otherwise false.</returns>
        bool CanRaiseSelectionChangedCommand();

        /// <summary>
        /// Determines whether the view changed command can be raised.
        /// </summary>
        /// <returns>Returns true if the view changed command can be raised; otherwise false.</returns>
        bool CanRaiseViewChangedCommand();

        /// <summary>
        /// Triggers the query appointments event for the specified date.
        /// </summary>
        /// <param name="date">The date for which the query appointments event is triggered.</param>
        Task TriggerQueryAppointments(DateTime date);

        /// <summary>
        /// Triggers the tap command for the specified tapped event arguments.
        /// </summary>
        /// <param name="tappedEventArgs">The tapped event arguments.</param>
        void TriggerTapCommand(SchedulerTappedEventArgs tappedEventArgs);

        /// <summary>
        /// Triggers the double-tap command for the specified double-tap event arguments.
        /// </summary>
        /// <param name="doubleTappedEventArgs">The double-tap event arguments.</param>
        void TriggerDoubleTapCommand(SchedulerDoubleTappedEventArgs doubleTappedEventArgs);

        /// <summary>
        /// Triggers the long press command for the specified long press event arguments.
        /// </summary>
        /// <param name="longPressedEventArgs">The long press event arguments.</param>
        void TriggerLongPressCommand(SchedulerLongPressedEventArgs longPressedEventArgs);

        /// <summary>
        /// Triggers the selection changed command for the specified selection changed event arguments.
        /// </summary>
        /// <param name="selectionchangedEventArgs">The selection changed event arguments.</param>
        void TriggerSelectionChangedCommand(SchedulerSelectionChangedEventArgs selectionchangedEventArgs);
        /// <summary>
        /// Triggers the view changed command for the specified view changed event arguments.
        /// </summary>
        /// <param name="viewChangedEventArgs">The view changed event arguments.</param>
        void TriggerViewChangedCommand(SchedulerViewChangedEventArgs viewChangedEventArgs);

        /// <summary>
        /// Retrieves the appointments.
        /// </summary>
        /// <returns>Returns list of schedular appointment.</returns>
        List<SchedulerAppointment> GetAppointments();

        /// <summary>
        /// Removes the specified appointment.
        /// </summary>
        /// <param name="appointment">The appointment.</param>
        void RemoveAppointment(SchedulerAppointment appointment);

        /// <summary>
        /// Adds the specified appointment.
        /// </summary>
        /// <param name="appointment">The appointment.</param>
        /// <param name="droppingTime">The droppingtime.</param>
        /// <param name="isAllDay">The is all day.</param>
        void AddChangedOcurrenceAppointment(SchedulerAppointment appointment, DateTime droppingTime, bool isAllDay);

        /// <summary>
        /// Gets the parent appointment of the specified appointment.
        /// </summary>
        /// <param name="appointment">The appointment.</param>
        /// <returns>Returns parent appointment.</returns>
        SchedulerAppointment GetParentAppointment(SchedulerAppointment appointment);

        #endregion
    }
}
