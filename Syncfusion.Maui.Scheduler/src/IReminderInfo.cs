using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interface for reminder information in the scheduler.
    /// </summary>
    internal interface IReminderInfo
    {
        #region Properties

        /// <summary>
        /// Gets the <see cref="SchedulerAppointmentMapping"/>.
        /// </summary>
        /// <returns>Returns the appointment mapping.</returns>
        SchedulerAppointmentMapping AppointmentMapping { get; }

        /// <summary>
        /// Gets the <see cref="TimeZoneInfo"/>.
        /// </summary>
        /// <returns>Returns the scheduler time zone information.</returns>
        TimeZoneInfo SchedulerTimeZoneInfo { get; }

        /// <summary>
        /// Gets the appointments.
        /// </summary>
        /// <returns>Returns the list of appointments.</returns>
        List<SchedulerAppointment> Appointments { get; }

        /// <summary>
        /// Gets the property information cache.
        /// </summary>
        /// <returns>Returns the property information cache.</returns>
        Dictionary<string, AppointmentPropertyInfo>? PropertyInfoCache { get; }

        /// <summary>
        /// Gets a value indicating whether the reminder is enabled or not.
        /// </summary>
        bool EnableReminder { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Raises the reminder alert opening.
        /// </summary>
        /// <param name="args">The <see cref="ReminderAlertOpeningEventArgs"/> instance containing the event data.</param>
        void RaiseReminderAlertOpening(ReminderAlertOpeningEventArgs args);
        #endregion
    }
}
