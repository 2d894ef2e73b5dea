namespace Syncfusion.Maui.DataForm
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;

    /// <summary>
    /// Represents an item of the <see cref="SfDataForm"/> that edits one property of the data object.
    /// </summary>
    public abstract class DataFormItem : DataFormViewItem
    {
        #region Bindable Properties

        /// <summary>
        /// Identifies the <see cref="FieldName"/> bindable property.
        /// </summary>
        public static readonly BindableProperty FieldNameProperty =
            BindableProperty.Create(nameof(FieldName), typeof(string), typeof(DataFormItem), string.Empty, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="LabelText"/> bindable property.
        /// </summary>
        public static readonly BindableProperty LabelTextProperty =
            BindableProperty.Create(nameof(LabelText), typeof(string), typeof(DataFormItem), string.Empty, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="GroupName"/> bindable property.
        /// </summary>
        public static readonly BindableProperty GroupNameProperty =
            BindableProperty.Create(nameof(GroupName), typeof(string), typeof(DataFormItem), string.Empty, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="PlaceholderText"/> bindable property.
        /// </summary>
        public static readonly BindableProperty PlaceholderTextProperty =
            BindableProperty.Create(nameof(PlaceholderText), typeof(string), typeof(DataFormItem), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="PlaceholderColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty PlaceholderColorProperty =
            BindableProperty.Create(nameof(PlaceholderColor), typeof(Color), typeof(DataFormItem), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="IsReadOnly"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IsReadOnlyProperty =
            BindableProperty.Create(nameof(IsReadOnly), typeof(bool), typeof(DataFormItem), false, BindingMode.OneWay, propertyChanged: OnIsReadOnlyChanged);

        /// <summary>
        /// Identifies the <see cref="ShowLabel"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ShowLabelProperty =
            BindableProperty.Create(nameof(ShowLabel), typeof(bool), typeof(DataFormItem), true, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="ItemsOrderInRow"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ItemsOrderInRowProperty =
            BindableProperty.Create(nameof(ItemsOrderInRow), typeof(int), typeof(DataFormItem), -1, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="RowSpan"/> bindable property.
        /// </summary>
        public static readonly BindableProperty RowSpanProperty =
            BindableProperty.Create(nameof(RowSpan), typeof(int), typeof(DataFormItem), 1, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="ColumnSpan"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ColumnSpanProperty =
            BindableProperty.Create(nameof(ColumnSpan), typeof(int), typeof(DataFormItem), 1, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="Background"/> bindable property.
        /// </summary>
        public static readonly BindableProperty BackgroundProperty =
            BindableProperty.Create(nameof(Background), typeof(Brush), typeof(DataFormItem), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="LeadingView"/> bindable property.
        /// </summary>
        public static readonly BindableProperty LeadingViewProperty =
            BindableProperty.Create(nameof(LeadingView), typeof(View), typeof(DataFormItem), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="TrailingView"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TrailingViewProperty =
            BindableProperty.Create(nameof(TrailingView), typeof(View), typeof(DataFormItem), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="LeadingViewPosition"/> bindable property.
        /// </summary>
        public static readonly BindableProperty LeadingViewPositionProperty =
            BindableProperty.Create(nameof(LeadingViewPosition), typeof(TextInputLayoutViewPosition), typeof(DataFormItem), TextInputLayoutViewPosition.Inside, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="TrailingViewPosition"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TrailingViewPositionProperty =
            BindableProperty.Create(nameof(TrailingViewPosition), typeof(TextInputLayoutViewPosition), typeof(DataFormItem), TextInputLayoutViewPosition.Inside, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="TextInputLayoutSettings"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TextInputLayoutSettingsProperty =
            BindableProperty.Create(nameof(TextInputLayoutSettings), typeof(TextInputLayoutSettings), typeof(DataFormItem), null, BindingMode.OneWay);

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the name of the property of the data object the item edits.
        /// </summary>
        public string FieldName
        {
            // Used as the key of the NewValues and ErrorMessage dictionaries built for form
            // validation, which throw on a repeated key. It must be unique across the form, items
            // in groups included.
            get { return (string)this.GetValue(FieldNameProperty); }
            set { this.SetValue(FieldNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text of the label of the item.
        /// </summary>
        public string LabelText
        {
            get { return (string)this.GetValue(LabelTextProperty); }
            set { this.SetValue(LabelTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name of the group the item is shown in.
        /// </summary>
        public string GroupName
        {
            get { return (string)this.GetValue(GroupNameProperty); }
            set { this.SetValue(GroupNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the prompt of the editor: its placeholder, or its helper text in the text input layout.
        /// </summary>
        public string PlaceholderText
        {
            // Null by default. SetTextInputLayoutProperties copies this to HelperText only when it
            // is not null, while both null and empty text turn off the space reserved for
            // assistive labels.
            get { return (string)this.GetValue(PlaceholderTextProperty); }
            set { this.SetValue(PlaceholderTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the placeholder.
        /// </summary>
        public Color PlaceholderColor
        {
            get { return (Color)this.GetValue(PlaceholderColorProperty); }
            set { this.SetValue(PlaceholderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the value of the item can only be read.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)this.GetValue(IsReadOnlyProperty); }
            set { this.SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the label of the item is shown.
        /// </summary>
        public bool ShowLabel
        {
            get { return (bool)this.GetValue(ShowLabelProperty); }
            set { this.SetValue(ShowLabelProperty, value); }
        }

        /// <summary>
        /// Gets or sets the place of the item among the items of its row; -1 keeps the order in which the items come.
        /// </summary>
        public int ItemsOrderInRow
        {
            // -1, the default, means unordered. SplitItemsBasedOnRowColumnOrder and
            // OrderItemsBasedOnColumn treat only values from 0 up as a preferred column.
            get { return (int)this.GetValue(ItemsOrderInRowProperty); }
            set { this.SetValue(ItemsOrderInRowProperty, value); }
        }

        /// <summary>
        /// Gets or sets the number of rows the item spans.
        /// </summary>
        public int RowSpan
        {
            // Defaults to 1; DataFormDisplayOptionsAttribute overrides it only with values above
            // 1.
            get { return (int)this.GetValue(RowSpanProperty); }
            set { this.SetValue(RowSpanProperty, value); }
        }

        /// <summary>
        /// Gets or sets the number of columns the item spans.
        /// </summary>
        public int ColumnSpan
        {
            // Defaults to 1; DataFormDisplayOptionsAttribute overrides it only with values above
            // 1.
            get { return (int)this.GetValue(ColumnSpanProperty); }
            set { this.SetValue(ColumnSpanProperty, value); }
        }

        /// <summary>
        /// Gets or sets the background of the editor.
        /// </summary>
        public Brush Background
        {
            // Brush.Default counts as unset, like null, and an outlined container then gets a
            // transparent background.
            get { return (Brush)this.GetValue(BackgroundProperty); }
            set { this.SetValue(BackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the view shown before the editor in the text input layout.
        /// </summary>
        public View LeadingView
        {
            get { return (View)this.GetValue(LeadingViewProperty); }
            set { this.SetValue(LeadingViewProperty, value); }
        }

        /// <summary>
        /// Gets or sets the view shown after the editor in the text input layout.
        /// </summary>
        public View TrailingView
        {
            get { return (View)this.GetValue(TrailingViewProperty); }
            set { this.SetValue(TrailingViewProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the leading view is inside or outside the container.
        /// </summary>
        public TextInputLayoutViewPosition LeadingViewPosition
        {
            get { return (TextInputLayoutViewPosition)this.GetValue(LeadingViewPositionProperty); }
            set { this.SetValue(LeadingViewPositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the trailing view is inside or outside the container.
        /// </summary>
        public TextInputLayoutViewPosition TrailingViewPosition
        {
            get { return (TextInputLayoutViewPosition)this.GetValue(TrailingViewPositionProperty); }
            set { this.SetValue(TrailingViewPositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text input layout settings of the item; when null, those of the form apply.
        /// </summary>
        public TextInputLayoutSettings TextInputLayoutSettings
        {
            // When both this and the form's settings are null, SetTextInputLayoutProperties
            // applies only the hint and the enabled state.
            get { return (TextInputLayoutSettings)this.GetValue(TextInputLayoutSettingsProperty); }
            set { this.SetValue(TextInputLayoutSettingsProperty, value); }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Gets or sets the kind of editor the item has.
        /// </summary>
        internal DataFormEditorType EditorType { get; set; }

        /// <summary>
        /// Gets or sets the property of the data object the item edits.
        /// </summary>
        internal PropertyInfo? PropertyInfo { get; set; }

        /// <summary>
        /// Gets or sets the converter between the value of the property and the value of the editor.
        /// </summary>
        internal IValueConverter? Converter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the value of the editor was valid when it was last validated.
        /// </summary>
        internal bool IsValid { get; set; } = true;

        /// <summary>
        /// Gets or sets the message of the last failed validation.
        /// </summary>
        internal string ErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the editor of the item.
        /// </summary>
        internal IDataFormEditor? DataFormEditorBase { get; set; }

        /// <summary>
        /// Gets or sets the view of the editor.
        /// </summary>
        internal View? DataFormEditorView { get; set; }

        /// <summary>
        /// Gets or sets the value of the editor as last validated or set by a custom editor.
        /// </summary>
        internal object? DataFormEditorValue { get; set; }

        /// <summary>
        /// Gets or sets the layout the item is shown in.
        /// </summary>
        internal DataFormLayoutType DataFormLayoutType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the value of the editor is being validated, during which it is
        /// put into the data object for a moment and must not be shown back in the editor.
        /// </summary>
        internal bool IsValidatingValue { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the value of the property of the data object the item edits.
        /// </summary>
        /// <returns>The value, or null when there is no data object or no such property.</returns>
        public object? GetValue()
        {
            var dataObject = this.DataFormInfo?.DataObject;
            // A write-only property also gives null, so a null result does not tell a null value
            // apart from a value that cannot be read.
            if (dataObject == null || this.PropertyInfo == null || !this.PropertyInfo.CanRead)
            {
                return null;
            }

            return FastReflectionCaches.PropertyAccessorCache.Get(this.PropertyInfo).GetValue(dataObject);
        }

        /// <summary>
        /// Sets the property of the data object the item edits, converted to the type of the property.
        /// </summary>
        /// <param name="value">The value of the editor.</param>
        public void SetValue(object? value)
        {
            var dataObject = this.DataFormInfo?.DataObject;
            // A value that cannot be converted is dropped without notice and the property keeps
            // its old value. The conversion error is discarded here.
            if (dataObject == null || this.PropertyInfo == null || !this.PropertyInfo.CanWrite
                || !TryConvertValue(value, this.PropertyInfo.PropertyType, out var propertyValue, out _))
            {
                return;
            }

            // propertyValue is null only for reference and nullable targets; non-nullable value
            // types receive their default instead, as TryConvertValue produces it.
            FastReflectionCaches.PropertyAccessorCache.Get(this.PropertyInfo).SetValue(dataObject, propertyValue!);
        }

        /// <summary>
        /// Converts the value of an editor to the type of a property: text to numbers or enums, double to int,
        /// DateTime to DateOnly or DateTimeOffset, TimeSpan to TimeOnly; empty text or null to null (the default of a value type).
        /// </summary>
        /// <param name="value">The value of the editor.</param>
        /// <param name="type">The type of the property.</param>
        /// <param name="result">The converted value.</param>
        /// <param name="error">The message of the failed conversion.</param>
        /// <returns>Whether the value could be converted.</returns>
        internal static bool TryConvertValue(object? value, Type type, out object? result, out string error)
        {
            // Nullable wrappers are unwrapped so that int? converts like int. The null branch
            // below still looks at the declared type, so a nullable target gets null rather than
            // the default of its underlying type.
            var targetType = Nullable.GetUnderlyingType(type) ?? type;
            error = string.Empty;
            result = null;
            try
            {
                // Empty text counts as no value for every target except string. Clearing a numeric
                // editor therefore gives null for int? and 0 for int rather than a
                // FormatException. For a string property, empty text passes through unchanged.
                if (value == null || (value is string text && text.Length == 0 && targetType != typeof(string)))
                {
                    // Activator.CreateInstance on a non-nullable value type gives its default,
                    // such as 0, false or DateTime.MinValue, because such a property cannot hold
                    // null.
                    result = type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
                }
                else if (targetType.IsInstanceOfType(value))
                {
                    // A value already of the target type is returned as it is, before the enum and
                    // date branches are tried.
                    result = value;
                }
                else if (targetType.IsEnum)
                {
                    // Enum.Parse is case-sensitive and throws ArgumentException on an unknown
                    // name, which the filter below catches. Numbers go through Enum.ToObject,
                    // which accepts any integral value, even one that names no member.
                    result = value is string name ? Enum.Parse(targetType, name) : Enum.ToObject(targetType, value);
                }
                else if (targetType == typeof(DateOnly) && value is DateTime date)
                {
                    // DateOnly, DateTimeOffset and TimeOnly are not IConvertible, so
                    // Convert.ChangeType cannot produce them; DateTime and TimeSpan values are
                    // mapped here instead. DateOnly.FromDateTime drops the time of day.
                    result = DateOnly.FromDateTime(date);
                }
                else if (targetType == typeof(DateTimeOffset) && value is DateTime dateTime)
                {
                    // The DateTimeOffset constructor takes its offset from the Kind of the value:
                    // zero for Utc, the local zone for Local and Unspecified.
                    result = new DateTimeOffset(dateTime);
                }
                else if (targetType == typeof(TimeOnly) && value is TimeSpan time)
                {
                    // TimeOnly.FromTimeSpan throws ArgumentOutOfRangeException for a negative span
                    // or one of a day or more. That exception derives from ArgumentException, so
                    // it is caught below and the conversion fails.
                    result = TimeOnly.FromTimeSpan(time);
                }
                else
                {
                    // Everything else goes through Convert.ChangeType with the current culture, so
                    // "1,5" reads as 1.5 where the comma is the decimal separator. A double for an
                    // int property rounds to the nearest value, ties to even: 2.5 becomes 2, 3.5
                    // becomes 4 and 3.7 becomes 4. A target type that is not IConvertible throws
                    // InvalidCastException.
                    result = Convert.ChangeType(value, targetType, CultureInfo.CurrentCulture);
                }

                return true;
            }
            catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException || exception is ArgumentException)
            {
                // Only these conversion failures become a false result with the exception message
                // as the error; any other exception reaches the caller. On false, result stays
                // null.
                error = exception.Message;
                return false;
            }
        }

        /// <summary>
        /// Runs only when IsReadOnly actually changes. Until the item has an editor view,
        /// UpdateEditorReadOnly has no effect.
        /// </summary>
        private static void OnIsReadOnlyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is DataFormItem dataFormItem)
            {
                DataFormItemHelper.UpdateEditorReadOnly(dataFormItem);
            }
        }

        #endregion
    }
}
