using System.ComponentModel;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Defines the information relevant to the AppointmentDragStarting event.
    /// </summary>
    public class AppointmentDragStartingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Gets the appointment which is going to be dragged.
        /// </summary>
        /// <value>The default value is <see langword="null" />.</value>
        public SchedulerAppointment Appointment { get; internal set; }

        /// <summary>
        /// Gets the resource of the appointment which is going to be dragged.
        /// </summary>
        /// <value>The default value is <see langword="null" />.</value>
        public SchedulerResource Resource { get; internal set; }
    }
}
