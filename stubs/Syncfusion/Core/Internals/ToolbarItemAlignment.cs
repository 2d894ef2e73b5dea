// Stand-in for Syncfusion.Maui.Core.Internals.ToolbarItemAlignment: where a SfToolbar puts its items
// along its length when they take less room than it has.
namespace Syncfusion.Maui.Core.Internals;

public enum ToolbarItemAlignment
{
    Start,
    Center,
    End,
}
