// Stand-in for the Syncfusion.Maui.Core.Internals extension methods that register a view's touch and gesture
// listeners. The listeners are kept per view; headless no recognizer raises gestures by itself: a finger arrives
// through Tap, LongPress and Touch, handed to the deepest view under the point that listens.
using System.Runtime.CompilerServices;

namespace Syncfusion.Maui.Core.Internals;

public static class GestureExtensions
{
    private static readonly ConditionalWeakTable<View, List<object>> Listeners = new();

    [ThreadStatic]
    private static (ITouchListener Listener, Point Offset)? captured;

    public static void AddTouchListener(this View view, ITouchListener listener) => Add(view, listener);

    public static void AddGestureListener(this View view, IGestureListener listener) => Add(view, listener);

    private static void Add(View view, object listener)
    {
        var list = Listeners.GetOrCreateValue(view);
        if (!list.Contains(listener))
        {
            list.Add(listener);
        }
    }

    /// <summary>A finger taps the view (tapCount 2: a double tap) at the point, in the view's coordinates.</summary>
    public static bool Tap(this View view, Point point, int tapCount = 1)
    {
        if (tapCount > 1 && Find<IDoubleTapGestureListener>(view, point) is (var doubleTap, var doublePoint))
        {
            if (!doubleTap.IsRequiredSingleTapGestureRecognizerToFail && doubleTap is ITapGestureListener single)
            {
                single.OnTap(new TapEventArgs(doublePoint, 1));
            }

            doubleTap.OnDoubleTap(new TapEventArgs(doublePoint, tapCount));
            return true;
        }

        if (Find<ITapGestureListener>(view, point) is not (var tap, var tapPoint))
        {
            return false;
        }

        tap.OnTap(new TapEventArgs(tapPoint, tapCount));
        return true;
    }

    /// <summary>A finger holds on the view at the point, in the view's coordinates.</summary>
    public static bool LongPress(this View view, Point point)
    {
        if (Find<ILongPressGestureListener>(view, point) is not (var listener, var local))
        {
            return false;
        }

        listener.OnLongPress(new LongPressEventArgs(local));
        return true;
    }

    /// <summary>
    /// A finger goes down, moves or goes up on the view at the point, in the view's coordinates. From going down until
    /// it goes up, the finger's moves go to the listener it went down on (as the platform captures the pointer).
    /// </summary>
    public static bool Touch(this View view, PointerActions action, Point point)
    {
        var found = action != PointerActions.Pressed && captured is (var capturedListener, var offset) ? (capturedListener, new Point(point.X - offset.X, point.Y - offset.Y)) : Find<ITouchListener>(view, point);
        captured = action == PointerActions.Pressed && found is (var pressed, var pressedPoint) ? (pressed, new Point(point.X - pressedPoint.X, point.Y - pressedPoint.Y)) : action is PointerActions.Released or PointerActions.Cancelled ? null : captured;
        if (found is not (var listener, var local))
        {
            return false;
        }

        listener.OnTouch(new PointerEventArgs(action, local));
        return true;
    }

    /// <summary>
    /// The deepest visible, enabled view under the point (taking input) or its nearest parent that listens,
    /// with the point in the listener's coordinates; a view on top that takes no touch lets it through to the views
    /// below it, as a platform offers a touch to the children under it from the top down.
    /// </summary>
    private static (T Listener, Point Point)? Find<T>(View view, Point point)
        where T : class
    {
        if (!view.IsVisible || !view.IsEnabled || view.InputTransparent)
        {
            return null;
        }

        var children = view is IContentView { PresentedContent: View content } ? [content] : view.LogicalChildren.OfType<View>();
        foreach (var child in children.Reverse().OrderByDescending(c => c.ZIndex))
        {
            if (child.IsVisible && !child.InputTransparent && child.Bounds.Contains(point))
            {
                var found = Find<T>(child, new Point(point.X - child.Bounds.X, point.Y - child.Bounds.Y));
                if (found != null || !child.IsEnabled)
                {
                    return found;
                }
            }
        }

        return Listeners.TryGetValue(view, out var list) && list.OfType<T>().FirstOrDefault() is T listener ? (listener, point) : null;
    }
}
