/*
 * Code-behind for a StackLayout template whose constructor loads its XAML-compiled layout.
 */
using Microsoft.Maui.Controls.Xaml;
using Common.Maui.Localization;

namespace Common.Maui.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutDonate : StackLayout
    {
        public AboutDonate()
        {
            InitializeComponent();
        }
    }
}
