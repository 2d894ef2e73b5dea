namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Options to represent the grouping type to the scheduler.
    /// </summary>
    internal enum SchedulerResourceGroupType
    {
        /// <summary>
        /// To group the scheduler by resource.
        /// </summary>
        Resource,

        /// <summary>
        /// To group the scheduler by date.
        /// </summary>
        Date,
    }
}
