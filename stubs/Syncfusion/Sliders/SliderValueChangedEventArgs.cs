// Stand-in for Syncfusion.Maui.Sliders.SliderValueChangedEventArgs: the new value of a SfSlider.
namespace Syncfusion.Maui.Sliders;

public class SliderValueChangedEventArgs(double newValue) : EventArgs
{
    public double NewValue { get; } = newValue;
}
