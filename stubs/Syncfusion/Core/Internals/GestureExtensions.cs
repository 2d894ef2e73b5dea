// Stand-in for the Syncfusion.Maui.Core.Internals extension methods that register a view's touch and gesture
// listeners. The listeners are kept per view; headless no recognizer raises gestures by itself.
using System.Runtime.CompilerServices;

namespace Syncfusion.Maui.Core.Internals;

public static class GestureExtensions
{
    private static readonly ConditionalWeakTable<View, List<object>> Listeners = new();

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
}
