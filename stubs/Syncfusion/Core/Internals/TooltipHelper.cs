// Stand-in for Syncfusion.Maui.Core.Internals.TooltipHelper: the tooltip a control shows beside a target
// rectangle (Show) until hidden (Hide), in its colours, font size and padding, on the side Position names.
// Showing or hiding asks the owner to redraw through the action it gave. Nothing is drawn headless: Draw
// paints nothing.
namespace Syncfusion.Maui.Core.Internals;

public class TooltipHelper(Action invalidate)
{
    private bool _shown;

    public Color? Background { get; set; }

    public Color? TextColor { get; set; }

    public double FontSize { get; set; }

    public Thickness Padding { get; set; }

    public TooltipPosition Position { get; set; }

    public string? Text { get; set; }

    public void Show(Rect boundary, Rect targetRect)
    {
        _shown = true;
        invalidate();
    }

    public void Hide()
    {
        if (_shown)
        {
            _shown = false;
            invalidate();
        }
    }

    public void Draw(ICanvas canvas)
    {
    }
}
