// Stand-in for the MAUI views the parts use (Label, Button, Entry, Switch, CheckBox, ActivityIndicator,
// Image, BoxView, DatePicker) with formatted text and image sources. The device (stubs/Host) reads
// their properties to show them and calls SendClicked/Text/IsToggled to act on them.
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls;

[ContentProperty(nameof(Text))]
public class Label : View, IPadding
{
    public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Label), default(Thickness));

    public Thickness Padding { get => (Thickness)GetValue(PaddingProperty)!; set => SetValue(PaddingProperty, value); }

    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Label));
    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Label));
    public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(Label), 14d);
    public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(Label));
    public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(Label), FontAttributes.None);
    public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create(nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(Label), TextAlignment.Start);
    public static readonly BindableProperty VerticalTextAlignmentProperty = BindableProperty.Create(nameof(VerticalTextAlignment), typeof(TextAlignment), typeof(Label), TextAlignment.Start);
    public static readonly BindableProperty TextTypeProperty = BindableProperty.Create(nameof(TextType), typeof(TextType), typeof(Label), TextType.Text);
    public static readonly BindableProperty LineBreakModeProperty = BindableProperty.Create(nameof(LineBreakMode), typeof(LineBreakMode), typeof(Label), LineBreakMode.WordWrap);
    public static readonly BindableProperty TextDecorationsProperty = BindableProperty.Create(nameof(TextDecorations), typeof(TextDecorations), typeof(Label), TextDecorations.None);
    public static readonly BindableProperty FormattedTextProperty = BindableProperty.Create(nameof(FormattedText), typeof(FormattedString), typeof(Label),
        propertyChanged: (b, o, n) =>
        {
            if (n is FormattedString formatted)
            {
                formatted.Parent = (Label)b;
            }
        });

    public static readonly BindableProperty MaxLinesProperty = BindableProperty.Create(nameof(MaxLines), typeof(int), typeof(Label), -1);

    public int MaxLines { get => (int)GetValue(MaxLinesProperty)!; set => SetValue(MaxLinesProperty, value); }


    public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }

    public Color TextColor { get => (Color)GetValue(TextColorProperty)!; set => SetValue(TextColorProperty, value); }

    [TypeConverter(typeof(FontSizeConverter))]
    public double FontSize { get => (double)GetValue(FontSizeProperty)!; set => SetValue(FontSizeProperty, value); }

    public string? FontFamily { get => (string?)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }

    public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty)!; set => SetValue(FontAttributesProperty, value); }

    public TextAlignment HorizontalTextAlignment { get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty)!; set => SetValue(HorizontalTextAlignmentProperty, value); }

    public TextAlignment VerticalTextAlignment { get => (TextAlignment)GetValue(VerticalTextAlignmentProperty)!; set => SetValue(VerticalTextAlignmentProperty, value); }

    public TextType TextType { get => (TextType)GetValue(TextTypeProperty)!; set => SetValue(TextTypeProperty, value); }

    public LineBreakMode LineBreakMode { get => (LineBreakMode)GetValue(LineBreakModeProperty)!; set => SetValue(LineBreakModeProperty, value); }

    public TextDecorations TextDecorations { get => (TextDecorations)GetValue(TextDecorationsProperty)!; set => SetValue(TextDecorationsProperty, value); }

    public FormattedString? FormattedText { get => (FormattedString?)GetValue(FormattedTextProperty); set => SetValue(FormattedTextProperty, value); }

    internal override IEnumerable<Element> OwnLogicalChildren =>
        (FormattedText != null ? new Element[] { FormattedText } : []).Concat(base.OwnLogicalChildren);

    /// <summary>The text as shown: the text, or the spans of the formatted text.</summary>
    internal string ShownText => FormattedText != null ? string.Concat(FormattedText.Spans.Select(s => s.Text)) : Text ?? string.Empty;

    /// <summary>
    /// Width is guessed as 0.6 of the font size per shown character, capped at a finite width
    /// constraint, and height as one line of 1.4 times the font size, so wrapping, MaxLines and
    /// Padding never change the size, whereas MAUI measures text on the platform. Example: "Hello"
    /// at size 14 gives 5 × 14 × 0.6 = 42 by 19.6.
    /// </summary>
    protected override Size MeasureOverride(double widthConstraint, double heightConstraint) =>
        new(Math.Min(ShownText.Length * FontSize * 0.6, double.IsInfinity(widthConstraint) ? double.MaxValue : widthConstraint), FontSize * 1.4);
}

