/*
 * Partial toolbar item; InitializeComponent loads its XAML-declared properties on construction.
 */
namespace Common.Maui.Templates;

public partial class ToolbarAboutWebsite : ToolbarItem
{
    public ToolbarAboutWebsite()
    {
		InitializeComponent();
    }
}
