using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents an interface for scrolling to a specific rect in the timeline view.
    /// </summary>
    internal interface ITimelineScrollTo : IScrollYPosition
    {
        #region Methods

        /// <summary>
        /// Scrolls to the specified rect.
        /// </summary>
        /// <param name="bounds">The bounds to scroll to.</param>
        void ScrollTo(Rect bounds);

        #endregion
    }
}
