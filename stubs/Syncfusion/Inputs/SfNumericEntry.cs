// Stand-in for Syncfusion.Maui.Inputs.SfNumericEntry: an entry for a number, Value (two-way, empty is null).
using System.Globalization;
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Inputs;

public class SfNumericEntry : View
{
    public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double?), typeof(SfNumericEntry), null, BindingMode.TwoWay,
        propertyChanged: (b, o, n) => ((SfNumericEntry)b).ValueChanged?.Invoke(b, new NumericEntryValueChangedEventArgs((double?)n, (double?)o)));

    public SfNumericEntry()
    {
        LicenseHelper.ValidateLicense(this);
    }

    public double? Value { get => (double?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }

    public event EventHandler<NumericEntryValueChangedEventArgs>? ValueChanged;

    // the settings the data form passes on; headless they are only kept
    public static readonly BindableProperty AllowNullProperty = BindableProperty.Create(nameof(AllowNull), typeof(bool), typeof(SfNumericEntry), true);
    /// <summary>
    /// No coercion ties Value to this range here: with Maximum 100, setting Value to 150 keeps 150
    /// and ValueChanged reports 150. Syncfusion's SfNumericEntry, unlike this stub, keeps Value
    /// between Minimum and Maximum.
    /// </summary>
    public static readonly BindableProperty MinimumProperty = BindableProperty.Create(nameof(Minimum), typeof(double), typeof(SfNumericEntry), double.MinValue);
    public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double), typeof(SfNumericEntry), double.MaxValue);
    public static readonly BindableProperty SmallChangeProperty = BindableProperty.Create(nameof(SmallChange), typeof(double), typeof(SfNumericEntry), 1d);
    public static readonly BindableProperty LargeChangeProperty = BindableProperty.Create(nameof(LargeChange), typeof(double), typeof(SfNumericEntry), 10d);
    public static readonly BindableProperty CultureProperty = BindableProperty.Create(nameof(Culture), typeof(CultureInfo), typeof(SfNumericEntry), CultureInfo.CurrentCulture);
    public static readonly BindableProperty CustomFormatProperty = BindableProperty.Create(nameof(CustomFormat), typeof(string), typeof(SfNumericEntry));
    public static readonly BindableProperty IsEditableProperty = BindableProperty.Create(nameof(IsEditable), typeof(bool), typeof(SfNumericEntry), true);
    public static readonly BindableProperty ShowClearButtonProperty = BindableProperty.Create(nameof(ShowClearButton), typeof(bool), typeof(SfNumericEntry), true);
    public static readonly BindableProperty UpDownPlacementModeProperty = BindableProperty.Create(nameof(UpDownPlacementMode), typeof(NumericEntryUpDownPlacementMode), typeof(SfNumericEntry), NumericEntryUpDownPlacementMode.Hidden);
    public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(SfNumericEntry), string.Empty);
    public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create(nameof(PlaceholderColor), typeof(Color), typeof(SfNumericEntry));
    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(SfNumericEntry));
    public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(SfNumericEntry), 14d);
    public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(SfNumericEntry));
    public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(SfNumericEntry), FontAttributes.None);

    public bool AllowNull { get => (bool)GetValue(AllowNullProperty)!; set => SetValue(AllowNullProperty, value); }

    public double Minimum { get => (double)GetValue(MinimumProperty)!; set => SetValue(MinimumProperty, value); }

    public double Maximum { get => (double)GetValue(MaximumProperty)!; set => SetValue(MaximumProperty, value); }

    public double SmallChange { get => (double)GetValue(SmallChangeProperty)!; set => SetValue(SmallChangeProperty, value); }

    public double LargeChange { get => (double)GetValue(LargeChangeProperty)!; set => SetValue(LargeChangeProperty, value); }

    public CultureInfo Culture { get => (CultureInfo)GetValue(CultureProperty)!; set => SetValue(CultureProperty, value); }

    public string? CustomFormat { get => (string?)GetValue(CustomFormatProperty); set => SetValue(CustomFormatProperty, value); }

    public bool IsEditable { get => (bool)GetValue(IsEditableProperty)!; set => SetValue(IsEditableProperty, value); }

    public bool ShowClearButton { get => (bool)GetValue(ShowClearButtonProperty)!; set => SetValue(ShowClearButtonProperty, value); }

    public NumericEntryUpDownPlacementMode UpDownPlacementMode { get => (NumericEntryUpDownPlacementMode)GetValue(UpDownPlacementModeProperty)!; set => SetValue(UpDownPlacementModeProperty, value); }

    public string? Placeholder { get => (string?)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }

    public Color PlaceholderColor { get => (Color)GetValue(PlaceholderColorProperty)!; set => SetValue(PlaceholderColorProperty, value); }

    public Color TextColor { get => (Color)GetValue(TextColorProperty)!; set => SetValue(TextColorProperty, value); }

    public double FontSize { get => (double)GetValue(FontSizeProperty)!; set => SetValue(FontSizeProperty, value); }

    public string? FontFamily { get => (string?)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }

    public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty)!; set => SetValue(FontAttributesProperty, value); }
}
