/*
 * Code-behind for a StackLayout template whose constructor only loads its XAML-defined content.
 */
using Microsoft.Maui.Graphics;
using Common.Maui.Localization;
namespace Common.Maui.Templates
{
	public partial class BusyIndicator : StackLayout
	{
		public BusyIndicator()
		{
			InitializeComponent();
		}

        
    }
}
