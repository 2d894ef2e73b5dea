// Stand-in for Syncfusion.Maui.Core.Internals.IGestureListener: a view that takes gestures (tap, double tap,
// long press) registered with AddGestureListener. Headless the host or a test hands the gestures on.
namespace Syncfusion.Maui.Core.Internals;

public interface IGestureListener
{
    /// <summary>Whether a single tap waits until a double tap is ruled out.</summary>
    bool IsRequiredSingleTapGestureRecognizerToFail => true;
}
