namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the views in scheduler control.
    /// </summary>
    public enum SchedulerView
    {
        /// <summary>
        /// The scheduler default view.
        /// </summary>
        Day,

        /// <summary>
        /// The scheduler view is week.
        /// </summary>
        Week,

        /// <summary>
        /// The scheduler view is work week.
        /// </summary>
        WorkWeek,

        /// <summary>
        /// The scheduler view is month.
        /// </summary>
        Month,

        /// <summary>
        /// The scheduler view is timeline day.
        /// </summary>
        TimelineDay,

        /// <summary>
        /// The scheduler view is timeline week.
        /// </summary>
        TimelineWeek,

        /// <summary>
        /// The scheduler view is timeline work week.
        /// </summary>
        TimelineWorkWeek,

        /// <summary>
        /// The scheduler view is timeline month.
        /// </summary>
        TimelineMonth,

        /// <summary>
        /// The scheduler view is agenda.
        /// </summary>
        Agenda,
    }
}
