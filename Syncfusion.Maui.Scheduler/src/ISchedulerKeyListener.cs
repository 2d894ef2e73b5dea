using Syncfusion.Maui.Core.Internals;
using System;

namespace Syncfusion.Maui.Scheduler
{    /// <summary>
     /// Represents the key listener for the scheduler.
     /// </summary>
    internal interface ISchedulerKeyListener
    {
        #region Methods
        /// <summary>
        /// To cancel the swip animation since to avoid the animation overlapping.
        /// </summary>
        void SwipeOnKeyNavigation(KeyEventArgs args, DateTime selectedDateTime);

        /// <summary>
        /// Process the key down action performed by the end-user.
        /// </summary>
        /// <param name="args">The arguments of key pressed.</param>
        void ProcessKeyDown(KeyEventArgs args);

        /// <summary>
        /// Removes the header button focus.
        /// </summary>
        void RemoveHeaderButtonFocus();
        #endregion
    }
}
