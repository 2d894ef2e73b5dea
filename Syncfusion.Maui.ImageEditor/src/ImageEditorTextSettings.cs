using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Graphics.Internals;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Represents the settings for configuring text annotations in the image editor.
    /// </summary>
    public class ImageEditorTextSettings : ImageEditorAnnotationSettings
    {
        /// <summary>
        /// Identifies the <see cref="TextStyle"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TextStyleProperty =
            BindableProperty.Create(
                "TextStyle",
                typeof(ImageEditorTextStyle),
                typeof(ImageEditorTextSettings),
                null,
                BindingMode.TwoWay,
                defaultValueCreator: bindable => new ImageEditorTextStyle()
                {
                    TextColor = ImageHelper.GetAnnotationDefaultColor(),
                });

        /// <summary>
        /// Identifies the <see cref="TextAlignment"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TextAlignmentProperty =
            BindableProperty.Create(
                "TextAlignment",
                typeof(TextAlignment),
                typeof(ImageEditorTextSettings),
                TextAlignment.Center,
                BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="IsEditable"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IsEditableProperty =
            BindableProperty.Create(
                "IsEditable",
                typeof(bool),
                typeof(ImageEditorTextSettings),
                true,
                BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="Background"/> bindable property.
        /// </summary>
        public static readonly BindableProperty BackgroundProperty =
            BindableProperty.Create(
                "Background",
                typeof(Brush),
                typeof(ImageEditorTextSettings),
                Brush.Transparent,
                BindingMode.TwoWay);

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageEditorTextSettings"/> class.
        /// </summary>
        public ImageEditorTextSettings()
        {
        }

        /// <summary>
        /// Gets or sets the text style properties for the text.
        /// </summary>
        /// <value>A <see cref="ImageEditorTextStyle"/> representing the text style for the text.</value>
        public ImageEditorTextStyle TextStyle
        {
            // Unless set, each instance gets its own ImageEditorTextStyle from the default value
            // creator, with TextColor taken from ImageHelper.GetAnnotationDefaultColor. Changing
            // the style on one settings object leaves the others alone.
            get { return (ImageEditorTextStyle)GetValue(TextStyleProperty); }
            set { SetValue(TextStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the alignment of the text.
        /// </summary>
        /// <value>A value representing the text alignment. It can be Start, Center, or End.</value>
        public TextAlignment TextAlignment
        {
            // Defaults to Center. The property binds two-way, so a value written by the control
            // flows back to a bound source.
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text is editable.
        /// </summary>
        /// <value><b>true</b> if the text is editable; otherwise, <b>false</b>.</value>
        public bool IsEditable
        {
            // Defaults to true and, like the other settings here, binds two-way.
            get { return (bool)GetValue(IsEditableProperty); }
            set { SetValue(IsEditableProperty, value); }
        }

        /// <summary>
        /// Gets or sets the background brush for the text annotation.
        /// </summary>
        /// <value>
        /// A <see cref="Brush"/> representing the background of the text annotation.
        /// </value>
        public Brush Background
        {
            // Defaults to Brush.Transparent rather than null, so readers get a brush even when
            // none was set.
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }
    }
}
