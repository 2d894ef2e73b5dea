using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// The CheckBox is employed to gather binary decisions through either a checked or unchecked option.
    /// </summary>
    public class DataFormCheckBoxItem : DataFormItem
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the color of the check mark in the CheckBox widget.
        /// </summary>
        public Color Color
        {
            // The default is null, so this getter returns null until a caller or a theme assigns a
            // color.
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        #endregion

        #region Implementation

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="Color"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create(nameof(Color), typeof(Color), typeof(DataFormCheckBoxItem), null, BindingMode.OneWay);

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormCheckBoxItem"/> class.
        /// </summary>
        public DataFormCheckBoxItem() : base()
        {
            // Registers the shared SfDataFormTheme resources. The autocomplete, combobox and
            // switch items register the same key.
            Themes.ThemeElement.InitializeThemeResources(this, "SfDataFormTheme");
            EditorType = DataFormEditorType.CheckBox;
        }

        #endregion
        #endregion
    }
}
