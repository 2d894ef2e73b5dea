namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the SchedulerReminderMapping class that allows you to map properties of the reminder data type (such as the time before start and the dismissed state) to reminder-related properties in the scheduler.
    /// </summary>
    public class SchedulerReminderMapping
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulerReminderMapping"/> class.
        /// </summary>
        public SchedulerReminderMapping()
        {
            // Both names start as empty strings, never null, until the caller assigns property
            // names from the reminder data type.
            this.TimeBeforeStart = string.Empty;
            this.IsDismissed = string.Empty;
        }

        /// <summary>
        /// Gets or sets the string value that defines the property name in the binding source that corresponds to the time before start of a reminder.
        /// </summary>
        /// <value> It accept and return <see cref="string"/> value.</value>
        public string TimeBeforeStart { get; set; }

        /// <summary>
        /// Gets or sets the string value that defines the property name in the binding source that corresponds to the dismissed state of a reminder.
        /// </summary>
        /// <value> It accept and return <see cref="string"/> value.</value>
        public string IsDismissed { get; set; }
    }
}
