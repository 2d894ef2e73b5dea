// Stand-in for Syncfusion.Maui.Core.Internals.PointerEventArgs: one pointer action at a point.
namespace Syncfusion.Maui.Core.Internals;

public class PointerEventArgs(PointerActions action, Point touchPoint) : EventArgs
{
    public PointerActions Action { get; } = action;

    public Point TouchPoint { get; } = touchPoint;

    /// <summary>A pointer action of the pointer with the id.</summary>
    public PointerEventArgs(long id, PointerActions action, Point touchPoint)
        : this(action, touchPoint)
    {
        this.Id = id;
    }

    /// <summary>The pointer's id (one per finger).</summary>
    public long Id { get; }
}
