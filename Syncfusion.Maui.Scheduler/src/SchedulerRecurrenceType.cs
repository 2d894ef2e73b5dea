namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Defines the available types for a recurring appointment in the scheduler.
    /// </summary>
    public enum SchedulerRecurrenceType
    {
        /// <summary>
        /// Defines a daily recurrence.
        /// </summary>
        Daily,

        /// <summary>
        /// Defines a weekly recurrence.
        /// </summary>
        Weekly,

        /// <summary>
        /// Defines a monthly recurrence.
        /// </summary>
        Monthly,

        /// <summary>
        /// Defines a Yearly recurrence.
        /// </summary>
        Yearly,
    }
}
