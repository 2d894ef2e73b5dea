// Stand-in for Syncfusion.Maui.Core.SfEffectsView: a view that plays touch effects (a ripple) over its area
// and tells when the effect's animation has run. Nothing is drawn, so an effect has no duration here: it
// completes as it starts, and Reset has nothing left to take away.
namespace Syncfusion.Maui.Core;

public class SfEffectsView : View
{
    public static readonly BindableProperty ShouldIgnoreTouchesProperty = BindableProperty.Create(nameof(ShouldIgnoreTouches), typeof(bool), typeof(SfEffectsView), false);
    public static readonly BindableProperty ClipToBoundsProperty = BindableProperty.Create(nameof(ClipToBounds), typeof(bool), typeof(SfEffectsView), false);

    public bool ShouldIgnoreTouches { get => (bool)GetValue(ShouldIgnoreTouchesProperty)!; set => SetValue(ShouldIgnoreTouchesProperty, value); }

    public bool ClipToBounds { get => (bool)GetValue(ClipToBoundsProperty)!; set => SetValue(ClipToBoundsProperty, value); }

    public event EventHandler? AnimationCompleted;

    public void ApplyEffects(SfEffects effects, RippleStartPosition rippleStartPosition)
    {
        AnimationCompleted?.Invoke(this, EventArgs.Empty);
    }

    public void Reset()
    {
    }
}
