// Stand-in for Syncfusion.Maui.Graphics.Internals' string.Measure: the size a text takes in a font. With no
// platform font engine here, a character is taken as 0.6 of the font size wide (bold 0.65) and a line as 1.4
// of it high, as the Maui stand-in's Label measures.
namespace Syncfusion.Maui.Graphics.Internals;

public static class TextMeasureExtensions
{
    public static Size Measure(this string text, float fontSize, FontAttributes attributes = FontAttributes.None, string? fontFamily = null)
    {
        var charWidth = attributes.HasFlag(FontAttributes.Bold) ? 0.65 : 0.6;
        return new Size((text?.Length ?? 0) * fontSize * charWidth, fontSize * 1.4);
    }
}
