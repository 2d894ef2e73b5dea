namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interface to update the month layout in the scheduler.
    /// </summary>
    internal interface INotifyMonthLayout
    {
        #region Methods

        /// <summary>
        /// Notify the month view changes.
        /// </summary>
        void UpdateAppointmentChange();

        /// <summary>
        /// Determines whether the appointment indicator mode is enabled or not.
        /// </summary>
        /// <returns>Returns true if it is in appointment indicator mode otherwise false.</returns>
        bool IsAppointmentIndicatorMode();

        /// <summary>
        /// Notifies any change in appointment count for appoitnment indicator.
        /// </summary>
        void OnAppointmentIndicatorCountChanged();

        /// <summary>
        /// Remove the Horizontal view header template if not set.
        /// </summary>
        void RemoveHorizontalViewHeaderTemplate();

        /// <summary>
        /// Adds the Horizontal view header template when Horizontal view header template property is set.
        /// </summary>
        void AddHorizontalViewHeaderTemplate();

        #endregion
    }
}
