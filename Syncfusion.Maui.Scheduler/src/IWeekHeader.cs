namespace Syncfusion.Maui.Scheduler
{    /// <summary>
     /// Represents the interface for week headers in the scheduler.
     /// </summary>
    internal interface IWeekHeader
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether determines if the scheduler must show the weeknumber.
        /// </summary>
        /// <returns>Returns true if need to show week number view; otherwise false.</returns>
        bool ShowWeekNumber { get; }

        /// <summary>
        /// Gets the week nubmer's <see cref="SchedulerWeekNumberStyle"/>.
        /// </summary>
        /// <returns>The scheduler week number style settings.</returns>
        SchedulerWeekNumberStyle WeekNumberStyle { get; }
        #endregion
    }
}
