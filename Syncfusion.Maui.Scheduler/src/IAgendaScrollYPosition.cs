using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.Scheduler
{    /// <summary>
     /// Defines an interface for scrolling to a Y position in the agenda layout.
     /// </summary>
    internal interface IAgendaScrollYPosition : IScrollYPosition
    {
        #region Methods

        /// <summary>
        /// Get the touch start position of agenda.
        /// </summary>
        /// <param name="weekLayout">The agenda week layout.</param>
        /// <returns>Returns point value.</returns>
        Point GetStartPosition(AgendaWeekViewLayout weekLayout);

        #endregion
    }
}
