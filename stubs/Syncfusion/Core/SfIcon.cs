// Stand-in for Syncfusion.Maui.Core.SfIcon: the built-in icons a SfIconView shows.
namespace Syncfusion.Maui.Core;

public enum SfIcon
{
    Close,
    Left,
    Right,
    Up,
    Down,
    Today,
    WeekNumber,
}
