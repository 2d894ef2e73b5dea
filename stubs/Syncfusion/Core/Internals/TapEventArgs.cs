// Stand-in for Syncfusion.Maui.Core.Internals.TapEventArgs: where a tap landed and how many taps it was.
namespace Syncfusion.Maui.Core.Internals;

public class TapEventArgs(Point tapPoint, int tapCount) : EventArgs
{
    public Point TapPoint { get; } = tapPoint;

    public int TapCount { get; } = tapCount;
}
