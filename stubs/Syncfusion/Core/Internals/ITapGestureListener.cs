// Stand-in for Syncfusion.Maui.Core.Internals.ITapGestureListener: told of a single tap.
namespace Syncfusion.Maui.Core.Internals;

public interface ITapGestureListener : IGestureListener
{
    void OnTap(TapEventArgs e);
}
