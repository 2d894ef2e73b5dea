// Stand-in for Syncfusion.Maui.Inputs.SfMaskedEntry: an entry whose text follows a mask (Mask, PromptChar).
// Headless the mask is only kept: Value (two-way) is the text as typed.
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Inputs;

public class SfMaskedEntry : View
{
    public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(object), typeof(SfMaskedEntry), null, BindingMode.TwoWay);
    public static readonly BindableProperty MaskProperty = BindableProperty.Create(nameof(Mask), typeof(string), typeof(SfMaskedEntry));
    public static readonly BindableProperty PromptCharProperty = BindableProperty.Create(nameof(PromptChar), typeof(char), typeof(SfMaskedEntry), '_');
    public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(SfMaskedEntry), string.Empty);

    public SfMaskedEntry()
    {
        LicenseHelper.ValidateLicense(this);
    }

    public object? Value { get => GetValue(ValueProperty); set => SetValue(ValueProperty, value); }

    public string? Mask { get => (string?)GetValue(MaskProperty); set => SetValue(MaskProperty, value); }

    public char PromptChar { get => (char)GetValue(PromptCharProperty)!; set => SetValue(PromptCharProperty, value); }

    public string? Placeholder { get => (string?)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
}
