// Stand-in for Syncfusion.Maui.Graphics.Internals.FontElement: the shared bindable font properties (family,
// attributes, auto scaling, font) of the controls' text styles; a change is handed to the ITextElement.
namespace Syncfusion.Maui.Graphics.Internals;

/// <summary>The font properties a text style shares.</summary>
public static class FontElement
{
    public static readonly BindableProperty FontFamilyProperty =
        BindableProperty.Create("FontFamily", typeof(string), typeof(ITextElement), null,
            propertyChanged: (b, o, n) => (b as ITextElement)?.OnFontFamilyChanged((string)o!, (string)n!));

    public static readonly BindableProperty FontAttributesProperty =
        BindableProperty.Create("FontAttributes", typeof(FontAttributes), typeof(ITextElement), FontAttributes.None,
            propertyChanged: (b, o, n) => (b as ITextElement)?.OnFontAttributesChanged((FontAttributes)o!, (FontAttributes)n!));

    public static readonly BindableProperty FontAutoScalingEnabledProperty =
        BindableProperty.Create("FontAutoScalingEnabled", typeof(bool), typeof(ITextElement), true,
            propertyChanged: (b, o, n) => (b as ITextElement)?.OnFontAutoScalingEnabledChanged((bool)o!, (bool)n!));

    public static readonly BindableProperty FontProperty =
        BindableProperty.Create("Font", typeof(Microsoft.Maui.Font), typeof(ITextElement), default(Microsoft.Maui.Font),
            propertyChanged: (b, o, n) => (b as ITextElement)?.OnFontChanged((Microsoft.Maui.Font)o!, (Microsoft.Maui.Font)n!));
}
