// Stand-in for Syncfusion.Maui.Calendar.SfIconButton: a focusable button holding an icon view (the
// scheduler's header arrows, date picker and view buttons).
namespace Syncfusion.Maui.Calendar;

public class SfIconButton : ContentView
{
    public SfIconButton(View child)
    {
        this.Content = child;
    }
}
