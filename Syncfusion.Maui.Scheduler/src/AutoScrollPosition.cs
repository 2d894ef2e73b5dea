namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the autoscroll position of scheduler.
    /// </summary>
    internal enum AutoScrollPosition
    {
        /// <summary>
        /// AutoScroll not required.
        /// </summary>
        None,

        /// <summary>
        /// AutoScroll to left.
        /// </summary>
        Left,

        /// <summary>
        /// AutoScroll to top.
        /// </summary>
        Top,

        /// <summary>
        /// AutoScroll to right.
        /// </summary>
        Right,

        /// <summary>
        /// AutoScroll to bottom.
        /// </summary>
        Bottom,

        /// <summary>
        /// Swipe to left direction.
        /// </summary>
        LeftSwipe,

        /// <summary>
        /// Swipe to right direction.
        /// </summary>
        RightSwipe
    }
}
