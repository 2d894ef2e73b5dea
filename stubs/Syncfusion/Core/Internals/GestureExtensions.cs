// Stand-in for the Syncfusion.Maui.Core.Internals extension methods that register a view's touch and gesture
// listeners. The listeners are kept per view; headless no recognizer raises gestures by itself: a finger's
// touch or double tap arrives through Touch and DoubleTap.
using System.Runtime.CompilerServices;

namespace Syncfusion.Maui.Core.Internals;

public static class GestureExtensions
{
    private static readonly ConditionalWeakTable<View, List<object>> Listeners = new();

    public static void AddTouchListener(this View view, ITouchListener listener) => Add(view, listener);

    public static void AddGestureListener(this View view, IGestureListener listener) => Add(view, listener);

    /// <summary>
    /// A finger's pointer action at the point, in the view's coordinates (the headless entry a host or test uses):
    /// handed to the touch listeners of the view and of each visible view inside it under the point, in their own coordinates.
    /// </summary>
    public static void Touch(this View view, PointerActions action, Point point, long id = 0) =>
        Hand(view, point, (listener, p) => (listener as ITouchListener)?.OnTouch(new PointerEventArgs(id, action, p)));

    /// <summary>A finger's double tap at the point, in the view's coordinates, handed on as <see cref="Touch"/> does.</summary>
    public static void DoubleTap(this View view, Point point) =>
        Hand(view, point, (listener, p) => (listener as IDoubleTapGestureListener)?.OnDoubleTap(new TapEventArgs(p, 2)));

    private static void Hand(View view, Point point, Action<object, Point> hand)
    {
        if (Listeners.TryGetValue(view, out var list))
        {
            foreach (var listener in list.ToList())
            {
                hand(listener, point);
            }
        }

        foreach (var child in view.LogicalChildren.OfType<View>().Where(c => c.IsVisible && c.Frame.Contains(point)).ToList())
        {
            Hand(child, new Point(point.X - child.Frame.X, point.Y - child.Frame.Y), hand);
        }
    }

    private static void Add(View view, object listener)
    {
        var list = Listeners.GetOrCreateValue(view);
        if (!list.Contains(listener))
        {
            list.Add(listener);
        }
    }
}
