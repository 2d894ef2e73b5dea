// Stand-in for Syncfusion.Maui.Graphics.Internals.TextMeasurer: the size a text takes in an element's font.
// Measured with SkiaSharp in the named family (or the default one) at the element's size (its default size
// when it has none): the advance width, and the font's line spacing as height. Where no font is installed
// the typeface is empty and a text measures zero wide.
using SkiaSharp;

namespace Syncfusion.Maui.Graphics.Internals;

public class TextMeasurer
{
    public static TextMeasurer CreateTextMeasurer() => new();

    public Size MeasureText(string text, ITextElement textElement)
    {
        var style = textElement.FontAttributes switch
        {
            FontAttributes.Bold => SKFontStyle.Bold,
            FontAttributes.Italic => SKFontStyle.Italic,
            FontAttributes.Bold | FontAttributes.Italic => SKFontStyle.BoldItalic,
            _ => SKFontStyle.Normal,
        };
        var size = textElement.FontSize > 0 ? textElement.FontSize : textElement.FontSizeDefaultValueCreator();
        using var font = new SKFont(SKTypeface.FromFamilyName(textElement.FontFamily, style), (float)size);
        return new Size(font.MeasureText(text ?? string.Empty), font.Spacing);
    }
}
