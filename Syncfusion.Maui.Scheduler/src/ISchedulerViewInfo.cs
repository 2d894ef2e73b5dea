using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interface for scheduler view information in the scheduler.
    /// </summary>
    internal interface ISchedulerViewInfo : IViewHeader, ISchedulerCommon, IWeekHeader, IDragAndDropInfo, IReminderInfo, IHeader, ISchedulerTouchGesture, IAppointmentViewInfo, IInteractionInfo, IResourceViewInfo, ISchedulerKeyListener
    {
        #region Properties

        /// <summary>
        /// Gets the selected date.
        /// </summary>
        /// <returns>Returns the selected date and time.</returns>
        DateTime? SelectedDate { get; }

        /// <summary>
        /// Gets the cell selection view.
        /// </summary>
        /// <returns>Returns the cell selection view.</returns>
        SchedulerCellSelectionView CellSelectionView { get; }

        /// <summary>
        /// Gets the background color of the selected cell.
        /// </summary>
        /// <returns>Returns the selected cell's color.</returns>
        Brush SelectedCellBackground { get; }

        /// <summary>
        /// Gets the disabled date background color.
        /// </summary>
        /// <returns>Returns the disabled date's color.</returns>
        Brush DisabledDateBackground { get; }

        /// <summary>
        /// Gets the background color of the selected appointment.
        /// </summary>
        /// <returns>Returns the selected appointment background color.</returns>
        Brush SelectedAppointmentBackground { get; }

        /// <summary>
        /// Gets the appointment indicator color in month view cell.
        /// </summary>
        /// <returns>Returns the appointment indicator color in month view cell.</returns>
        Color MoreAppointmentIndicatorColor { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Get the visbiles appointments based on the timezone.
        /// </summary>
        /// <param name="visibleDates">The visible date.</param>
        /// <returns>Returns list of schedular appointment.</returns>
        List<SchedulerAppointment> GetVisibleAppointments(List<DateTime> visibleDates);

        /// <summary>
        /// Update the week number view based on the scheduler current view and week nuber settings.
        /// </summary>
        void UpdateWeekNumberView();

        /// <summary>
        /// Update the cell selection based on the interaction in the scheduler.
        /// </summary>
        /// <param name="tapPoint">The tapped point.</param>
        /// <param name="isTapped">To determine whether it is single tap or double tapped.</param>
        /// <param name="tapCount">The tap count.</param>
        /// <param name="isAllday">To determine the selction was added in allday or normal app in day view header.</param>
        void UpdateTimeSlotSelection(Point tapPoint, bool isTapped, int tapCount = 1, bool isAllday = false);
        #endregion
    }
}
