// Stand-in for Syncfusion.Maui.Core.Internals.IKeyboardListener and its AddKeyboardListener extension: a view that
// takes the key presses of the focused window; the listeners are kept per view and handed the keys by KeyDown.
using System.Runtime.CompilerServices;

namespace Syncfusion.Maui.Core.Internals;

/// <summary>Takes key presses.</summary>
public interface IKeyboardListener
{
    /// <summary>A key went down.</summary>
    void OnKeyDown(KeyEventArgs args);

    /// <summary>A key went up.</summary>
    void OnKeyUp(KeyEventArgs args);
}

/// <summary>Registers keyboard listeners on views.</summary>
public static class KeyboardListenerExtension
{
    private static readonly ConditionalWeakTable<View, List<IKeyboardListener>> Listeners = new();

    /// <summary>Hands the key presses of the view to the listener.</summary>
    public static void AddKeyboardListener(this View target, IKeyboardListener listener) =>
        Listeners.GetOrCreateValue(target).Add(listener);

    /// <summary>A key went down on the view: its listeners take it.</summary>
    public static void KeyDown(this View target, KeyEventArgs args)
    {
        if (Listeners.TryGetValue(target, out var listeners))
        {
            listeners.ToList().ForEach(l => l.OnKeyDown(args));
        }
    }
}
