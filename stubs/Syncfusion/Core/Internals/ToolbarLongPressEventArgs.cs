// Stand-in for Syncfusion.Maui.Core.Internals.ToolbarLongPressEventArgs: the item of a SfToolbar held down.
namespace Syncfusion.Maui.Core.Internals;

public class ToolbarLongPressEventArgs(SfToolbarItem? toolbarItem) : EventArgs
{
    public SfToolbarItem? ToolbarItem { get; } = toolbarItem;
}
