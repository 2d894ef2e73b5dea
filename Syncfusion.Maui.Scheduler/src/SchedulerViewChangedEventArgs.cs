using System;
using System.Collections.ObjectModel;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Defines the information relevant to the ViewChanged event.
    /// </summary>
    public class SchedulerViewChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the new visible dates.
        /// </summary>
        /// <value>The default value is <see langword="null"/>.</value>
        public ReadOnlyCollection<DateTime> NewVisibleDates { get; internal set; }

        /// <summary>
        /// Gets the old visible dates.
        /// </summary>
        /// <value>The default value is <see langword="null"/>.</value>
        public ReadOnlyCollection<DateTime> OldVisibleDates { get; internal set; }

        /// <summary>
        /// Gets the new scheduler view.
        /// </summary>
        /// <value>The default value is <see langword="null"/>.</value>
        public SchedulerView NewView { get; internal set; }

        /// <summary>
        /// Gets the old scheduler view.
        /// </summary>
        /// <value>The default value is <see langword="null"/>.</value>
        public SchedulerView OldView { get; internal set; }
    }
}
