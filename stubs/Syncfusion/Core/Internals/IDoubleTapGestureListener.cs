// Stand-in for Syncfusion.Maui.Core.Internals.IDoubleTapGestureListener: told of a double tap.
namespace Syncfusion.Maui.Core.Internals;

public interface IDoubleTapGestureListener : IGestureListener
{
    void OnDoubleTap(TapEventArgs e);
}
