// Stand-in for Syncfusion.Maui.Sliders.SliderTooltip: the tooltip showing a SfSlider's value while dragged,
// its colours, font size, padding, number format and side. Nothing is drawn; the values are kept.
namespace Syncfusion.Maui.Sliders;

public class SliderTooltip : BindableObject
{
    public static readonly BindableProperty FillProperty = BindableProperty.Create(nameof(Fill), typeof(Brush), typeof(SliderTooltip));
    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(SliderTooltip));
    public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(SliderTooltip), 14d);
    public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(SliderTooltip), default(Thickness));
    public static readonly BindableProperty NumberFormatProperty = BindableProperty.Create(nameof(NumberFormat), typeof(string), typeof(SliderTooltip), string.Empty);
    public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(SliderTooltipPosition), typeof(SliderTooltip), SliderTooltipPosition.Right);

    public Brush? Fill { get => (Brush?)GetValue(FillProperty); set => SetValue(FillProperty, value); }

    public Color? TextColor { get => (Color?)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }

    public double FontSize { get => (double)GetValue(FontSizeProperty)!; set => SetValue(FontSizeProperty, value); }

    public Thickness Padding { get => (Thickness)GetValue(PaddingProperty)!; set => SetValue(PaddingProperty, value); }

    public string? NumberFormat { get => (string?)GetValue(NumberFormatProperty); set => SetValue(NumberFormatProperty, value); }

    public SliderTooltipPosition Position { get => (SliderTooltipPosition)GetValue(PositionProperty)!; set => SetValue(PositionProperty, value); }
}
