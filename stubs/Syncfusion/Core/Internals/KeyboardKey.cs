// Stand-in for Syncfusion.Maui.Core.Internals.KeyboardKey: the keys the controls react to.
namespace Syncfusion.Maui.Core.Internals;

public enum KeyboardKey
{
    None,
    Left,
    Up,
    Right,
    Down,
    Enter,
    Escape,
    Tab,
    Space,
    PageUp,
    PageDown,
    Home,
    End,
}
