// Stand-in for Syncfusion.Maui.Core.SfIconView: a view showing one built-in icon (Icon) in its text style,
// or a short text (the scheduler's week number) with its accessibility node, a border and a highlight colour.
// Nothing is drawn; the colours and the style are kept, the background colour given is the view's
// BackgroundColor, and a text is measured in the style's font and trimmed to the width with the function it
// was given. No semantics tree is built headless, so addDefaultSemantics changes nothing.
using Syncfusion.Maui.Graphics.Internals;

namespace Syncfusion.Maui.Core;

public class SfIconView : SfView
{
    public static readonly BindableProperty TextStyleProperty = BindableProperty.Create(nameof(TextStyle), typeof(TextStyle), typeof(SfIconView));
    public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(SfIconView));
    public static readonly BindableProperty HighlightColorProperty = BindableProperty.Create(nameof(HighlightColor), typeof(Color), typeof(SfIconView));

    private readonly Func<double, string, string>? _trimText;
    private readonly SemanticsNode? _semanticsNode;
    private ITextElement? _textElement;

    public SfIconView(SfIcon icon, TextStyle? textStyle = null, Color? backgroundColor = null, Color? borderColor = null, bool addDefaultSemantics = true)
    {
        Icon = icon;
        TextStyle = textStyle;
        BackgroundColor = backgroundColor;
        BorderColor = borderColor;
    }

    public SfIconView(SfIcon icon, ITextElement textStyle, string text, Color? borderColor, Color highlightColor, bool isHighlighted, bool isRTL, Func<double, string, string>? trimText, bool isEnabled, SemanticsNode? semanticsNode)
    {
        Icon = icon;
        _textElement = textStyle;
        Text = text;
        BorderColor = borderColor;
        HighlightColor = highlightColor;
        IsHighlighted = isHighlighted;
        IsRTL = isRTL;
        _trimText = trimText;
        _semanticsNode = semanticsNode;
    }

    public SfIcon Icon { get; }

    public TextStyle? TextStyle { get => (TextStyle?)GetValue(TextStyleProperty); set => SetValue(TextStyleProperty, value); }

    public Color? BorderColor { get => (Color?)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }

    public Color? HighlightColor { get => (Color?)GetValue(HighlightColorProperty); set => SetValue(HighlightColorProperty, value); }

    /// <summary>The text shown (for SfIcon.WeekNumber the week number).</summary>
    public string Text { get; set; } = string.Empty;

    public bool IsHighlighted { get; }

    public bool IsRTL { get; }

    /// <summary>Takes the new text style.</summary>
    public void UpdateStyle(ITextElement textStyle)
    {
        _textElement = textStyle;
        InvalidateMeasure();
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
        if (_textElement == null)
        {
            return base.MeasureContent(widthConstraint, heightConstraint);
        }

        var text = _trimText != null && !double.IsInfinity(widthConstraint) ? _trimText(widthConstraint, Text) : Text;
        var size = text.Measure((float)_textElement.FontSize, _textElement.FontAttributes, _textElement.FontFamily);
        return new Size(Math.Min(size.Width, widthConstraint), Math.Min(size.Height, heightConstraint));
    }
}
