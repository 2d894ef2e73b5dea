// Stand-in for Syncfusion.Maui.Calendar.SfIconView: a view showing an icon or a short text (the scheduler's
// week number) in a text style, with its accessibility node. Nothing is drawn; the text is measured in the
// style's font and trimmed to the width with the function it was given.
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Graphics.Internals;

namespace Syncfusion.Maui.Calendar;

public class SfIconView : SfView
{
    private readonly Func<double, string, string>? _trimText;
    private readonly SemanticsNode? _semanticsNode;
    private ITextElement _textStyle;

    public SfIconView(SfIcon icon, ITextElement textStyle, string text, Color? borderColor, Color highlightColor, bool isHighlighted, bool isRTL, Func<double, string, string>? trimText, bool isEnabled, SemanticsNode? semanticsNode)
    {
        this.Icon = icon;
        _textStyle = textStyle;
        this.Text = text;
        this.BorderColor = borderColor;
        this.HighlightColor = highlightColor;
        this.IsHighlighted = isHighlighted;
        this.IsRTL = isRTL;
        _trimText = trimText;
        _semanticsNode = semanticsNode;
    }

    public SfIcon Icon { get; }

    /// <summary>The text shown (for SfIcon.WeekNumber the week number).</summary>
    public string Text { get; set; }

    public Color? BorderColor { get; }

    public Color HighlightColor { get; }

    public bool IsHighlighted { get; }

    public bool IsRTL { get; }

    /// <summary>Takes the new text style.</summary>
    public void UpdateStyle(ITextElement textStyle)
    {
        _textStyle = textStyle;
        this.InvalidateMeasure();
    }

    /// <summary>Puts the new text in the accessibility node.</summary>
    public void UpdateSemantics(string text)
    {
        if (_semanticsNode != null)
        {
            _semanticsNode.Text = text;
        }
    }

    protected override Size MeasureContent(double widthConstraint, double heightConstraint)
    {
        var text = _trimText != null && !double.IsInfinity(widthConstraint) ? _trimText(widthConstraint, this.Text) : this.Text;
        var size = text.Measure((float)_textStyle.FontSize, _textStyle.FontAttributes, _textStyle.FontFamily);
        return new Size(Math.Min(size.Width, widthConstraint), Math.Min(size.Height, heightConstraint));
    }
}
