namespace Syncfusion.Maui.Scheduler
{    /// <summary>
     /// Represents an interface for scrolling to a Y position.
     /// </summary>
    internal interface IScrollYPosition
    {
        #region Methods

        /// <summary>
        /// Scrolls to the specified Y position and node height.
        /// </summary>
        /// <param name="yPosition">The Y position to scroll to.</param>
        /// <param name="nodeHeight">The height of the node.</param>
        void ScrollTo(double yPosition, double nodeHeight);

        #endregion
    }
}
