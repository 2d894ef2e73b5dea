// Stand-in for Syncfusion.Maui.Core.RippleStartPosition: where a SfEffectsView's ripple starts (at the touch).
namespace Syncfusion.Maui.Core;

public enum RippleStartPosition
{
    Touch,
}
