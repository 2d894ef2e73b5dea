namespace Syncfusion.Maui.DataForm
{
    using Microsoft.Maui.Controls;

    /// <summary>
    /// Represents the settings of the text input layout of the <see cref="SfDataForm"/>, for the form or for one item.
    /// </summary>
    public class TextInputLayoutSettings : BindableObject
    {
        /// <summary>
        /// Identifies the <see cref="ContainerType"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ContainerTypeProperty =
            BindableProperty.Create(nameof(ContainerType), typeof(TextInputLayoutContainerType), typeof(TextInputLayoutSettings), TextInputLayoutContainerType.Filled, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="ShowHelperText"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ShowHelperTextProperty =
            BindableProperty.Create(nameof(ShowHelperText), typeof(bool), typeof(TextInputLayoutSettings), true, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="HelperTextStyle"/> bindable property.
        /// </summary>
        public static readonly BindableProperty HelperTextStyleProperty =
            BindableProperty.Create(nameof(HelperTextStyle), typeof(DataFormTextStyle), typeof(TextInputLayoutSettings), null, BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the container drawn around the editors.
        /// </summary>
        public TextInputLayoutContainerType ContainerType
        {
            // Filled by default, as set where ContainerTypeProperty is created; OneWay means a
            // binding only carries values from its source into this property.
            get { return (TextInputLayoutContainerType)this.GetValue(ContainerTypeProperty); }
            set { this.SetValue(ContainerTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the prompt of an item is shown as helper text below its editor instead of as placeholder.
        /// </summary>
        public bool ShowHelperText
        {
            // True by default, so prompts show as helper text unless this is turned off.
            get { return (bool)this.GetValue(ShowHelperTextProperty); }
            set { this.SetValue(ShowHelperTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text style of the helper text.
        /// </summary>
        public DataFormTextStyle HelperTextStyle
        {
            // Null by default, since no style is created here; readers of this value must allow
            // for null.
            get { return (DataFormTextStyle)this.GetValue(HelperTextStyleProperty); }
            set { this.SetValue(HelperTextStyleProperty, value); }
        }
    }
}
