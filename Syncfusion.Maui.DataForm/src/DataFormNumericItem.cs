namespace Syncfusion.Maui.DataForm
{
    using System.Globalization;
    using Microsoft.Maui.Controls;

    /// <summary>
    /// Represents an item edited with a numeric entry.
    /// </summary>
    public class DataFormNumericItem : DataFormItem
    {
        #region Bindable Properties

        /// <summary>
        /// Identifies the <see cref="AllowNull"/> bindable property.
        /// </summary>
        public static readonly BindableProperty AllowNullProperty =
            BindableProperty.Create(nameof(AllowNull), typeof(bool), typeof(DataFormNumericItem), true, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="Minimum"/> bindable property.
        /// </summary>
        public static readonly BindableProperty MinimumProperty =
            BindableProperty.Create(nameof(Minimum), typeof(double), typeof(DataFormNumericItem), double.MinValue, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="Maximum"/> bindable property.
        /// </summary>
        public static readonly BindableProperty MaximumProperty =
            BindableProperty.Create(nameof(Maximum), typeof(double), typeof(DataFormNumericItem), double.MaxValue, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="SmallChange"/> bindable property.
        /// </summary>
        public static readonly BindableProperty SmallChangeProperty =
            BindableProperty.Create(nameof(SmallChange), typeof(double), typeof(DataFormNumericItem), 1d, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="LargeChange"/> bindable property.
        /// </summary>
        public static readonly BindableProperty LargeChangeProperty =
            BindableProperty.Create(nameof(LargeChange), typeof(double), typeof(DataFormNumericItem), 10d, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="Culture"/> bindable property.
        /// </summary>
        public static readonly BindableProperty CultureProperty =
            BindableProperty.Create(nameof(Culture), typeof(CultureInfo), typeof(DataFormNumericItem), CultureInfo.CurrentUICulture, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="CustomFormat"/> bindable property.
        /// </summary>
        public static readonly BindableProperty CustomFormatProperty =
            BindableProperty.Create(nameof(CustomFormat), typeof(string), typeof(DataFormNumericItem), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="UpDownPlacementMode"/> bindable property.
        /// </summary>
        public static readonly BindableProperty UpDownPlacementModeProperty =
            BindableProperty.Create(nameof(UpDownPlacementMode), typeof(NumericEditorUpDownPlacementMode), typeof(DataFormNumericItem), NumericEditorUpDownPlacementMode.Hidden, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="ShowClearButton"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ShowClearButtonProperty =
            BindableProperty.Create(nameof(ShowClearButton), typeof(bool), typeof(DataFormNumericItem), true, BindingMode.OneWay);

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormNumericItem"/> class.
        /// </summary>
        public DataFormNumericItem()
        {
            // The constructor fixes the editor type, as the password and segment items do in
            // theirs.
            this.EditorType = DataFormEditorType.Numeric;
        }

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the editor can be left empty.
        /// </summary>
        public bool AllowNull
        {
            // AllowNull and ShowClearButton both default to true.
            get { return (bool)this.GetValue(AllowNullProperty); }
            set { this.SetValue(AllowNullProperty, value); }
        }

        /// <summary>
        /// Gets or sets the least value.
        /// </summary>
        public double Minimum
        {
            // Minimum defaults to double.MinValue and Maximum to double.MaxValue, so with neither
            // set the range is the whole double range. Neither setter checks that Minimum is not
            // above Maximum; values are stored as given.
            get { return (double)this.GetValue(MinimumProperty); }
            set { this.SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the greatest value.
        /// </summary>
        public double Maximum
        {
            get { return (double)this.GetValue(MaximumProperty); }
            set { this.SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the step of the up and down buttons and keys.
        /// </summary>
        public double SmallChange
        {
            // SmallChange defaults to 1 and LargeChange to 10. For example, from 5 one small step
            // up gives 6 and one large step gives 15.
            get { return (double)this.GetValue(SmallChangeProperty); }
            set { this.SetValue(SmallChangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the step of the page up and page down keys.
        /// </summary>
        public double LargeChange
        {
            get { return (double)this.GetValue(LargeChangeProperty); }
            set { this.SetValue(LargeChangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the culture the number is shown in.
        /// </summary>
        public CultureInfo Culture
        {
            // The default is CultureInfo.CurrentUICulture read once, when the static field above
            // is initialized. A later change of the UI culture does not change the default of new
            // items.
            get { return (CultureInfo)this.GetValue(CultureProperty); }
            set { this.SetValue(CultureProperty, value); }
        }

        /// <summary>
        /// Gets or sets the format the number is shown in.
        /// </summary>
        public string CustomFormat
        {
            // Defaults to null.
            get { return (string)this.GetValue(CustomFormatProperty); }
            set { this.SetValue(CustomFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets where the up and down buttons are.
        /// </summary>
        public NumericEditorUpDownPlacementMode UpDownPlacementMode
        {
            // Defaults to Hidden, so the up and down buttons are not shown until this is changed.
            get { return (NumericEditorUpDownPlacementMode)this.GetValue(UpDownPlacementModeProperty); }
            set { this.SetValue(UpDownPlacementModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the editor shows a button that clears it.
        /// </summary>
        public bool ShowClearButton
        {
            get { return (bool)this.GetValue(ShowClearButtonProperty); }
            set { this.SetValue(ShowClearButtonProperty, value); }
        }

        #endregion
    }
}
