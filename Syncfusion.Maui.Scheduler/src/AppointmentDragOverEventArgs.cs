using System;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Defines the information relevant to the AppointmentDragOver event.
    /// </summary>
    public class AppointmentDragOverEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the currently dragged appointment.
        /// </summary>
        /// <value>The default value is <see langword="null"/>.</value>
        public SchedulerAppointment Appointment { get; internal set; }

        /// <summary>
        /// Gets the point or position on where to drop the appointment.
        /// </summary>
        /// <value>The default value is <see langword="null"/>.</value>
        public Point? DragPoint { get; internal set; }

        /// <summary>
        /// Gets the value representing the destination/dropping time.
        /// </summary>
        /// <value>The default value is <see cref="DateTime.Now"/>.</value>
        public DateTime DragTime { get; internal set; }

        /// <summary>
        /// Gets the destination or dropping resource.
        /// </summary>
        /// <value>The default value is <see langword="null"/>.</value>
        public SchedulerResource? DragResource { get; internal set; }
    }
}
