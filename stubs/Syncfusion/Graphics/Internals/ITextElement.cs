// Stand-in for Syncfusion.Maui.Graphics.Internals.ITextElement: the font and colour of a text a control shows.
namespace Syncfusion.Maui.Graphics.Internals;

public interface ITextElement
{
    Color TextColor { get; }

    double FontSize { get; }

    FontAttributes FontAttributes { get; }

    string FontFamily { get; }
}