/// <summary>Named font sizes of XAML (Small, Medium, Large, ...) or a number.</summary>
public class FontSizeConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType) => sourceType == typeof(string);

    /// <summary>
    /// Named sizes map to fixed numbers here, whereas MAUI takes them from the platform, so there
    /// they can differ between platforms. Any other text must parse as an invariant-culture number,
    /// or double.Parse throws.
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value) =>
        ((string)value).Trim() switch
        {
            "Micro" => 10d,
            "Small" => 12d,
            "Default" or "Body" => 14d,
            "Medium" => 16d,
            "Large" or "Subtitle" => 20d,
            "Title" => 24d,
            "Header" => 14d,
            var text => double.Parse(text, CultureInfo.InvariantCulture)
        };
}

[ContentProperty(nameof(Spans))]
public class FormattedString : Element
{
    private readonly ObservableCollection<Span> _spans = new();

    public FormattedString()
    {
        _spans.CollectionChanged += (s, e) =>
        {
            foreach (Span span in e.NewItems ?? Array.Empty<Span>())
            {
                span.Parent = this;
            }
        };
    }

    public IList<Span> Spans => _spans;

    internal override IEnumerable<Element> OwnLogicalChildren => _spans;

    public override string ToString() => string.Concat(_spans.Select(s => s.Text));
}

[ContentProperty(nameof(Text))]
public class Span : Element
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Span));
    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Span));
    public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(Span), 14d);
    public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(Span));
    public static readonly BindableProperty TextDecorationsProperty = BindableProperty.Create(nameof(TextDecorations), typeof(TextDecorations), typeof(Span), TextDecorations.None);

    private readonly ObservableCollection<IGestureRecognizer> _gestureRecognizers = new();

    public Span()
    {
        _gestureRecognizers.CollectionChanged += (s, e) =>
        {
            foreach (var recognizer in e.NewItems?.OfType<Element>() ?? [])
            {
                recognizer.Parent = this;
            }
        };
    }

    public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }

    public Color TextColor { get => (Color)GetValue(TextColorProperty)!; set => SetValue(TextColorProperty, value); }

    [TypeConverter(typeof(FontSizeConverter))]
    public double FontSize { get => (double)GetValue(FontSizeProperty)!; set => SetValue(FontSizeProperty, value); }

    public string? FontFamily { get => (string?)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }

    public TextDecorations TextDecorations { get => (TextDecorations)GetValue(TextDecorationsProperty)!; set => SetValue(TextDecorationsProperty, value); }

    public IList<IGestureRecognizer> GestureRecognizers => _gestureRecognizers;

    internal override IEnumerable<Element> OwnLogicalChildren => _gestureRecognizers.OfType<Element>();
}

