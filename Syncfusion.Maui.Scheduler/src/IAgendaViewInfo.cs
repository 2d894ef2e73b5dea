using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interface for the Agenda view information in the scheduler.
    /// </summary>
    internal interface IAgendaViewInfo : IAppointmentViewInfo, ISchedulerCommon, IInteractionInfo
    {
        #region Properties

        /// <summary>
        /// Gets the <see cref="SchedulerAgendaView"/>.
        /// </summary>
        /// <returns>Returns agenda view settings.</returns>
        SchedulerAgendaView AgendaView { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the visible appointments in the agenda view.
        /// </summary>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <returns>Returns list of scheduler appointment.</returns>
        List<SchedulerAppointment> GetVisibleAppointments(DateTime startDate, DateTime endDate);

        /// <summary>
        /// Updates the agenda view header.
        /// </summary>
        /// <param name="dateTime">The visible date time.</param>
        void UpdateAgendaHeader(DateTime dateTime);

        #endregion
    }
}
