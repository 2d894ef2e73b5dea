// Stand-in for Syncfusion.Maui.Core.SfIconView: a view showing one built-in icon (Icon) in its text style,
// with a border and a highlight colour. Nothing is drawn; the colours and the style are kept, and the
// background colour given is the view's BackgroundColor. No semantics tree is built headless, so
// addDefaultSemantics changes nothing.
namespace Syncfusion.Maui.Core;

public class SfIconView : View
{
    public static readonly BindableProperty TextStyleProperty = BindableProperty.Create(nameof(TextStyle), typeof(TextStyle), typeof(SfIconView));
    public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(SfIconView));
    public static readonly BindableProperty HighlightColorProperty = BindableProperty.Create(nameof(HighlightColor), typeof(Color), typeof(SfIconView));

    public SfIconView(SfIcon icon, TextStyle? textStyle = null, Color? backgroundColor = null, Color? borderColor = null, bool addDefaultSemantics = true)
    {
        Icon = icon;
        TextStyle = textStyle;
        BackgroundColor = backgroundColor;
        BorderColor = borderColor;
    }

    public SfIcon Icon { get; }

    public TextStyle? TextStyle { get => (TextStyle?)GetValue(TextStyleProperty); set => SetValue(TextStyleProperty, value); }

    public Color? BorderColor { get => (Color?)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }

    public Color? HighlightColor { get => (Color?)GetValue(HighlightColorProperty); set => SetValue(HighlightColorProperty, value); }
}
