// Stand-in for Syncfusion.Maui.Core.Internals.LongPressEventArgs: where a long press landed.
namespace Syncfusion.Maui.Core.Internals;

public class LongPressEventArgs(Point touchPoint) : EventArgs
{
    public Point TouchPoint { get; } = touchPoint;
}
