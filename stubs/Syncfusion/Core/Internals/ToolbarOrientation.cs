// Stand-in for Syncfusion.Maui.Core.Internals.ToolbarOrientation: whether a SfToolbar lines its items up
// in a row or in a column.
namespace Syncfusion.Maui.Core.Internals;

public enum ToolbarOrientation
{
    Horizontal,
    Vertical,
}
