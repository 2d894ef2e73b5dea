using System;
using System.Collections.ObjectModel;

namespace Syncfusion.Maui.Scheduler
{
    #region SchedulerInteractionEventArgs

    /// <summary>
    /// Represents the event arguments for scheduler interaction events, such as tapping or long-pressing cells.
    /// </summary>
    public class SchedulerInteractionEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the collection of appointments associated with the cell.
        /// </summary>
        public ReadOnlyCollection<object>? Appointments { get; internal set; }

        /// <summary>
        /// Gets the resource associated with the cell.
        /// </summary>
        public SchedulerResource? Resource { get; internal set; }

        /// <summary>
        /// Gets the date of the cell.
        /// </summary>
        public DateTime? Date { get; internal set; }

        /// <summary>
        /// Gets the element associated with the cell.
        /// </summary>
        public SchedulerElement? Element { get; internal set; }

        /// <summary>
        /// Gets the week number of the cell.
        /// </summary>
        public int WeekNumber { get; internal set; } = -1;
    }

    /// <summary>
    /// Represents the event arguments for the SchedulerTapped event.
    /// </summary>
    public class SchedulerTappedEventArgs : SchedulerInteractionEventArgs
    {

    }

    /// <summary>
    /// Represents the event arguments for the SchedulerDoubleTapped event.
    /// </summary>
    public class SchedulerDoubleTappedEventArgs : SchedulerInteractionEventArgs
    {

    }

    /// <summary>
    /// Represents the event arguments for the SchedulerLongPressed event.
    /// </summary>
    public class SchedulerLongPressedEventArgs : SchedulerInteractionEventArgs
    {

    }

    #endregion
}
