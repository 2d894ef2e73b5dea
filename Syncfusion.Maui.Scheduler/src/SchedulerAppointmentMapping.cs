namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Maps the properties of a business object to the properties of <see cref="SchedulerAppointment"/>: each
    /// property holds the name of the business object's property (TextColorMapping maps TextColor).
    /// </summary>
    public class SchedulerAppointmentMapping
    {
        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerAppointment.Id"/>.
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerRegionBase.StartTime"/>.
        /// </summary>
        public string StartTime { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerRegionBase.EndTime"/>.
        /// </summary>
        public string EndTime { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerAppointment.Subject"/>.
        /// </summary>
        public string Subject { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerAppointment.StartTimeZone"/>.
        /// </summary>
        public string StartTimeZone { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerAppointment.EndTimeZone"/>.
        /// </summary>
        public string EndTimeZone { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerAppointment.IsAllDay"/>.
        /// </summary>
        public string IsAllDay { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerAppointment.Notes"/>.
        /// </summary>
        public string Notes { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerAppointment.Location"/>.
        /// </summary>
        public string Location { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerAppointment.Background"/>.
        /// </summary>
        public string Background { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerAppointment.TextColor"/>.
        /// </summary>
        public string TextColorMapping { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerAppointment.RecurrenceId"/>.
        /// </summary>
        public string RecurrenceId { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerRegionBase.RecurrenceRule"/>.
        /// </summary>
        public string RecurrenceRule { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerRegionBase.RecurrenceExceptionDates"/>.
        /// </summary>
        public string RecurrenceExceptionDates { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerRegionBase.ResourceIds"/>.
        /// </summary>
        public string ResourceIds { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the property that maps to <see cref="SchedulerAppointment.Reminders"/>.
        /// </summary>
        public string Reminders { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the mapping of the business object's reminders to <see cref="SchedulerReminder"/>.
        /// </summary>
        public SchedulerReminderMapping? ReminderMapping { get; set; }
    }
}
