namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the week day for <see cref="SchedulerAppointment"/>.
    /// </summary>
    [System.Flags]
    public enum SchedulerWeekDays
    {
        /// <summary>
        /// Specifies Sunday.
        /// </summary>
        Sunday = 1 << 0,

        /// <summary>
        /// Specifies Monday.
        /// </summary>
        Monday = 1 << 1,

        /// <summary>
        /// Specifies Tuesday.
        /// </summary>
        Tuesday = 1 << 2,

        /// <summary>
        /// Specifies Wednesday.
        /// </summary>
        Wednesday = 1 << 3,

        /// <summary>
        /// Specifies Thursday.
        /// </summary>
        Thursday = 1 << 4,

        /// <summary>
        /// Specifies Friday.
        /// </summary>
        Friday = 1 << 5,

        /// <summary>
        /// Specifies Saturday.
        /// </summary>
        Saturday = 1 << 6
    }
}
