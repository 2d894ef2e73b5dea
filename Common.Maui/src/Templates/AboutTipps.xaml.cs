/*
 * Code-behind for a StackLayout whose children are declared in compiled XAML.
 */
using Microsoft.Maui.Controls.Xaml;
using Common.Maui.Localization;


namespace Common.Maui.Templates;

[XamlFilePath("Templates\\AboutTipps.xaml")]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AboutTipps : StackLayout
{
	public AboutTipps()
	{
		// Builds the XAML-declared children; without this call the layout stays empty.
		InitializeComponent();
	}
}
