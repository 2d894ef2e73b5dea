// Stand-in for Syncfusion.Maui.Graphics.Internals.ITextElement: an element's font (family, size, attributes)
// as the text helpers (TextMeasurer, DrawText) read it, and the calls made when a font value changes.
// Font and OnFontChanged, which take Microsoft.Maui.Font, are not here: the MAUI stand-in has no such type.
namespace Syncfusion.Maui.Graphics.Internals;

public interface ITextElement
{
    string FontFamily { get; }

    double FontSize { get; }

    FontAttributes FontAttributes { get; }

    double FontSizeDefaultValueCreator();

    void OnFontAttributesChanged(FontAttributes oldValue, FontAttributes newValue);

    void OnFontFamilyChanged(string oldValue, string newValue);

    void OnFontSizeChanged(double oldValue, double newValue);

    void OnFontAutoScalingEnabledChanged(bool oldValue, bool newValue);
}