public class Button : View
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Button));
    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Button));
    public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(Button), 14d);
    public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(Button));
    public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(Button), FontAttributes.None);
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(Button));
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(Button));
    public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(int), typeof(Button), -1);
    public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(Button));

    public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }

    public Color TextColor { get => (Color)GetValue(TextColorProperty)!; set => SetValue(TextColorProperty, value); }

    [TypeConverter(typeof(FontSizeConverter))]
    public double FontSize { get => (double)GetValue(FontSizeProperty)!; set => SetValue(FontSizeProperty, value); }

    public string? FontFamily { get => (string?)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }

    public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty)!; set => SetValue(FontAttributesProperty, value); }

    public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

    public object? CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

    public int CornerRadius { get => (int)GetValue(CornerRadiusProperty)!; set => SetValue(CornerRadiusProperty, value); }

    public ImageSource? ImageSource { get => (ImageSource?)GetValue(ImageSourceProperty); set => SetValue(ImageSourceProperty, value); }

    public event EventHandler? Clicked;

    public event EventHandler? Pressed;

    public event EventHandler? Released;

    /// <summary>A tap on the button: the Clicked event, then the command.</summary>
    public void SendClicked()
    {
        if (!IsEnabled)
        {
            return;
        }

        Pressed?.Invoke(this, EventArgs.Empty);
        Released?.Invoke(this, EventArgs.Empty);
        Clicked?.Invoke(this, EventArgs.Empty);
        // CanExecute is asked only at the tap, and a false result just skips Execute; IsEnabled is
        // left alone, whereas a MAUI button disables itself while its command cannot run and
        // follows CanExecuteChanged.
        if (Command?.CanExecute(CommandParameter) == true)
        {
            Command.Execute(CommandParameter);
        }
    }

    /// <summary>
    /// A rough size of 0.6 of the font size per character plus 20 each way, ignoring ImageSource
    /// and both constraints, unlike MAUI's platform measure. Example: "OK" at size 14 gives 2 × 14
    /// × 0.6 + 20 = 36.8 by 14 × 1.4 + 20 = 39.6; a null Text gives 20 wide.
    /// </summary>
    protected override Size MeasureOverride(double widthConstraint, double heightConstraint) =>
        new((Text?.Length ?? 0) * FontSize * 0.6 + 20, FontSize * 1.4 + 20);
}

public class TextChangedEventArgs(string? oldTextValue, string? newTextValue) : EventArgs
{
    public string? OldTextValue { get; } = oldTextValue;

    public string? NewTextValue { get; } = newTextValue;
}

public abstract class InputView : View
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(InputView), null, BindingMode.TwoWay,
        propertyChanged: (b, o, n) => ((InputView)b).TextChanged?.Invoke(b, new TextChangedEventArgs((string?)o, (string?)n)));
    public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(InputView));
    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(InputView));
    public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(InputView), 14d);
    public static readonly BindableProperty IsReadOnlyProperty = BindableProperty.Create(nameof(IsReadOnly), typeof(bool), typeof(InputView), false);
    public static readonly BindableProperty MaxLengthProperty = BindableProperty.Create(nameof(MaxLength), typeof(int), typeof(InputView), int.MaxValue);
    public static readonly BindableProperty KeyboardProperty = BindableProperty.Create(nameof(Keyboard), typeof(Keyboard), typeof(InputView), Keyboard.Default);
    public static readonly BindableProperty CursorPositionProperty = BindableProperty.Create(nameof(CursorPosition), typeof(int), typeof(InputView), 0);
    public static readonly BindableProperty SelectionLengthProperty = BindableProperty.Create(nameof(SelectionLength), typeof(int), typeof(InputView), 0);

    public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }

    public string? Placeholder { get => (string?)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }

    public Color TextColor { get => (Color)GetValue(TextColorProperty)!; set => SetValue(TextColorProperty, value); }

    [TypeConverter(typeof(FontSizeConverter))]
    public double FontSize { get => (double)GetValue(FontSizeProperty)!; set => SetValue(FontSizeProperty, value); }

    public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty)!; set => SetValue(IsReadOnlyProperty, value); }

    public int MaxLength { get => (int)GetValue(MaxLengthProperty)!; set => SetValue(MaxLengthProperty, value); }

    public Keyboard Keyboard { get => (Keyboard)GetValue(KeyboardProperty)!; set => SetValue(KeyboardProperty, value); }

    public int CursorPosition { get => (int)GetValue(CursorPositionProperty)!; set => SetValue(CursorPositionProperty, value); }

    public int SelectionLength { get => (int)GetValue(SelectionLengthProperty)!; set => SetValue(SelectionLengthProperty, value); }

    public event EventHandler<TextChangedEventArgs>? TextChanged;

    public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create(nameof(PlaceholderColor), typeof(Color), typeof(InputView));
    public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(InputView));
    public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(InputView), FontAttributes.None);

    public Color PlaceholderColor { get => (Color)GetValue(PlaceholderColorProperty)!; set => SetValue(PlaceholderColorProperty, value); }

    public string? FontFamily { get => (string?)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }

    public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty)!; set => SetValue(FontAttributesProperty, value); }

    /// <summary>
    /// Fills a finite width constraint and takes 200 when it is infinite; height is one line of 1.4
    /// times the font size plus 20, whatever the text or its length, unlike MAUI's platform
    /// measure.
    /// </summary>
    protected override Size MeasureOverride(double widthConstraint, double heightConstraint) =>
        new(double.IsInfinity(widthConstraint) ? 200 : widthConstraint, FontSize * 1.4 + 20);
}

