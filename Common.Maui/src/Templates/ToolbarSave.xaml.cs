/*
 * Partial toolbar item; InitializeComponent applies its XAML-declared properties during
 * construction.
 */
namespace Common.Maui.Templates;

public partial class ToolbarSave : ToolbarItem
{
    public ToolbarSave()
    {
		InitializeComponent();
    }
}
