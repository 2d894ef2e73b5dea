// Stand-in for Syncfusion.Maui.Core.Internals.ILongPressGestureListener: told of a long press.
namespace Syncfusion.Maui.Core.Internals;

public interface ILongPressGestureListener : IGestureListener
{
    void OnLongPress(LongPressEventArgs e);
}
