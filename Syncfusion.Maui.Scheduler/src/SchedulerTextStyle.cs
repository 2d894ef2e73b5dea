using Syncfusion.Maui.Graphics.Internals;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The font and colour of a text the scheduler shows (header, view header, appointments, cells). A change raises PropertyChanged, which the scheduler listens to.
/// </summary>
public class SchedulerTextStyle : Element, ITextElement
{
    /// <summary>
    /// Identifies the <see cref="TextColor"/> dependency property.
    /// </summary>
    public static readonly BindableProperty TextColorProperty =
        BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(SchedulerTextStyle), defaultValue: Colors.Black);

    /// <summary>
    /// Identifies the <see cref="FontSize"/> dependency property.
    /// </summary>
    public static readonly BindableProperty FontSizeProperty =
        BindableProperty.Create(nameof(FontSize), typeof(double), typeof(SchedulerTextStyle), defaultValue: -1d);

    /// <summary>
    /// Identifies the <see cref="FontAttributes"/> dependency property.
    /// </summary>
    public static readonly BindableProperty FontAttributesProperty =
        BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(SchedulerTextStyle), defaultValue: FontAttributes.None);

    /// <summary>
    /// Identifies the <see cref="FontFamily"/> dependency property.
    /// </summary>
    public static readonly BindableProperty FontFamilyProperty =
        BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(SchedulerTextStyle), defaultValue: null);

    /// <summary>
    /// Gets or sets the colour of the text.
    /// </summary>
    public Color TextColor
    {
        // BindableObject raises PropertyChanged only when the value really changes, so setting the
        // same colour again does not refresh the scheduler.
        get { return (Color)this.GetValue(TextColorProperty); }
        set { this.SetValue(TextColorProperty, value); }
    }

    /// <summary>
    /// Gets or sets the size of the font; -1 takes the size the view uses by default.
    /// </summary>
    public double FontSize
    {
        // -1 is the marker for the view's default size; the helpers test for exactly -1, so 0 or
        // another negative value is used as given.
        get { return (double)this.GetValue(FontSizeProperty); }
        set { this.SetValue(FontSizeProperty, value); }
    }

    /// <summary>
    /// Gets or sets whether the font is bold or italic.
    /// </summary>
    public FontAttributes FontAttributes
    {
        // A flags value: Bold and Italic can be combined.
        get { return (FontAttributes)this.GetValue(FontAttributesProperty); }
        set { this.SetValue(FontAttributesProperty, value); }
    }

    /// <summary>
    /// Gets or sets the family of the font.
    /// </summary>
    public string FontFamily
    {
        // Null by default even though the type is a non-nullable string; readers must allow for
        // null.
        get { return (string)this.GetValue(FontFamilyProperty); }
        set { this.SetValue(FontFamilyProperty, value); }
    }
}
