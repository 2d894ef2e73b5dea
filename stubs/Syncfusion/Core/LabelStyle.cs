// Stand-in for Syncfusion.Maui.Core.LabelStyle: the text style of a label a Syncfusion control shows
// (the hint and helper texts of SfTextInputLayout). Headless, the values are only kept.
namespace Syncfusion.Maui.Core;

public class LabelStyle : Element
{
    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(LabelStyle));
    public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(LabelStyle), -1d);
    public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(LabelStyle));
    public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(LabelStyle), FontAttributes.None);

    public Color TextColor { get => (Color)GetValue(TextColorProperty)!; set => SetValue(TextColorProperty, value); }

    public double FontSize { get => (double)GetValue(FontSizeProperty)!; set => SetValue(FontSizeProperty, value); }

    public string? FontFamily { get => (string?)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }

    public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty)!; set => SetValue(FontAttributesProperty, value); }
}
