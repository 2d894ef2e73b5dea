using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Class for SfSchedulerStyles.
    /// </summary>
    public partial class SfSchedulerStyles : ResourceDictionary
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SfSchedulerStyles"/> class.
        /// </summary>
        public SfSchedulerStyles()
        {
            // Loads the resources declared in the paired XAML file into this dictionary.
            this.InitializeComponent();
        }
    }
}
