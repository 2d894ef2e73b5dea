// Stand-in for Syncfusion.Maui.Core.Internals.ToolbarTappedEventArgs: the item of a SfToolbar just tapped
// and the one tapped before it in the same toolbar (null for the first tap).
namespace Syncfusion.Maui.Core.Internals;

public class ToolbarTappedEventArgs(SfToolbarItem newToolbarItem, SfToolbarItem? previousToolbarItem) : EventArgs
{
    public SfToolbarItem NewToolbarItem { get; } = newToolbarItem;

    public SfToolbarItem? PreviousToolbarItem { get; } = previousToolbarItem;
}
