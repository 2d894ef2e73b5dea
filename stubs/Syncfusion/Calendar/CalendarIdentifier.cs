// Stand-in for Syncfusion.Maui.Calendar.CalendarIdentifier: the calendar systems the date picker can show
// (the scheduler shows its date-picker button only for a calendar type named here).
namespace Syncfusion.Maui.Calendar;

public enum CalendarIdentifier
{
    Gregorian,
    Hijri,
    Persian,
    Korean,
    Taiwan,
    ThaiBuddhist,
    UmAlQura,
}
