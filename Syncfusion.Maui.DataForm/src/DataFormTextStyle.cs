namespace Syncfusion.Maui.DataForm
{
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;

    /// <summary>
    /// Represents the text style of the editors, labels, messages and group headers of the <see cref="SfDataForm"/>.
    /// </summary>
    public class DataFormTextStyle : Element
    {
        /// <summary>
        /// Identifies the <see cref="TextColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(DataFormTextStyle), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="FontSize"/> bindable property.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(DataFormTextStyle), -1d, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="FontFamily"/> bindable property.
        /// </summary>
        public static readonly BindableProperty FontFamilyProperty =
            BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(DataFormTextStyle), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="FontAttributes"/> bindable property.
        /// </summary>
        public static readonly BindableProperty FontAttributesProperty =
            BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(DataFormTextStyle), FontAttributes.None, BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        public Color TextColor
        {
            // Null unless set. GetTextStyle passes a null color through, so the editor's TextColor
            // is then null too.
            get { return (Color)this.GetValue(TextColorProperty); }
            set { this.SetValue(TextColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the size of the font; a negative value keeps the default size of the text.
        /// </summary>
        public double FontSize
        {
            // Defaults to -1. GetTextStyle treats any value not above zero, 0 included, as unset
            // and uses 14 instead, so a size of 0 never reaches a view.
            get { return (double)this.GetValue(FontSizeProperty); }
            set { this.SetValue(FontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font family of the text.
        /// </summary>
        public string FontFamily
        {
            // Null by default and passed to the editor as it is.
            get { return (string)this.GetValue(FontFamilyProperty); }
            set { this.SetValue(FontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the font of the text is bold, italic or neither.
        /// </summary>
        public FontAttributes FontAttributes
        {
            // FontAttributes is a flags value, so Bold | Italic gives both.
            get { return (FontAttributes)this.GetValue(FontAttributesProperty); }
            set { this.SetValue(FontAttributesProperty, value); }
        }
    }
}
