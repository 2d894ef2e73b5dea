using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interface for interaction information in the scheduler.
    /// </summary>
    internal interface IInteractionInfo
    {
        #region Properties

        /// <summary>
        /// Gets the text style of the appointment.
        /// </summary>
        SchedulerTextStyle AppointmentTextStyle { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Triggers the scheduler interaction event on the specified date.
        /// </summary>
        /// <param name="element">The scheduler interaction element.</param>
        /// <param name="selectedDate">The selected date.</param>
        /// <param name="isTapped">If set to <c>true</c> tap interaction; otherwise double tap interaction.</param>
        /// <param name="appointments">The appointments collection.</param>
        /// <param name="tapCount">The tap count.</param>
        /// <param name="selectedResource">The selected resource.</param>
        /// <param name="isAgendaDayHeader">Specifies that the interaction triggered for agenda header or not.</param>
        /// <param name="isKeyNavigation">Specifies that the interaction triggered for keyboard or not.</param>
        /// <param name="weekNumber">The week number number to arrange the week number in month view correctly.</param>
        void TriggerSchedulerInteractionEvent(bool isTapped, int tapCount, DateTime? selectedDate, SchedulerElement element, List<object> appointments = null, bool isAgendaDayHeader = false, SchedulerResource? selectedResource = null, bool isKeyNavigation = false, int weekNumber = -1);

        /// <summary>
        /// Determines whether the scheduler view can be highlighted on interaction.
        /// </summary>
        /// <returns>True if can raise interaction.</returns>
        bool CanHighlightView();

        #endregion
    }
}
