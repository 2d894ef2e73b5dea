// Stand-in for Syncfusion.Maui.Core.Internals.ToolbarTouchEventArgs: the item of a SfToolbar under a
// pointer. The pointer's action (PointerActions) is not held here: that type belongs to the touch
// stand-ins, which add PointerAction to these arguments and raise SfToolbar.Touch.
namespace Syncfusion.Maui.Core.Internals;

public class ToolbarTouchEventArgs(SfToolbarItem? toolbarItem) : EventArgs
{
    public SfToolbarItem? ToolbarItem { get; } = toolbarItem;

    /// <summary>What the pointer did (pressed, moved, released, entered, left).</summary>
    public PointerActions PointerAction { get; init; }
}
