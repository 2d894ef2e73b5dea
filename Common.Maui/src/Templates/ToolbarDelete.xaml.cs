/*
 * Code-behind whose constructor builds this toolbar item from its XAML markup.
 */
namespace Common.Maui.Templates;

public partial class ToolbarDelete : ToolbarItem
{
    public ToolbarDelete()
    {
		InitializeComponent();
    }
}
