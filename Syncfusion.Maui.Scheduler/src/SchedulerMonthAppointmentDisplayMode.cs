namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
	/// Defines the appointment display mode in month view cells.
	/// </summary>
	public enum SchedulerMonthAppointmentDisplayMode
    {
        /// <summary>
        /// The display mode is text.
        /// </summary>
        Text = 0,

        /// <summary>
        /// The display mode is indicator.
        /// </summary>
        Indicator = 1,

        /// <summary>
        /// Display mode is none.
        /// </summary>
        None = 2,
    }
}
