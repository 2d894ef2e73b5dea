/*
 * Code-behind whose constructor applies this toolbar item's XAML markup via InitializeComponent.
 */
namespace Common.Maui.Templates;

public partial class ToolbarSaveCopy : ToolbarItem
{
    public ToolbarSaveCopy()
    {
		InitializeComponent();
    }
}
