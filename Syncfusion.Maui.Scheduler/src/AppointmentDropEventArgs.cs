using System;
using System.ComponentModel;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Defines the information relevant to the AppointmentDrop event.
    /// </summary>
    public class AppointmentDropEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Gets the dropped appointment.
        /// </summary>
        /// <value>The default value is <see langword="null"/> .</value>
        public SchedulerAppointment Appointment { get; internal set; }

        /// <summary>
        /// Gets or sets the dropping date and time.
        /// </summary>
        /// <value>The default value is <see cref="DateTime.Now"/>.</value>
        public DateTime DropTime { get; set; }

        /// <summary>
        /// Gets the resource from which the appointment has been dragged.
        /// </summary>
        /// <value>The default value is <see langword="null"/>.</value>
        public SchedulerResource? SourceResource { get; internal set; }

        /// <summary>
        /// Gets the resource where the appointment has been dropped.
        /// </summary>
        /// <value>The default value is <see langword="null"/>.</value>
        public SchedulerResource? TargetResource { get; internal set; }
    }
}
