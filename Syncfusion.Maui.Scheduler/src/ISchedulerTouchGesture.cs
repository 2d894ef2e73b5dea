using Microsoft.Maui.Graphics;
using System;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interface for handling touch gestures in the scheduler.
    /// </summary>
    internal interface ISchedulerTouchGesture
    {
        #region Methods
        /// <summary>
        /// Invoke Tapped Interaction CallBack.
        /// </summary>
        /// <param name="tappedEventArgs">The tapped event args.</param>
        /// <param name="isAgendaDayHeader">Specifies that the interaction triggered for agenda header or not.</param>
        void OnTappedCallBack(SchedulerTappedEventArgs tappedEventArgs, bool isAgendaDayHeader = false);

        /// <summary>
        /// Invoke Double Tapped Interaction CallBack.
        /// </summary>
        /// <param name="doubleTappedEventArgs">The double tapped event args.</param>
        void OnDoubleTappedCallBack(SchedulerDoubleTappedEventArgs doubleTappedEventArgs);

        /// <summary>
        /// Invoke Long Pressed Interaction CallBack.
        /// </summary>
        /// <param name="longPressEventArgs">The long press event args.</param>
        void OnLongPressedCallBack(SchedulerLongPressedEventArgs longPressEventArgs);

        /// <summary>
        /// Invokes view changed to notify the scheduler control to get changed.
        /// </summary>
        /// <param name="scrollOffset">The scroll offset being changed.</param>
        /// <param name="visibleDate">The current visible date.</param>
        void OnDaysViewScrolled(double scrollOffset, DateTime visibleDate);

        #endregion
    }
}
