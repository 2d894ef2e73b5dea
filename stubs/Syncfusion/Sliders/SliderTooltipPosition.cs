// Stand-in for Syncfusion.Maui.Sliders.SliderTooltipPosition: the side of a vertical SfSlider its value
// tooltip shows on (Right unless set).
namespace Syncfusion.Maui.Sliders;

public enum SliderTooltipPosition
{
    Right,
    Left,
}
