// Stand-in for Syncfusion.Maui.Core.Internals.PointerEventArgs: one pointer action at a point.
namespace Syncfusion.Maui.Core.Internals;

public class PointerEventArgs(PointerActions action, Point touchPoint) : EventArgs
{
    public PointerActions Action { get; } = action;

    public Point TouchPoint { get; } = touchPoint;
}
