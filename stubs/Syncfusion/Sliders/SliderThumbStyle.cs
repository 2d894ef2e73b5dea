// Stand-in for the thumb styles of a SfSlider (SfSlider.ThumbStyle and ThumbOverlayStyle, the circle around
// the thumb): a fill and a radius. Nothing is drawn; the values are kept.
namespace Syncfusion.Maui.Sliders;

public class SliderThumbStyle : BindableObject
{
    public static readonly BindableProperty FillProperty = BindableProperty.Create(nameof(Fill), typeof(Brush), typeof(SliderThumbStyle));
    public static readonly BindableProperty RadiusProperty = BindableProperty.Create(nameof(Radius), typeof(double), typeof(SliderThumbStyle), 0d);

    public Brush? Fill { get => (Brush?)GetValue(FillProperty); set => SetValue(FillProperty, value); }

    public double Radius { get => (double)GetValue(RadiusProperty)!; set => SetValue(RadiusProperty, value); }
}
