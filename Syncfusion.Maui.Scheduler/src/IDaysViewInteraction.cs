namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interaction methods for days view in the scheduler.
    /// </summary>
    internal interface IDaysViewInteraction
    {
        /// <summary>
        /// Expands and collapses the layout of the days view to accommodate all-day appointments.
        /// </summary>
        void ExpandAndCollapseAllDay();

        /// <summary>
        /// Clears the time slot selection in the days view.
        /// </summary>
        void ClearTimeSlotSelection();

        /// <summary>
        /// Clears the all-day appointment selection in the days view.
        /// </summary>
        void ClearAllDayAppointmentSelection();

        /// <summary>
        /// Determines whether an all-day animation is currently running in the days view.
        /// </summary>
        /// <returns>True if an all-day animation is currently running; otherwise, false.</returns>
        bool AllDayAnimationIsRunning();
    }
}
