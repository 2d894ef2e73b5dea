// Stand-in for Syncfusion.Maui.Core.TextStyle: the text style of a Syncfusion part (the glyph colour of a
// SfIconView). Headless the value is only kept.
namespace Syncfusion.Maui.Core;

public class TextStyle : Element
{
    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TextStyle));

    public Color TextColor { get => (Color)GetValue(TextColorProperty)!; set => SetValue(TextColorProperty, value); }
}
