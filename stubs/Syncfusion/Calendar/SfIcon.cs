// Stand-in for Syncfusion.Maui.Calendar.SfIcon: which icon an icon view shows.
namespace Syncfusion.Maui.Calendar;

public enum SfIcon
{
    Left,
    Right,
    Up,
    Down,
    Today,
    WeekNumber,
}
