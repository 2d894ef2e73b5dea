using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using System.Collections.Generic;
using System;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interface for scheduler views in the scheduler.
    /// </summary>
    internal interface ISchedulerView
    {
        #region Properties

        /// <summary>
        /// Gets the collection of <see cref="DateTime"/> periods in current view.
        /// </summary>
        /// <returns>A collection of date time periods.</returns>
        List<DateTime> VisibleDates { get; }

        /// <summary>
        /// Gets the <see cref="ISchedulerViewInfo"/> associated with the scheduler.
        /// </summary>
        /// <returns>Returns the scheduler view information.</returns>
        ISchedulerViewInfo SchedulerViewInfo { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Update the visble date change.
        /// </summary>
        /// <param name="visibleDates">The changed visible dates.</param>
        void UpdateVisibleDatesChange(List<DateTime> visibleDates, bool isCurrentView = false);

        /// <summary>
        /// Update the disabled dates change.
        /// </summary>
        /// <param name="disabledDates">The changed disabled dates.</param>
        void UpdateDisabledDatesChange(List<DateTime> disabledDates);

        #endregion
    }
}
