using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interface that provides information about the scheduler, including view headers, common properties, week headers, drag and drop, reminders, headers, touch gestures, appointment view, interaction, resource view, and key listener.
    /// </summary>
    /// <seealso cref="IViewHeader" />
    /// <seealso cref="ISchedulerCommon" />
    /// <seealso cref="IWeekHeader" />
    /// <seealso cref="IDragAndDropInfo" />
    /// <seealso cref="IReminderInfo" />
    /// <seealso cref="IHeader" />
    /// <seealso cref="ISchedulerTouchGesture" />
    /// <seealso cref="IAppointmentViewInfo" />
    /// <seealso cref="IInteractionInfo" />
    /// <seealso cref="IResourceViewInfo" />
    /// <seealso cref="ISchedulerKeyListener" />
    internal interface IScheduler : ISchedulerViewInfo
    {
        #region Methods
        /// <summary>
        /// Updates the visible dates.
        /// </summary>
        /// <param name="visibleDates">The visible dates.</param>
        /// <param name="previousVisibleDate">The previous visible date.</param>
        /// <param name="previousScheduleView">The previous schedule view.</param>
        /// <param name="nextViewVisibleDates">The next view visible dates.</param>
        /// <param name="previousViewVisibleDates">The previous view visible dates.</param>
        void UpdateVisibleDates(List<DateTime> visibleDates, List<DateTime> previousVisibleDate, SchedulerView previousScheduleView, List<DateTime> nextViewVisibleDates, List<DateTime> previousViewVisibleDates);

        /// <summary>
        /// Updates the visibles appointments.
        /// </summary>
        void UpdateVisibleAppointment();

        /// <summary>
        /// Checks where the View allow the interaction or not when the view have disabled dates.
        /// </summary>
        /// <param name="date">The date time.</param>
        /// <returns>Returns boolean value.</returns>
        bool IsSelectableDayPredicate(DateTime date);
        #endregion
    }
}
