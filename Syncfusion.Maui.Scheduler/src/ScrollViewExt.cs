using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Scroll view extended class.
    /// </summary>
    internal class ScrollViewExt : ScrollView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollViewExt"/> class.
        /// </summary>
        public ScrollViewExt()
        {
        }
    }
}
