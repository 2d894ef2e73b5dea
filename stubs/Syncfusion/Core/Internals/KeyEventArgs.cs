// Stand-in for Syncfusion.Maui.Core.Internals.KeyEventArgs: a key pressed on a view (keyboard navigation).
namespace Syncfusion.Maui.Core.Internals;

public class KeyEventArgs(KeyboardKey key) : EventArgs
{
    public KeyboardKey Key { get; } = key;
}
