/*
 * A StackLayout whose children come from its paired XAML, compiled ahead of time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Common.Maui.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ColorMenuPopup : StackLayout
    {
        public ColorMenuPopup()
        {
            // Builds the child views declared in the XAML.
            InitializeComponent();
        }
    }
}
