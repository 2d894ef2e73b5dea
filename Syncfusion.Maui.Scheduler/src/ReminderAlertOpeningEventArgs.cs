using System;
using System.Collections.ObjectModel;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Defines the information relevant to the ReminderAlertOpening event.
    /// </summary>
    public class ReminderAlertOpeningEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the reminders that are currently active.
        /// </summary>
        /// <value>The default value is <see langword="null" />.</value>
        public ReadOnlyCollection<SchedulerReminder>? Reminders { get; internal set; }
    }
}
