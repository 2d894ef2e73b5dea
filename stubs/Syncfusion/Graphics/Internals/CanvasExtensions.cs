// Stand-in for the DrawText helper of Syncfusion.Maui.Graphics.Internals: draws a text on a canvas in an
// element's font, aligned in a rectangle. It hands the text to the canvas (DrawString); the caller sets the
// colour. Headless no canvas is ever given, so nothing is drawn.
namespace Syncfusion.Maui.Graphics.Internals;

public static class CanvasExtensions
{
    public static void DrawText(this ICanvas canvas, string value, RectF rect, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment, ITextElement textElement)
    {
        var weight = textElement.FontAttributes.HasFlag(FontAttributes.Bold) ? FontWeights.Bold : FontWeights.Normal;
        var style = textElement.FontAttributes.HasFlag(FontAttributes.Italic) ? FontStyleType.Italic : FontStyleType.Normal;
        canvas.Font = new Microsoft.Maui.Graphics.Font(textElement.FontFamily, weight, style);
        if (textElement.FontSize > 0)
        {
            canvas.FontSize = (float)textElement.FontSize;
        }

        canvas.DrawString(value, rect, horizontalAlignment, verticalAlignment);
    }
}
