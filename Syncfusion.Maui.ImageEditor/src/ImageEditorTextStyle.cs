using Syncfusion.Maui.Graphics.Internals;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Represents the text style properties for customizing the appearance of text elements.
    /// </summary>
    public class ImageEditorTextStyle : BindableObject, ITextElement
    {
        /// <summary>
        /// Gets or sets the text color.
        /// </summary>
        /// <value>
        /// A Color or value representing the color of the text.
        /// </value>
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(
                nameof(TextColor),
                typeof(Color),
                typeof(ImageEditorTextStyle),
                Color.FromArgb("#000000"),
                BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets the font size.
        /// </summary>
        /// <value>
        /// A floating-point number representing the size of the font in device-independent units.
        /// </value>
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(
                nameof(FontSize),
                typeof(double),
                typeof(ImageEditorTextStyle),
                -1.0,
                BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        /// <value>
        /// A string representing the font family to use for rendering the text.
        /// </value>
        public static readonly BindableProperty FontFamilyProperty = FontElement.FontFamilyProperty;

        /// <summary>
        /// Gets or sets the font attributes.
        /// </summary>
        /// <value>
        /// A value representing the font attributes applied to the text.
        /// Possible values: None, Italic, Bold.
        /// </value>
        public static readonly BindableProperty FontAttributesProperty = FontElement.FontAttributesProperty;


        /// <summary>
        /// Gets or sets a value indicating whether the font should automatically scale according to the screen size.
        /// </summary>
        /// <value>
        /// <b>true</b> if the font should automatically scale; otherwise, <b>false</b>.
        /// </value>
        public static readonly BindableProperty FontAutoScalingEnabledProperty = FontElement.FontAutoScalingEnabledProperty;

        /// <summary>
        /// Gets or sets the text color.
        /// </summary>
        /// <value>
        /// A Color or value representing the color of the text.
        /// </value>
        public Color TextColor
        {
            // Defaults to opaque black, because a six-digit hex string is read as RGB with full
            // alpha.
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font size.
        /// </summary>
        /// <value>
        /// A floating-point number representing the size of the font in device-independent units.
        /// </value>
        public double FontSize
        {
            // FontSizeProperty is declared by this class with a constant -1.0 default. The 30 from
            // FontSizeDefaultValueCreator does not apply to it.
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        /// <value>
        /// A string representing the font family to use for rendering the text.
        /// </value>
        public string FontFamily
        {
            // FontFamily, FontAttributes and FontAutoScalingEnabled reuse the shared FontElement
            // properties instead of declaring their own. Their defaults and change handling
            // therefore follow FontElement.
            get { return (string)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font attributes.
        /// </summary>
        /// <value>
        /// A value representing the font attributes applied to the text.
        /// Possible values: None, Italic, Bold.
        /// </value>
        public FontAttributes FontAttributes
        {
            // FontAttributes is a flags enum, so Bold and Italic can be combined.
            get { return (FontAttributes)GetValue(FontAttributesProperty); }
            set { SetValue(FontAttributesProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the font should automatically scale according to the screen size.
        /// </summary>
        /// <value>
        /// <b>true</b> if the font should automatically scale; otherwise, <b>false</b>.
        /// </value>
        public bool FontAutoScalingEnabled
        {
            get { return (bool)GetValue(FontAutoScalingEnabledProperty); }
            set { SetValue(FontAutoScalingEnabledProperty, value); }
        }

        /// <summary>
        /// This is read-only here and comes from FontElement.FontProperty. It is not built from
        /// this class's own FontSizeProperty.
        /// </summary>
        Microsoft.Maui.Font ITextElement.Font
        {
            get => (Microsoft.Maui.Font)GetValue(FontElement.FontProperty);
        }

        /// <summary>
        /// ITextElement requires this member. The 30 does not become FontSize's default, which
        /// stays -1.0.
        /// </summary>
        double ITextElement.FontSizeDefaultValueCreator()
        {
            return 30;
        }

        /// <summary>
        /// ITextElement requires these change callbacks. This type keeps no derived state, so each
        /// one is left empty.
        /// </summary>
        void ITextElement.OnFontAttributesChanged(FontAttributes oldValue, FontAttributes newValue)
        {
        }

        void ITextElement.OnFontChanged(Microsoft.Maui.Font oldValue, Microsoft.Maui.Font newValue)
        {
        }

        void ITextElement.OnFontFamilyChanged(string oldValue, string newValue)
        {
        }

        void ITextElement.OnFontSizeChanged(double oldValue, double newValue)
        {
        }

        void ITextElement.OnFontAutoScalingEnabledChanged(bool oldValue, bool newValue)
        {
        }
    }
}
