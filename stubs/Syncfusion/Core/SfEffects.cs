// Stand-in for Syncfusion.Maui.Core.SfEffects: the effects a SfEffectsView plays on a touch.
namespace Syncfusion.Maui.Core;

public enum SfEffects
{
    Ripple,
}
