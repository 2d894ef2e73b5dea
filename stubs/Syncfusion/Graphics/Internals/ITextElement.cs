// Stand-in for Syncfusion.Maui.Graphics.Internals.ITextElement: the font and colour of a text a control shows.
namespace Syncfusion.Maui.Graphics.Internals;

public interface ITextElement
{
    Color TextColor { get; }

    double FontSize { get; }

    FontAttributes FontAttributes { get; }

    string FontFamily { get; }

    /// <summary>The font the family, size and attributes make.</summary>
    Microsoft.Maui.Font Font => Microsoft.Maui.Font.OfSize(FontFamily, FontSize);

    /// <summary>The font size used when none is set.</summary>
    double FontSizeDefaultValueCreator() => 14d;

    void OnFontAttributesChanged(FontAttributes oldValue, FontAttributes newValue)
    {
    }

    void OnFontChanged(Microsoft.Maui.Font oldValue, Microsoft.Maui.Font newValue)
    {
    }

    void OnFontFamilyChanged(string oldValue, string newValue)
    {
    }

    void OnFontSizeChanged(double oldValue, double newValue)
    {
    }

    void OnFontAutoScalingEnabledChanged(bool oldValue, bool newValue)
    {
    }
}
