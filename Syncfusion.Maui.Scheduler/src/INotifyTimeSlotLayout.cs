using Microsoft.Maui.Graphics;
using System;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interface for notifying changes in the time slot layout of the scheduler.
    /// </summary>
    internal interface INotifyTimeSlotLayout
    {
        #region Methods

        /// <summary>
        /// Updates the current time indicator in the time slot layout.
        /// </summary>
        void UpdateCurrentTimeIndicator();

        /// <summary>
        /// Updates the time slot count in the time slot layout.
        /// </summary>
        /// <param name="isViewChange">The value used to indicate whether the view has changed.</param>
        void UpdateTimeSlotCount(bool isViewChange = false);

        /// <summary>
        /// Updates the time regions in the time slot layout.
        /// </summary>
        void UpdateTimeRegions();

        /// <summary>
        /// Updates the scroll position in the time slot layout.
        /// </summary>
        /// <param name="displayDate">The display date.</param>
        /// <param name="scrollOffset">The vertical scroll offset.</param>
        /// <param name="timelineVerticalOffset">The timeline view vertical scroll offset.</param>
        void UpdateScrollPosition(DateTime? displayDate = default, double? scrollOffset = default, double? timelineVerticalOffset = default);

        /// <summary>
        /// Updates the scroll orientation in the time slot layout.
        /// </summary>
        void UpdateScrollOrientation();

        #endregion
    }
}
