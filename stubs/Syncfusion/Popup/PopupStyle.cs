// Stand-in for Syncfusion.Maui.Popup.PopupStyle: the colours and shape of a popup, given as a resource
// (PopupStyleBase). Headless, the values are only kept.
namespace Syncfusion.Maui.Popup;

public class PopupStyle : Element
{
    public static readonly BindableProperty PopupBackgroundProperty = BindableProperty.Create(nameof(PopupBackground), typeof(Brush), typeof(PopupStyle));
    public static readonly BindableProperty HeaderBackgroundProperty = BindableProperty.Create(nameof(HeaderBackground), typeof(Brush), typeof(PopupStyle));
    public static readonly BindableProperty HeaderTextColorProperty = BindableProperty.Create(nameof(HeaderTextColor), typeof(Color), typeof(PopupStyle));
    public static readonly BindableProperty HeaderFontSizeProperty = BindableProperty.Create(nameof(HeaderFontSize), typeof(double), typeof(PopupStyle), 0d);
    public static readonly BindableProperty FooterBackgroundProperty = BindableProperty.Create(nameof(FooterBackground), typeof(Brush), typeof(PopupStyle));
    public static readonly BindableProperty AcceptButtonBackgroundProperty = BindableProperty.Create(nameof(AcceptButtonBackground), typeof(Brush), typeof(PopupStyle));
    public static readonly BindableProperty AcceptButtonTextColorProperty = BindableProperty.Create(nameof(AcceptButtonTextColor), typeof(Color), typeof(PopupStyle));
    public static readonly BindableProperty DeclineButtonBackgroundProperty = BindableProperty.Create(nameof(DeclineButtonBackground), typeof(Brush), typeof(PopupStyle));
    public static readonly BindableProperty DeclineButtonTextColorProperty = BindableProperty.Create(nameof(DeclineButtonTextColor), typeof(Color), typeof(PopupStyle));
    public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(PopupStyle), default(CornerRadius));

    public Brush? PopupBackground { get => (Brush?)GetValue(PopupBackgroundProperty); set => SetValue(PopupBackgroundProperty, value); }

    public Brush? HeaderBackground { get => (Brush?)GetValue(HeaderBackgroundProperty); set => SetValue(HeaderBackgroundProperty, value); }

    public Color? HeaderTextColor { get => (Color?)GetValue(HeaderTextColorProperty); set => SetValue(HeaderTextColorProperty, value); }

    public double HeaderFontSize { get => (double)GetValue(HeaderFontSizeProperty)!; set => SetValue(HeaderFontSizeProperty, value); }

    public Brush? FooterBackground { get => (Brush?)GetValue(FooterBackgroundProperty); set => SetValue(FooterBackgroundProperty, value); }

    public Brush? AcceptButtonBackground { get => (Brush?)GetValue(AcceptButtonBackgroundProperty); set => SetValue(AcceptButtonBackgroundProperty, value); }

    public Color? AcceptButtonTextColor { get => (Color?)GetValue(AcceptButtonTextColorProperty); set => SetValue(AcceptButtonTextColorProperty, value); }

    public Brush? DeclineButtonBackground { get => (Brush?)GetValue(DeclineButtonBackgroundProperty); set => SetValue(DeclineButtonBackgroundProperty, value); }

    public Color? DeclineButtonTextColor { get => (Color?)GetValue(DeclineButtonTextColorProperty); set => SetValue(DeclineButtonTextColorProperty, value); }

    public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty)!; set => SetValue(CornerRadiusProperty, value); }
}
