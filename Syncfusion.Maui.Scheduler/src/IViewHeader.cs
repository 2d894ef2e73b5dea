namespace Syncfusion.Maui.Scheduler
{    /// <summary>
     /// Represents the interface for scheduler view headers in the scheduler.
     /// </summary>
    internal interface IViewHeader : ISchedulerCommon, IWeekHeader
    {
        #region Properties

        /// <summary>
        /// Gets the disabled date's <see cref="SchedulerTextStyle"/>.
        /// </summary>
        /// <returns>The disabled date text style settings.</returns>
        SchedulerTextStyle DisabledDateTextStyle { get; }

        /// <summary>
        /// Gets the <see cref="SchedulerDaysView"/> settings.
        /// </summary>
        /// <returns>The scheduler days view settings.</returns>
        SchedulerDaysView? DaysView { get; }

        /// <summary>
        /// Gets the <see cref="SchedulerTimelineView"/> settings.
        /// </summary>
        /// <returns>The timeline view settings.</returns>
        SchedulerTimelineView? TimelineView { get; }

        /// <summary>
        /// Gets the <see cref="SchedulerMonthView"/> settings.
        /// </summary>
        /// <returns>The scheduler month view settings.</returns>
        SchedulerMonthView? MonthView { get; }

        #endregion
    }
}
