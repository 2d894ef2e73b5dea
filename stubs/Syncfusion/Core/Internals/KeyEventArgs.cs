// Stand-in for Syncfusion.Maui.Core.Internals.KeyEventArgs: a key pressed on a view (keyboard navigation).
namespace Syncfusion.Maui.Core.Internals;

public class KeyEventArgs(KeyboardKey key) : EventArgs
{
    public KeyboardKey Key { get; } = key;

    /// <summary>Whether a listener has handled the key.</summary>
    public bool Handled { get; set; }

    /// <summary>Whether Ctrl is held.</summary>
    public bool IsCtrlKeyPressed { get; set; }

    /// <summary>Whether Shift is held.</summary>
    public bool IsShiftKeyPressed { get; set; }
}
