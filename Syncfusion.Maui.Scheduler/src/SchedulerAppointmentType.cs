namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Defines for SchedulerAppointment's Type.
    /// </summary>
    public enum SchedulerAppointmentType
    {
        /// <summary>
        /// Indicates as normal appointment.
        /// </summary>
        Normal,

        /// <summary>
        /// Indicates the Appointment's type as occurrence.
        /// </summary>
        Occurrence,

        /// <summary>
        /// Indicates the Appointment's type as changedOccurrence.
        /// </summary>
        ChangedOccurrence,

        /// <summary>
        /// Indicates the Appointment's type as pattern.
        /// </summary>
        Pattern
    }
}
