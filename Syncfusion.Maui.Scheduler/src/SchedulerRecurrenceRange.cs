namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the recurrence range for <see cref="SchedulerAppointment"/>.
    /// </summary>
    public enum SchedulerRecurrenceRange
    {
        /// <summary>
        /// Indicates a recurrence appointment never ends.
        /// </summary>
        NoEndDate = 1,

        /// <summary>
        /// Indicates the recurrence patten end in specified date.
        /// </summary>
        EndDate = 0,

        /// <summary>
        /// Indicates the recurrence pattern end in the specified numbers of occurrence.
        /// </summary>
        Count = 2,
    }
}
