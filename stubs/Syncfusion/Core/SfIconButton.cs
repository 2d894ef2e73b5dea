// Stand-in for Syncfusion.Maui.Core.SfIconButton: a button showing a SfIconView (its content); a tap raises
// Clicked with the icon's name. The tap arrives as a TapGestureRecognizer's, as for any tappable view. The
// three flags switch the effects drawn on hover, press and focus; nothing is drawn, so they are not kept.
// The scheduler's header arrows, date picker and view buttons hold any view.
namespace Syncfusion.Maui.Core;

public class SfIconButton : ContentView
{
    public SfIconButton(SfIconView iconView, bool showHoverEffect, bool showRippleEffect, bool showFocusEffect)
    {
        Content = iconView;
        var tap = new TapGestureRecognizer();
        tap.Tapped += (s, e) => Clicked?.Invoke(iconView.Icon.ToString());
        GestureRecognizers.Add(tap);
    }

    public SfIconButton(View child)
    {
        Content = child;
    }

    public event Action<string>? Clicked;
}
