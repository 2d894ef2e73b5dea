using System;
using System.Collections.ObjectModel;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the EventArgs passed through the QueryAppointments event.
    /// </summary>
    public class SchedulerQueryAppointmentsEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the visible dates in the scheduler view.
        /// </summary>
        public ReadOnlyCollection<DateTime> VisibleDates { get; internal set; }
    }
}
