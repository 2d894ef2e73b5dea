// Stand-in for Syncfusion.Maui.Sliders.SliderOrientation: whether a SfSlider's track runs across or up.
namespace Syncfusion.Maui.Sliders;

public enum SliderOrientation
{
    Horizontal,
    Vertical,
}
