/*
 * Partial toolbar item class; construction loads its settings from paired XAML.
 */
namespace Common.Maui.Templates;

public partial class ToolbarCancel : ToolbarItem
{
    public ToolbarCancel()
    {
        InitializeComponent();
    }
}
