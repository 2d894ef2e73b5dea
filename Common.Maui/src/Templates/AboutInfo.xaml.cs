/*
 * StackLayout template whose content comes entirely from its XAML markup.
 */
using Common.Maui.ViewModel;

namespace Common.Maui.Templates {
    public partial class AboutInfo : StackLayout{
        public AboutInfo() {
            // Builds the XAML-declared children; without it the layout stays empty.
            InitializeComponent();
        }

    }
}
