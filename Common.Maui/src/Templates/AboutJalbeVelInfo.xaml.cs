/*
 * Code-behind for a StackLayout whose children are defined in compiled XAML.
 */
namespace Common.Maui.Templates;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AboutJalbeVelInfo : StackLayout
{
	public AboutJalbeVelInfo()
	{
		// Builds the XAML-declared content; without it the layout stays empty.
		InitializeComponent();
    }
}
