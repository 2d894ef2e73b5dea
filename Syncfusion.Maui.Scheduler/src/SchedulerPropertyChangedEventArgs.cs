using System.ComponentModel;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the SchedulerPropertyChangedEventArgs that defines the Old value.
    /// </summary>
    internal class SchedulerPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating the old value.
        /// </summary>
        /// <value>It holds the <see cref="object"/> value.</value>
        internal object? OldValue { get; set; }

        #endregion

        /// <summary>
        /// Initializes  a new instance the <see cref="SchedulerPropertyChangedEventArgs"/> class.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        internal SchedulerPropertyChangedEventArgs(string? propertyName)
            : base(propertyName)
        {
        }
    }
}
