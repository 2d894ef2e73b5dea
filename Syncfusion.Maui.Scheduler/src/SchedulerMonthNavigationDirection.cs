namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Defines the display direction of the month cells.
    /// </summary>
    public enum SchedulerMonthNavigationDirection
    {
        /// <summary>
        /// The display direction is horizontal.
        /// </summary>
        Horizontal,

        /// <summary>
        /// The direction is vertical.
        /// </summary>
        Vertical
    }
}
