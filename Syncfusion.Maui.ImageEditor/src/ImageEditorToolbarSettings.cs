using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// A visual representation of the image editor toolbar settings.
    /// </summary>
    public class ImageEditorToolbarSettings : Element, IThemeElement
    {
        /// <summary>
        /// Identifies the <see cref="Background"/> bindable property.
        /// </summary>
        public static readonly BindableProperty BackgroundProperty = BindableProperty.Create(nameof(Background), typeof(Brush), typeof(ImageEditorToolbarSettings), null, BindingMode.TwoWay, defaultValueCreator: (bindable) => new SolidColorBrush(Color.FromArgb("#F3EDF7")));

        /// <summary>
        /// Identifies the <see cref="Stroke"/> bindable property.
        /// </summary>
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Brush), typeof(ImageEditorToolbarSettings), null, BindingMode.TwoWay, defaultValueCreator: (bindable) => (new SolidColorBrush(Color.FromArgb("#CAC4D0"))));

        /// <summary>
        /// Identifies the <see cref="TextColor"/> bindable property.
        /// </summary>
        /// <remarks>
        /// This property is no longer in use; use <see cref="ImageEditorTextStyle.TextColor"/> of <see cref="TextStyle"/> instead.
        /// </remarks>
        [Obsolete("This property is obsolete. use TextColor property in TextStyle instead.", false)]
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ImageEditorToolbarSettings), null, BindingMode.TwoWay, propertyChanged: OnTextColorPropertyChanged, defaultValueCreator: (bindable) => Color.FromArgb("#000000"));

        /// <summary>
        /// Identifies the <see cref="IconColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(ImageEditorToolbarSettings), null, BindingMode.TwoWay, defaultValueCreator: (bindable) => Color.FromArgb("#49454F"));

        /// <summary>
        /// Identifies the <see cref="IconSize"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IconSizeProperty = BindableProperty.Create(nameof(IconSize), typeof(Size), typeof(ImageEditorToolbarSettings), null, BindingMode.TwoWay, defaultValueCreator: (bindable) => new Size(44, 44));

        /// <summary>
        /// Identifies the <see cref="SeparatorIconColor"/> bindable property.
        /// </summary>
        internal static readonly BindableProperty SeparatorIconColorProperty = BindableProperty.Create(nameof(SeparatorIconColor), typeof(Color), typeof(ImageEditorToolbarSettings), null, BindingMode.TwoWay, defaultValueCreator: (bindable) => Color.FromArgb("#CAC4D0"));


        /// <summary>
        /// Identifies the <see cref="CropTypes"/> bindable property.
        /// </summary>
        public static readonly BindableProperty CropTypesProperty = BindableProperty.Create(nameof(CropTypes), typeof(ImageCropType), typeof(ImageEditorToolbarSettings), ImageCropType.Free | ImageCropType.Original | ImageCropType.Square | ImageCropType.Ratio | ImageCropType.Circle | ImageCropType.Ellipse, BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="EffectTypes"/> bindable property.
        /// </summary>
        public static readonly BindableProperty EffectsTypesProperty = BindableProperty.Create(nameof(EffectTypes), typeof(ImageEffect), typeof(ImageEditorToolbarSettings), ImageEffect.Brightness | ImageEffect.Blur | ImageEffect.Saturation | ImageEffect.Hue | ImageEffect.Opacity | ImageEffect.Sharpen | ImageEffect.Exposure | ImageEffect.Contrast , BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="ColorPalette"/> currently applied to the image editor.
        /// </summary>
        public static readonly BindableProperty ColorPaletteProperty = BindableProperty.Create(nameof(ColorPalette), typeof(List<Color>), typeof(ImageEditorToolbarSettings), null, BindingMode.TwoWay, defaultValueCreator: (bindable) => ToolbarHelper.GetColorPaletteColors());

        /// <summary>
        /// Identifies the <see cref="Shapes"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ShapesProperty = BindableProperty.Create(nameof(Shapes), typeof(AnnotationShape), typeof(ImageEditorToolbarSettings), null, BindingMode.TwoWay, defaultValueCreator: (b) => AnnotationShape.Rectangle | AnnotationShape.Circle | AnnotationShape.Line | AnnotationShape.Arrow | AnnotationShape.DoubleArrow | AnnotationShape.Dotted | AnnotationShape.DottedArrow | AnnotationShape.DottedDoubleArrow | AnnotationShape.Polygon | AnnotationShape.Polyline);

        /// <summary>
        /// Identifies the <see cref="DisabledColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty DisabledColorProperty = BindableProperty.Create(nameof(DisabledColor), typeof(Color), typeof(ImageEditorToolbarSettings), null, BindingMode.TwoWay, defaultValueCreator: (bindable) => Color.FromArgb("#1C1B1F61"));

        /// <summary>
        /// Identifies the <see cref="ShowTooltip"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ShowTooltipProperty = BindableProperty.Create(nameof(ShowTooltip), typeof(bool), typeof(ImageEditorToolbarSettings), null, BindingMode.TwoWay, defaultValueCreator: (b) => true);

        /// <summary>
        /// Identifies the <see cref="TextStyle"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TextStyleProperty = BindableProperty.Create(nameof(TextStyle), typeof(ImageEditorTextStyle), typeof(ImageEditorToolbarSettings), null, BindingMode.TwoWay, defaultValueCreator: (bindable) => new ImageEditorTextStyle() { TextColor = Color.FromArgb("#49454F") });

        /// <summary>
        /// Gets or sets a value that represents the background of the image editor toolbar.
        /// </summary>
        public Brush Background
        {
            // The default brush comes from defaultValueCreator, so each settings instance gets its
            // own brush rather than sharing one static default.
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that represents the border stroke of the image editor toolbar.
        /// </summary>
        public Brush Stroke
        {
            // As with Background, the default stroke brush is created per instance; it is a fixed
            // colour and does not follow the theme.
            get { return (Brush)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that represents the text color of the image editor toolbar.
        /// </summary>
        /// <value>
        /// The default color value is dependent on the image editor toolbar background color and opacity.
        /// </value>
        /// <remarks>
        /// This property is no longer in use; use <see cref="ImageEditorTextStyle.TextColor"/> of <see cref="TextStyle"/> instead.
        /// </remarks>
        [Obsolete("This property is obsolete. use TextColor property in TextStyle instead.")]
        public Color TextColor
        {
            // Setting this pushes the colour into the current TextStyle through
            // OnTextColorPropertyChanged. Reading it returns only its own stored value, so later
            // changes made directly to TextStyle.TextColor are not reflected here.
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that represents the icon color of the toolbar items in the toolbar settings.
        /// </summary>
        /// <value>
        /// The default color value is dependent on the image editor toolbar background color and opacity.
        /// </value>
        /// <remarks>
        /// **Key Features:**
        /// 
        /// • Precise toolbar item icon color control
        /// 
        /// • Alpha transparency support
        /// 
        /// • Wide theme compatibility
        /// 
        /// This feature is particularly useful for:
        /// 
        /// • Improving toolbar visibility
        /// 
        /// • Better user interaction
        /// 
        /// • Matching app themes.
        /// </remarks>
        public Color IconColor
        {
            // The default #49454F is fixed at creation and is not bound to any theme resource.
            get { return (Color)GetValue(IconColorProperty); }
            set { SetValue(IconColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that represents the size of the icons in the toolbar settings.
        /// </summary>
        /// <remarks>
        /// **Key Features:**
        /// 
        /// • Toolbar item icon size control
        /// 
        /// • Custom width and height support
        /// 
        /// • Responsive sizing
        /// 
        /// This feature is particularly useful for:
        /// 
        /// • Improving interface visibility
        /// 
        /// • Better user interaction
        /// 
        /// • Touch-friendly design
        /// </remarks>
        public Size IconSize
        {
            // Each instance starts at 44 x 44 from its own default creator.
            get { return (Size)GetValue(IconSizeProperty); }
            set { SetValue(IconSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates parent-icon separator color of the image editor toolbar.
        /// </summary>
        internal Color SeparatorIconColor
        {
            // The constructor binds this to the "SfImageEditorToolbarIconSeparatorColor" resource,
            // so its value follows the theme. #CAC4D0 is used only until that key resolves.
            get { return (Color)GetValue(SeparatorIconColorProperty); }
            set { SetValue(SeparatorIconColorProperty, value); }
        }


        /// <summary>
        /// Gets or sets a value that represents the list of crop types that are supported. By using this property, users can get or set the crop types that are needed.
        /// </summary>
        /// <value>
        /// Its default value is <see cref="ImageCropType.Free"/>, <see cref="ImageCropType.Original"/>, <see cref="ImageCropType.Square"/>, <see cref="ImageCropType.Ratio"/> ,<see cref="ImageCropType.Circle"/>, <see cref="ImageCropType.Ellipse"/>.
        /// </value>
        public ImageCropType CropTypes
        {
            // This is a flags value, so combine crop types with |. The default is a plain enum
            // constant, which needs no creator because value types are not shared between
            // instances.
            get { return (ImageCropType)GetValue(CropTypesProperty); }
            set { SetValue(CropTypesProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that represents the list of effect types that are supported. By using this property, users can get or set the effect types that are needed.
        /// </summary>
        /// <value>
        /// Its default value is <see cref="ImageEffect.Brightness"/>, <see cref="ImageEffect.Blur"/>, <see cref="ImageEffect.Saturation"/>, <see cref="ImageEffect.Hue"/> ,<see cref="ImageEffect.Opacity"/>, <see cref="ImageEffect.Sharpen"/>, <see cref="ImageEffect.Exposure"/>, <see cref="ImageEffect.Contrast"/>.
        /// </value>
        public ImageEffect EffectTypes
        {
            // The backing field is named EffectsTypesProperty, not EffectTypesProperty, so use
            // that name when binding or reading it from code.
            get { return (ImageEffect)GetValue(EffectsTypesProperty); }
            set { SetValue(EffectsTypesProperty, value); }
        }


        /// <summary>
        /// Gets or sets the array of <see cref="Color"/> values representing palette colors displayed in annotations or toolbars in the <see cref="SfImageEditor"/>.
        /// </summary>
        /// <value>
        /// Its default value [#FF0000, #FFC800, #FFFF00, #22CE68, #0000FF, #9D00D3].
        /// </value>
        /// <example>
        /// In Xaml
        /// <code language="XAML">
        /// <![CDATA[
        /// <imageEditor:ImageEditorToolbarSettings>
        /// <imageEditor:ImageEditorToolbarSettings.ColorPalette>
        ///     <x:Array Type="{x:Type Color}">
        ///         <Color>#FF0000</Color>
        ///         <Color>#00FF00</Color>
        ///         <Color>#0000FF</Color>
        ///         <Color>#FFFF00</Color>
        ///         <Color>#FF00FF</Color>
        ///         <Color>#00FFFF</Color>
        ///     </x:Array>
        /// </imageEditor:ImageEditorToolbarSettings.ColorPalette>
        /// </imageEditor:ImageEditorToolbarSettings>
        /// ]]>
        /// </code>
        /// In C#
        /// <code language="C#">
        /// <![CDATA[
        /// SfImageEditor imageEditor = new SfImageEditor();
        /// imageEditor.ToolbarSettings = new ImageEditorToolbarSettings{ColorPalette = new List<Color>{Color.FromArgb("#FF0000"), Color.FromArgb("#00FF00"), Color.FromArgb("#0000FF"), Color.FromArgb("#FFFF00"), Color.FromArgb("#FF00FF"), Color.FromArgb("#00FFFF")}};
        /// ]]>
        /// </code>
        /// </example>

        public List<Color> ColorPalette
        {
            // Each instance gets its own list from ToolbarHelper.GetColorPaletteColors(). Changing
            // the list in place raises no property change; only assigning a new list does.
            get { return (List<Color>)GetValue(ColorPaletteProperty); }
            set { SetValue(ColorPaletteProperty, value); }
        }

        /// <summary>
        /// Gets or sets the list of annotations that are supported. By using this property, users can get or set the annotations that are needed.
        /// </summary>
        /// <value>
        /// Its default value is <see cref="AnnotationShape.Rectangle"/>, <see cref="AnnotationShape.Circle"/>, <see cref="AnnotationShape.Line"/>,<see cref="AnnotationShape.Arrow" />,<see cref="AnnotationShape.DoubleArrow" />,<see cref="AnnotationShape.Dotted" />,<see cref="AnnotationShape.DottedArrow"/>,<see cref="AnnotationShape.DottedDoubleArrow" />, <see cref="AnnotationShape.Polygon" />, <see cref="AnnotationShape.Polyline" />.
        /// </value>
        public AnnotationShape Shapes
        {
            // A flags value. Text and Pen are not part of the default set built here.
            get { return (AnnotationShape)GetValue(ShapesProperty); }
            set { SetValue(ShapesProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that represents the color of the toolbar item when it is in disabled mode.
        /// </summary>
        /// <value>
        /// The default color value is dependent on the image editor toolbar background color and opacity.
        /// </value>
        /// <remarks>
        /// **Key Features:**
        /// 
        /// • Custom disabled state appearance
        /// 
        /// • Alpha transparency support
        /// 
        /// • Improved user experience
        /// 
        /// This feature is particularly useful for:
        /// 
        /// • Improving interface visibility
        /// 
        /// • Better user interaction
        /// 
        /// • Matching app themes.
        /// </remarks>
        public Color DisabledColor
        {
            get { return (Color)GetValue(DisabledColorProperty); }
            set { SetValue(DisabledColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tooltip should be shown upon clicking on the toolbar item in the image editor toolbar.
        /// </summary>
        /// <value>
        /// Its default value is True.
        /// </value>
        /// <remarks>
        /// **Key Features:**
        /// 
        /// • Tooltip visibility toggle
        /// 
        /// • Improved accessibility
        /// 
        /// • Clearer toolbar labels
        /// 
        /// This feature is particularly useful for:
        /// 
        /// • Improved user guidance
        /// 
        /// • Intuitive interface interaction
        /// 
        /// • Clear indication of toolbar actions.
        /// </remarks>
        public bool ShowTooltip
        {
            // The default true is boxed by its creator, and a new box is made per instance.
            get { return (bool)GetValue(ShowTooltipProperty); }
            set { SetValue(ShowTooltipProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text style.
        /// </summary>
        public ImageEditorTextStyle TextStyle
        {
            // The default style uses TextColor #49454F, not the obsolete TextColor default of
            // black. The callback that mirrors TextColor fires only on a change, so #49454F stays
            // in place until TextColor is set. Replacing TextStyle wholesale drops any colour
            // pushed earlier through TextColor. TextStyle must be non-null whenever TextColor is
            // set, because the callback writes into it.
            get { return (ImageEditorTextStyle)GetValue(TextStyleProperty); }
            set { SetValue(TextStyleProperty, value); }
        }

        /// <summary>
        /// Creates a new <see cref="ImageEditorToolbarSettings"/> instance.
        /// </summary>
        public ImageEditorToolbarSettings()
        {            
            // Loads the control's theme dictionary under the key "SfImageEditorTheme" before the
            // dynamic resource below is set, so that key has a dictionary to resolve from.
            ThemeElement.InitializeThemeResources(this, "SfImageEditorTheme");
            SetDynamicResources();            
        }


        /// <summary>
        /// This mirroring is one-way: only the obsolete TextColor writes into the style, never the
        /// reverse.
        /// </summary>
        private static void OnTextColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ImageEditorToolbarSettings toolbarSettings)
            {
#pragma warning disable CS0618 // Type or member is obsolete
                // newValue is written into whichever TextStyle instance is current at the moment
                // of the change. A style assigned later does not receive it.
                toolbarSettings.TextStyle.TextColor = (Color)newValue;
#pragma warning restore CS0618 // Type or member is obsolete
            }
        }


        /// <summary>
        /// Nothing runs here; the separator colour follows theme changes through its dynamic
        /// resource, while the other properties keep their fixed defaults.
        /// </summary>
        void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
        {
            
        }

        /// <summary>
        /// Left empty for the same reason as OnCommonThemeChanged.
        /// </summary>
        void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
        {
            
        }

        private void SetDynamicResources()
        {
            // This is the only property bound to a theme resource key. A SetValue on
            // SeparatorIconColor afterwards competes with this binding.
            this.SetDynamicResource(SeparatorIconColorProperty, "SfImageEditorToolbarIconSeparatorColor");
        }
    }
}