public class Entry : InputView
{
    public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create(nameof(IsPassword), typeof(bool), typeof(Entry), false);
    public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create(nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(Entry), TextAlignment.Start);

    public bool IsPassword { get => (bool)GetValue(IsPasswordProperty)!; set => SetValue(IsPasswordProperty, value); }

    public TextAlignment HorizontalTextAlignment { get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty)!; set => SetValue(HorizontalTextAlignmentProperty, value); }
}

public class Editor : InputView
{
}

public class Switch : View
{
    public static readonly BindableProperty IsToggledProperty = BindableProperty.Create(nameof(IsToggled), typeof(bool), typeof(Switch), false, BindingMode.TwoWay,
        propertyChanged: (b, o, n) => ((Switch)b).Toggled?.Invoke(b, new ToggledEventArgs((bool)n)));
    public static readonly BindableProperty OnColorProperty = BindableProperty.Create(nameof(OnColor), typeof(Color), typeof(Switch));
    public static readonly BindableProperty ThumbColorProperty = BindableProperty.Create(nameof(ThumbColor), typeof(Color), typeof(Switch));

    public bool IsToggled { get => (bool)GetValue(IsToggledProperty)!; set => SetValue(IsToggledProperty, value); }

    public Color OnColor { get => (Color)GetValue(OnColorProperty)!; set => SetValue(OnColorProperty, value); }

    public Color ThumbColor { get => (Color)GetValue(ThumbColorProperty)!; set => SetValue(ThumbColorProperty, value); }

    public event EventHandler<ToggledEventArgs>? Toggled;
}

public class ToggledEventArgs(bool value) : EventArgs
{
    public bool Value { get; } = value;
}

public class CheckBox : View
{
    public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CheckBox), false, BindingMode.TwoWay,
        propertyChanged: (b, o, n) => ((CheckBox)b).CheckedChanged?.Invoke(b, new CheckedChangedEventArgs((bool)n)));
    public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(CheckBox));

    public bool IsChecked { get => (bool)GetValue(IsCheckedProperty)!; set => SetValue(IsCheckedProperty, value); }

    public Color Color { get => (Color)GetValue(ColorProperty)!; set => SetValue(ColorProperty, value); }

    public event EventHandler<CheckedChangedEventArgs>? CheckedChanged;
}

public class CheckedChangedEventArgs(bool value) : EventArgs
{
    public bool Value { get; } = value;
}

public class ActivityIndicator : View
{
    public static readonly BindableProperty IsRunningProperty = BindableProperty.Create(nameof(IsRunning), typeof(bool), typeof(ActivityIndicator), false);
    public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(ActivityIndicator));

    public bool IsRunning { get => (bool)GetValue(IsRunningProperty)!; set => SetValue(IsRunningProperty, value); }

    public Color Color { get => (Color)GetValue(ColorProperty)!; set => SetValue(ColorProperty, value); }
}

public class BoxView : View
{
    public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(BoxView));
    public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(BoxView), default(CornerRadius));

    public Color Color { get => (Color)GetValue(ColorProperty)!; set => SetValue(ColorProperty, value); }

    public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty)!; set => SetValue(CornerRadiusProperty, value); }
}

public class Image : View
{
    public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(Image));
    public static readonly BindableProperty AspectProperty = BindableProperty.Create(nameof(Aspect), typeof(Aspect), typeof(Image), Aspect.AspectFit);

    public ImageSource? Source { get => (ImageSource?)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }

    public Aspect Aspect { get => (Aspect)GetValue(AspectProperty)!; set => SetValue(AspectProperty, value); }
}

