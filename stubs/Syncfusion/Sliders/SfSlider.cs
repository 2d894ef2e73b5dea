// Stand-in for Syncfusion.Maui.Sliders.SfSlider: a value (Value, two-way) kept within Minimum..Maximum (moved
// in when either changes); every change of it raises ValueChanged. Headless the value is set, not dragged,
// so an update is never deferred: EnableDeferredUpdate and DeferredUpdateDelay (which hold back the update
// while a thumb is dragged) are only kept. The styles of track, thumb and tooltip are kept; nothing is drawn.
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Sliders;

public class SfSlider : View
{
    public static readonly BindableProperty MinimumProperty = BindableProperty.Create(nameof(Minimum), typeof(double), typeof(SfSlider), 0d,
        propertyChanged: (b, o, n) => ((SfSlider)b).KeepValueInRange());
    public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double), typeof(SfSlider), 1d,
        propertyChanged: (b, o, n) => ((SfSlider)b).KeepValueInRange());
    public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(SfSlider), 0d, BindingMode.TwoWay,
        propertyChanged: (b, o, n) => ((SfSlider)b).ValueChanged?.Invoke(b, new SliderValueChangedEventArgs((double)n)),
        coerceValue: (b, v) => ((SfSlider)b).InRange((double)v));
    public static readonly BindableProperty EnableDeferredUpdateProperty = BindableProperty.Create(nameof(EnableDeferredUpdate), typeof(bool), typeof(SfSlider), false);
    public static readonly BindableProperty DeferredUpdateDelayProperty = BindableProperty.Create(nameof(DeferredUpdateDelay), typeof(int), typeof(SfSlider), 0);
    public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(SliderOrientation), typeof(SfSlider), SliderOrientation.Horizontal);
    public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(SfSlider), default(Thickness));
    public static readonly BindableProperty TrackStyleProperty = BindableProperty.Create(nameof(TrackStyle), typeof(SliderTrackStyle), typeof(SfSlider),
        defaultValueCreator: b => new SliderTrackStyle());
    public static readonly BindableProperty ThumbStyleProperty = BindableProperty.Create(nameof(ThumbStyle), typeof(SliderThumbStyle), typeof(SfSlider),
        defaultValueCreator: b => new SliderThumbStyle());
    public static readonly BindableProperty ThumbOverlayStyleProperty = BindableProperty.Create(nameof(ThumbOverlayStyle), typeof(SliderThumbStyle), typeof(SfSlider),
        defaultValueCreator: b => new SliderThumbStyle());
    public static readonly BindableProperty TooltipProperty = BindableProperty.Create(nameof(Tooltip), typeof(SliderTooltip), typeof(SfSlider));

    public SfSlider()
    {
        LicenseHelper.ValidateLicense(this);
    }

    /// <summary>A slider another Syncfusion control makes for itself (the image editor's toolbar); the flag says so
    /// to the licence check, which accepts no key either way.</summary>
    public SfSlider(bool isHosted)
    {
        LicenseHelper.ValidateLicense(this, isHosted);
    }

    public double Minimum { get => (double)GetValue(MinimumProperty)!; set => SetValue(MinimumProperty, value); }

    public double Maximum { get => (double)GetValue(MaximumProperty)!; set => SetValue(MaximumProperty, value); }

    public double Value { get => (double)GetValue(ValueProperty)!; set => SetValue(ValueProperty, value); }

    public bool EnableDeferredUpdate { get => (bool)GetValue(EnableDeferredUpdateProperty)!; set => SetValue(EnableDeferredUpdateProperty, value); }

    public int DeferredUpdateDelay { get => (int)GetValue(DeferredUpdateDelayProperty)!; set => SetValue(DeferredUpdateDelayProperty, value); }

    public SliderOrientation Orientation { get => (SliderOrientation)GetValue(OrientationProperty)!; set => SetValue(OrientationProperty, value); }

    public Thickness Padding { get => (Thickness)GetValue(PaddingProperty)!; set => SetValue(PaddingProperty, value); }

    public SliderTrackStyle TrackStyle { get => (SliderTrackStyle)GetValue(TrackStyleProperty)!; set => SetValue(TrackStyleProperty, value); }

    public SliderThumbStyle ThumbStyle { get => (SliderThumbStyle)GetValue(ThumbStyleProperty)!; set => SetValue(ThumbStyleProperty, value); }

    public SliderThumbStyle ThumbOverlayStyle { get => (SliderThumbStyle)GetValue(ThumbOverlayStyleProperty)!; set => SetValue(ThumbOverlayStyleProperty, value); }

    public SliderTooltip? Tooltip { get => (SliderTooltip?)GetValue(TooltipProperty); set => SetValue(TooltipProperty, value); }

    public event EventHandler<SliderValueChangedEventArgs>? ValueChanged;

    private double InRange(double value) => Math.Clamp(value, Minimum, Math.Max(Minimum, Maximum));

    private void KeepValueInRange()
    {
        var value = Value;
        if (InRange(value) != value)
        {
            Value = value;
        }
    }
}
