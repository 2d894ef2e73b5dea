/*
 * Code-behind whose constructor builds this toolbar item from its XAML markup.
 */
namespace Common.Maui.Templates;

public partial class ToolbarAboutEmail : ToolbarItem
{
    public ToolbarAboutEmail()
    {
		InitializeComponent();
    }
}