public class DatePicker : View
{
    /// <summary>
    /// DateTime.Today is read once, when the type's static fields are set up, so every picker
    /// starts at that same date, while MAUI gives each picker today's date when it is made. Date is
    /// also not kept between MinimumDate and MaximumDate here, while MAUI clamps it.
    /// </summary>
    public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(DateTime), typeof(DatePicker), DateTime.Today, BindingMode.TwoWay);
    public static readonly BindableProperty FormatProperty = BindableProperty.Create(nameof(Format), typeof(string), typeof(DatePicker), "d");

    public DateTime Date { get => (DateTime)GetValue(DateProperty)!; set => SetValue(DateProperty, value); }

    public string Format { get => (string)GetValue(FormatProperty)!; set => SetValue(FormatProperty, value); }

    public static readonly BindableProperty MinimumDateProperty = BindableProperty.Create(nameof(MinimumDate), typeof(DateTime), typeof(DatePicker), new DateTime(1900, 1, 1));
    public static readonly BindableProperty MaximumDateProperty = BindableProperty.Create(nameof(MaximumDate), typeof(DateTime), typeof(DatePicker), new DateTime(2100, 12, 31));

    public DateTime MinimumDate { get => (DateTime)GetValue(MinimumDateProperty)!; set => SetValue(MinimumDateProperty, value); }

    public DateTime MaximumDate { get => (DateTime)GetValue(MaximumDateProperty)!; set => SetValue(MaximumDateProperty, value); }
}

[TypeConverter(typeof(ImageSourceConverter))]
public abstract class ImageSource : Element
{
    public static ImageSource FromFile(string file) => new FileImageSource { File = file };

    public static ImageSource FromStream(Func<Stream> stream) => new StreamImageSource { Stream = _ => Task.FromResult(stream()) };

    public static ImageSource FromUri(Uri uri) => new UriImageSource { Uri = uri };

    /// <summary>
    /// This always gives a file source here; MAUI's string conversion gives a URI source for an
    /// absolute URI that is not a file URI.
    /// </summary>
    public static implicit operator ImageSource(string source) => FromFile(source);

    /// <summary>
    /// This is always false here; in MAUI, a file source with no file or a URI source with no URI
    /// reports itself empty.
    /// </summary>
    public virtual bool IsEmpty => false;
}

public class ImageSourceConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType) => sourceType == typeof(string);

    public override object ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
    {
        var text = ((string)value).Trim();
        // Only http and https become URI sources here; MAUI's converter makes a URI source for any
        // absolute URI that is not a file URI.
        return Uri.TryCreate(text, UriKind.Absolute, out var uri) && uri.Scheme is "http" or "https"
            ? ImageSource.FromUri(uri)
            : ImageSource.FromFile(text);
    }
}

[TypeConverter(typeof(FileImageSourceConverter))]
public class FileImageSource : ImageSource
{
    public static readonly BindableProperty FileProperty = BindableProperty.Create(nameof(File), typeof(string), typeof(FileImageSource));

    public string? File { get => (string?)GetValue(FileProperty); set => SetValue(FileProperty, value); }

    public static implicit operator FileImageSource(string file) => new() { File = file };

    public override string ToString() => File ?? string.Empty;
}

public class FileImageSourceConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType) => sourceType == typeof(string);

    public override object ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value) => new FileImageSource { File = (string)value };
}

public class StreamImageSource : ImageSource
{
    public Func<CancellationToken, Task<Stream>>? Stream { get; set; }
}

public class UriImageSource : ImageSource
{
    public Uri? Uri { get; set; }

    public override string ToString() => Uri?.ToString() ?? string.Empty;
}

public class FontImageSource : ImageSource
{
    public static readonly BindableProperty GlyphProperty = BindableProperty.Create(nameof(Glyph), typeof(string), typeof(FontImageSource));
    public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(FontImageSource));
    public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(FontImageSource));
    public static readonly BindableProperty SizeProperty = BindableProperty.Create(nameof(Size), typeof(double), typeof(FontImageSource), 30d);

    public string? Glyph { get => (string?)GetValue(GlyphProperty); set => SetValue(GlyphProperty, value); }

    public string? FontFamily { get => (string?)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }

    public Color Color { get => (Color)GetValue(ColorProperty)!; set => SetValue(ColorProperty, value); }

    public double Size { get => (double)GetValue(SizeProperty)!; set => SetValue(SizeProperty, value); }
}
