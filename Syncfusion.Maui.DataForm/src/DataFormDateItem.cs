using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// The Date item enables us to configure and hold a date picker editor view.
    /// </summary>
    public class DataFormDateItem : DataFormItem
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the format used to display the date as a string in the entry.
        /// </summary>
        public string Format
        {
            get => (string)GetValue(FormatProperty);
            // The default "d" is the .NET short date pattern, so its layout depends on the culture
            // used for formatting.
            set => SetValue(FormatProperty, value);
        }

        /// <summary>
        /// Gets or sets the maximum possible date that can be displayed on this date picker.  
        /// </summary>
        /// <value>A <see cref="DateTime"/>. The default value is DateTime.MaxValue.</value>
        public DateTime MaximumDisplayDate
        {
            get => (DateTime)GetValue(MaximumDisplayDateProperty);
            // The default is DateTime.MaxValue, so no upper bound applies unless one is set.
            // Nothing here checks that this date stays at or after MinimumDisplayDate.
            set => SetValue(MaximumDisplayDateProperty, value);
        }

        /// <summary>
        /// Gets or sets the minimum possible date that can be displayed on this date picker.  
        /// </summary>
        /// <value>A <see cref="DateTime"/>. The default value is DateTime.MinValue.</value>
        public DateTime MinimumDisplayDate
        {
            get => (DateTime)GetValue(MinimumDisplayDateProperty);
            // The default is DateTime.MinValue, which leaves the range open below. Both bounds are
            // stored exactly as given.
            set => SetValue(MinimumDisplayDateProperty, value);
        }

        #endregion

        #region Implementation

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="Format"/> bindable property.
        /// </summary>
        public static readonly BindableProperty FormatProperty =
            BindableProperty.Create(nameof(Format), typeof(string), typeof(DataFormDateItem), "d", BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="MaximumDisplayDateProperty"/> bindable property.
        /// </summary> 
        public static readonly BindableProperty MaximumDisplayDateProperty =
            BindableProperty.Create(nameof(MaximumDisplayDate), typeof(DateTime), typeof(DataFormDateItem), DateTime.MaxValue, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="MinimumDisplayDateProperty"/> bindable property.
        /// </summary> 
        public static readonly BindableProperty MinimumDisplayDateProperty =
            BindableProperty.Create(nameof(MinimumDisplayDate), typeof(DateTime), typeof(DataFormDateItem), DateTime.MinValue, BindingMode.OneWay);

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormDateItem"/> class.
        /// </summary>
        public DataFormDateItem() : base()
        {
            // No theme resources are initialized here. Only the editor kind is set.
            EditorType = DataFormEditorType.Date;
        }

        #endregion
        #endregion
    }
}
