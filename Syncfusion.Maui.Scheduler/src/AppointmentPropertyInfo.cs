namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Class AppointmentPropertyInfo specifies the Appointment fields available in the scheduler.
    /// </summary>
    internal class AppointmentPropertyInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AppointmentPropertyInfo"/> class.
        /// </summary>
        internal AppointmentPropertyInfo(IPropertyAccessor appointmentInfo, IPropertyAccessor objectInfo)
        {
            // Both accessors are stored as passed, without a null check.
            AppointmentInfo = appointmentInfo;
            ObjectInfo = objectInfo;
        }

        /// <summary>
        /// Gets or sets the schedule appointment.
        /// </summary>
        /// <value>The appointment.</value>
        internal IPropertyAccessor AppointmentInfo { get; set; }

        /// <summary>
        /// Gets or sets the mapped appointment.
        /// </summary>
        /// <value>The appointment.</value>
        internal IPropertyAccessor ObjectInfo { get; set; }


        /// <summary>
        /// Releases all resources used by the <see cref="AppointmentPropertyInfo"/> class.
        /// </summary>
        internal void Dispose()
        {
            // After this runs both accessors are null, so callers must not read AppointmentInfo or
            // ObjectInfo from a disposed instance. Clearing them lets the accessors be collected
            // even while this object stays referenced.
            this.AppointmentInfo = null;
            this.ObjectInfo = null;
            GC.SuppressFinalize(this);
        }
    }
}
