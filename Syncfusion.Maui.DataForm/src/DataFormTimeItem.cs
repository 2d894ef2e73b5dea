using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// The Time item enables us to configure and hold a time picker editor view.
    /// </summary>
    public class DataFormTimeItem : DataFormItem
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the format used to display the time as a string in the entry.
        /// </summary>
        public string Format
        {
            get => (string)GetValue(FormatProperty);
            // The default "hh:mm tt" is a 12-hour clock with a designator. For example, 14:05
            // shows as "02:05 PM" in a culture that uses AM and PM.
            set => SetValue(FormatProperty, value);
        }

        #endregion

        #region Implementation

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="Format"/> bindable property.
        /// </summary>
        public static readonly BindableProperty FormatProperty =
            BindableProperty.Create(nameof(Format), typeof(string), typeof(DataFormTimeItem), "hh:mm tt", BindingMode.OneWay);

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormTimeItem"/> class.
        /// </summary>
        public DataFormTimeItem() : base()
        {
            // Only the editor kind is set. No theme resources are initialized.
            EditorType = DataFormEditorType.Time;
        }

        #endregion
        #endregion
    }
}
