namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interaction element in scheduler.
    /// </summary>
    public enum SchedulerElement
    {
        /// <summary>
        /// The element is scheduler header.
        /// </summary>
        Header,

        /// <summary>
        /// The element is view header.
        /// </summary>
        ViewHeader,

        /// <summary>
        /// The element is scheduler cell.
        /// </summary>
        SchedulerCell,

        /// <summary>
        /// The element is scheduler appointment.
        /// </summary>
        Appointment,

        /// <summary>
        /// The element is week number.
        /// </summary>
        WeekNumber,

        /// <summary>
        /// The element is all day control.
        /// </summary>
        AllDayViewControl,

        /// <summary>
        /// The element is more appointment indicator.
        /// </summary>
        MoreAppointmentRegion,

        /// <summary>
        /// The element is resource header.
        /// </summary>
        ResourceHeader
    }
}
