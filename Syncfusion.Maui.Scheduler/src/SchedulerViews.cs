namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the views in scheduler control.
    /// </summary>
    [System.Flags]
    public enum SchedulerViews
    {
        /// <summary>
        /// The scheduler default view.
        /// </summary>
        Default = 1 << 0,
        /// <summary>
        /// The scheduler view is day.
        /// </summary>
        Day = 1 << 1,
        /// <summary>
        /// The scheduler view is week.
        /// </summary>
        Week = 1 << 2,

        /// <summary>
        /// The scheduler view is work week.
        /// </summary>
        WorkWeek = 1 << 3,

        /// <summary>
        /// The scheduler view is month.
        /// </summary>
        Month = 1 << 4,

        /// <summary>
        /// The scheduler view is timeline day.
        /// </summary>
        TimelineDay = 1 << 5,

        /// <summary>
        /// The scheduler view is timeline week.
        /// </summary>
        TimelineWeek = 1 << 6,

        /// <summary>
        /// The scheduler view is timeline work week.
        /// </summary>
        TimelineWorkWeek = 1 << 7,

        /// <summary>
        /// The scheduler view is timeline month.
        /// </summary>
        TimelineMonth = 1 << 8,

        /// <summary>
        /// The scheduler view is agenda.
        /// </summary>
        Agenda = 1 << 9,
    }
}
