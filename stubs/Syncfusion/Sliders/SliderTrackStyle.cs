// Stand-in for the track style of a SfSlider (SfSlider.TrackStyle): the fill of the part before the thumb
// and the thickness of both parts. Nothing is drawn; the values are kept.
namespace Syncfusion.Maui.Sliders;

public class SliderTrackStyle : BindableObject
{
    public static readonly BindableProperty ActiveFillProperty = BindableProperty.Create(nameof(ActiveFill), typeof(Brush), typeof(SliderTrackStyle));
    public static readonly BindableProperty ActiveSizeProperty = BindableProperty.Create(nameof(ActiveSize), typeof(double), typeof(SliderTrackStyle), 0d);
    public static readonly BindableProperty InactiveSizeProperty = BindableProperty.Create(nameof(InactiveSize), typeof(double), typeof(SliderTrackStyle), 0d);

    public Brush? ActiveFill { get => (Brush?)GetValue(ActiveFillProperty); set => SetValue(ActiveFillProperty, value); }

    public double ActiveSize { get => (double)GetValue(ActiveSizeProperty)!; set => SetValue(ActiveSizeProperty, value); }

    public double InactiveSize { get => (double)GetValue(InactiveSizeProperty)!; set => SetValue(InactiveSizeProperty, value); }
}
