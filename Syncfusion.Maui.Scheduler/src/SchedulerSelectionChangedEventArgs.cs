using System;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Defines the information relevant to the SelectionChanged event.
    /// </summary>
    public class SchedulerSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the new value.
        /// </summary>
        /// <value>The default value is <see langword="null"/>.</value>
        public DateTime? NewValue { get; internal set; }

        /// <summary>
        /// Gets the old value.
        /// </summary>
        /// <value>The default value is <see langword="null"/>.</value>
        public DateTime? OldValue { get; internal set; }

        /// <summary>
        /// Gets the old resource.
        /// </summary>
        /// <value>The default value is <see langword="null"/>.</value>
        public SchedulerResource? OldResource { get; internal set; }

        /// <summary>
        /// Gets the new resource.
        /// </summary>
        /// <value>The default value is <see langword="null"/>.</value>
        public SchedulerResource? NewResource { get; internal set; }

    }
}
