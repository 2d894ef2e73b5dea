using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// The Switch is employed to gather binary decisions through an on-off option.
    /// </summary>
    public class DataFormSwitchItem : DataFormItem
    {
        #region Public Properties

        ///<summary>
        /// Gets or sets the color of the switch when it is on.
        /// </summary>
        public Color OnColor
        {
            get => (Color)GetValue(OnColorProperty);
            // The default is null, so this item applies no on-color until one is set.
            set => SetValue(OnColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the color of the thumb.
        /// </summary>
        public Color ThumbColor
        {
            get => (Color)GetValue(ThumbColorProperty);
            // The default is null, so this item applies no thumb color until one is set.
            set => SetValue(ThumbColorProperty, value);
        }
        #endregion

        #region Implementation

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="OnColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty OnColorProperty =
            BindableProperty.Create(nameof(OnColor), typeof(Color), typeof(DataFormSwitchItem), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="ThumbColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ThumbColorProperty =
            BindableProperty.Create(nameof(ThumbColor), typeof(Color), typeof(DataFormSwitchItem), null, BindingMode.OneWay);

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormSwitchItem"/> class.
        /// </summary>
        public DataFormSwitchItem() : base()
        {
            // Registers the same SfDataFormTheme resources as the checkbox item, before the editor
            // kind is set.
            Themes.ThemeElement.InitializeThemeResources(this, "SfDataFormTheme");
            EditorType = DataFormEditorType.Switch;
        }

        #endregion
        #endregion
    }
}
