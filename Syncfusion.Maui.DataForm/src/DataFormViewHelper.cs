namespace Syncfusion.Maui.DataForm
{
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Reflection;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;
    using Syncfusion.Maui.Core;

    /// <summary>
    /// Holds the helpers of the editors and views of the <see cref="SfDataForm"/>: validation, the settings an item
    /// takes from itself, its form or the defaults, list sources and positions.
    /// </summary>
    internal static class DataFormViewHelper
    {
        /// <summary>
        /// The font size of the texts whose text style gives none, as on the platform.
        /// </summary>
        private const double DefaultFontSize = 14;

        #region Validation

        /// <summary>
        /// Validates the value of an editor before it is committed: against the validation attributes of the property
        /// and against the <see cref="IDataErrorInfo"/> or <see cref="INotifyDataErrorInfo"/> of the data object, which judge the value
        /// while it is put into the data object for the moment. Raises <see cref="SfDataForm.ValidateProperty"/> and shows the result.
        /// </summary>
        /// <param name="dataFormItem">The item.</param>
        /// <param name="value">The value of the editor.</param>
        /// <param name="dataFormItemInfo">The data form.</param>
        /// <returns>Whether the value is valid.</returns>
        internal static bool ValidateView(DataFormItem dataFormItem, object? value, IDataFormItemInfo dataFormItemInfo)
        {
            // Stored before the early return, so the item holds the editor value even when there
            // is nothing to validate against.
            dataFormItem.DataFormEditorValue = value;
            var dataObject = dataFormItemInfo.DataObject;
            var propertyInfo = dataFormItem.PropertyInfo;
            // Without a data object or property the value counts as valid. No event is raised and
            // no view is updated.
            if (dataObject == null || propertyInfo == null)
            {
                return true;
            }

            var errors = new List<string>();
            // A value that cannot be converted to the property type yields only the conversion
            // error. The attribute and data object checks are skipped because they need a typed
            // value.
            if (!DataFormItem.TryConvertValue(value, propertyInfo.PropertyType, out var newValue, out var conversionError))
            {
                errors.Add(conversionError);
            }
            else
            {
                var results = new List<ValidationResult>();
                // Only the attributes of this one property are checked, as named by MemberName.
                Validator.TryValidateProperty(newValue, new ValidationContext(dataObject) { MemberName = propertyInfo.Name }, results);
                // A result with no message adds an empty string. It still counts against isValid
                // but is dropped from the joined message.
                errors.AddRange(results.Select(result => result.ErrorMessage ?? string.Empty));
                if (dataObject is IDataErrorInfo || dataObject is INotifyDataErrorInfo)
                {
                    errors.AddRange(GetDataObjectErrors(dataFormItem, dataObject, newValue));
                }
            }

            // For example, the errors "Required" and "" give isValid false and the message
            // "Required".
            var isValid = errors.Count == 0;
            var errorMessage = string.Join("\n", errors.Where(error => !string.IsNullOrEmpty(error)));
            // Taken from the first DataFormDisplayOptionsAttribute on the property, or empty if
            // there is none.
            var validMessage = propertyInfo.GetCustomAttributes().OfType<DataFormDisplayOptionsAttribute>().FirstOrDefault()?.ValidMessage ?? string.Empty;
            // A handler sees the computed result and may overrule it. Its IsValid and messages are
            // taken as final.
            if (dataFormItemInfo.CanRaiseValidatePropertyEvent())
            {
                var eventArgs = dataFormItemInfo.RaiseValidatePropertyEvent(new DataFormValidatePropertyEventArgs(dataFormItem.FieldName, value, isValid, errorMessage, validMessage));
                isValid = eventArgs.IsValid;
                errorMessage = eventArgs.ErrorMessage;
                validMessage = eventArgs.ValidMessage;
            }

            dataFormItem.IsValid = isValid;
            // The error message is cleared when the value is valid, so an old message never stays
            // with a valid item.
            dataFormItem.ErrorMessage = isValid ? string.Empty : errorMessage;
            // If no view shows this item, the display is left unchanged, but the item state above
            // is still set.
            GetItemView(dataFormItemInfo, dataFormItem)?.UpdateValidationView(isValid, isValid ? validMessage : errorMessage);
            return isValid;
        }

        /// <summary>
        /// Gets the errors the data object reports for the property of an item while it holds the new value.
        /// </summary>
        private static IEnumerable<string> GetDataObjectErrors(DataFormItem dataFormItem, object dataObject, object? newValue)
        {
            // The ! relies on ValidateView having returned early for a null property.
            var propertyInfo = dataFormItem.PropertyInfo!;
            var currentValue = dataFormItem.GetValue();
            // The data object is written only when the property is writable and the value differs.
            // A read-only property is judged with its current value.
            var isValueChanged = propertyInfo.CanWrite && !Equals(currentValue, newValue);
            var accessor = FastReflectionCaches.PropertyAccessorCache.Get(propertyInfo);
            var errors = new List<string>();
            // Marks that the data object holds the new value only for the moment. The finally
            // block clears the mark.
            dataFormItem.IsValidatingValue = true;
            try
            {
                if (isValueChanged)
                {
                    // The new value goes in so that IDataErrorInfo and INotifyDataErrorInfo judge
                    // it rather than the old value.
                    accessor.SetValue(dataObject, newValue!);
                }

                if (dataObject is IDataErrorInfo dataErrorInfo)
                {
                    // A null or empty indexer result means no error and is filtered out at the
                    // end.
                    errors.Add(dataErrorInfo[propertyInfo.Name]);
                }

                // GetErrors is asked only when HasErrors is true. Null errors become empty strings
                // and are dropped.
                if (dataObject is INotifyDataErrorInfo notifyDataErrorInfo && notifyDataErrorInfo.HasErrors)
                {
                    errors.AddRange(notifyDataErrorInfo.GetErrors(propertyInfo.Name).Cast<object>().Select(error => error?.ToString() ?? string.Empty));
                }
            }
            finally
            {
                if (isValueChanged)
                {
                    // Restored in finally, so the data object gets its old value back even if an
                    // error getter throws. Only OnCommitValue writes the value for good.
                    accessor.SetValue(dataObject, currentValue!);
                }

                dataFormItem.IsValidatingValue = false;
            }

            // The list is already filled, so enumerating this later does not touch the data object
            // again.
            return errors.Where(error => !string.IsNullOrEmpty(error));
        }

        /// <summary>
        /// Gets the view that shows an item in the layout.
        /// </summary>
        private static IDataFormItemView? GetItemView(IDataFormItemInfo dataFormItemInfo, DataFormViewItem item)
        {
            // Item views are searched before text input layout views. The first view whose item
            // matches wins.
            return (IDataFormItemView?)dataFormItemInfo.DataFormItemsView?.FirstOrDefault(view => view.DataFormItemBase == item)
                ?? dataFormItemInfo.TextInputLayoutsView?.FirstOrDefault(view => view.DataFormItemBase == item);
        }

        #endregion

        #region Settings

        /// <summary>
        /// Gets the text style of the editor of an item: the editor text style of the form, with the default font size where it gives none.
        /// </summary>
        internal static DataFormTextStyle GetEditorTextStyle(DataFormItem dataFormItem)
        {
            // A form without an editor text style still gets a style, with font size 14.
            return GetTextStyle(dataFormItem.DataFormInfo?.EditorTextStyle);
        }

        /// <summary>
        /// Gets the text style of the label of an item.
        /// </summary>
        internal static DataFormTextStyle GetLabelTextStyle(DataFormItem dataFormItem, DataFormLabelPosition labelPosition)
        {
            return GetTextStyle(dataFormItem.DataFormInfo?.LabelTextStyle);
        }

        /// <summary>
        /// Gets the style of the hint of the text input layout of an item: the label text style in the hint color of the form.
        /// </summary>
        internal static LabelStyle GetHintLabelStyle(DataFormItem dataFormItem)
        {
            var labelStyle = GetLabelStyle(GetLabelTextStyle(dataFormItem, GetLabelPosition(dataFormItem)));
            // Only a non-null hint color replaces the label text color.
            if (dataFormItem.DataFormInfo?.HintlabelTextColor is Color hintColor)
            {
                labelStyle.TextColor = hintColor;
            }

            return labelStyle;
        }

        /// <summary>
        /// Gets the style of the helper text of the text input layout of an item.
        /// </summary>
        internal static LabelStyle GetHelperTextStyle(DataFormItem dataFormItem)
        {
            return GetLabelStyle(GetTextStyle(GetTextInputLayoutSettings(dataFormItem)?.HelperTextStyle));
        }

        /// <summary>
        /// Gets the text style of a group header when none is given.
        /// </summary>
        internal static DataFormTextStyle GetDefaultGroupHeaderTextStyle()
        {
            // Bold text at the default size 14, in a fixed color.
            return new DataFormTextStyle { TextColor = Color.FromArgb("1C1B1F"), FontSize = DefaultFontSize, FontAttributes = FontAttributes.Bold };
        }

        /// <summary>
        /// Gets the width of the labels when none is given.
        /// </summary>
        internal static DataFormItemLength GetDefaultLabelWidth()
        {
            // Star widths of 0.4 here and 0.6 for the editor split a row 40/60. For example, a
            // width of 400 gives 160 and 240.
            return new DataFormItemLength(0.4, DataFormItemLengthUnitType.Star);
        }

        /// <summary>
        /// Gets the width of the editors when none is given.
        /// </summary>
        internal static DataFormItemLength GetDefaultEditorWidth()
        {
            return new DataFormItemLength(0.6, DataFormItemLengthUnitType.Star);
        }

        /// <summary>
        /// Gets whether the label of an item is left of or above its editor.
        /// </summary>
        internal static DataFormLabelPosition GetLabelPosition(DataFormItem dataFormItem)
        {
            // Left when the form or its default layout settings are missing.
            return dataFormItem.DataFormInfo?.DefaultLayoutSettings?.LabelPosition ?? DataFormLabelPosition.Left;
        }

        /// <summary>
        /// Gets the layout an item is shown in.
        /// </summary>
        internal static DataFormLayoutType GetLayoutType(DataFormItem dataFormItem)
        {
            return dataFormItem.DataFormLayoutType;
        }

        /// <summary>
        /// Gets whether the value of an item can only be read: the item or the whole form is read-only.
        /// </summary>
        internal static bool GetItemReadOnly(DataFormItem dataFormItem)
        {
            // Either flag makes the item read-only, so an item cannot be editable inside a
            // read-only form.
            return dataFormItem.IsReadOnly || dataFormItem.DataFormInfo?.IsReadOnly == true;
        }

        /// <summary>
        /// Gets whether the text input layout of an item is read-only (it is disabled then): the item or the form is read-only.
        /// </summary>
        internal static bool GetTextInputIsReadOnly(DataFormItem dataFormItem)
        {
            return GetItemReadOnly(dataFormItem);
        }

        /// <summary>
        /// Gets the height requested for the editor of an item: none, the editor takes its own height.
        /// </summary>
        internal static double GetEditorHeight(DataFormItem dataFormItem)
        {
            // -1 requests no height, the same as the default HeightRequest of a MAUI view.
            return -1;
        }

        /// <summary>
        /// Gets whether the prompt of an item is shown as helper text of its text input layout.
        /// </summary>
        internal static bool GetShowHelperText(DataFormItem dataFormItem)
        {
            // Item settings take precedence over the form's. With neither, helper text is shown.
            return GetTextInputLayoutSettings(dataFormItem)?.ShowHelperText ?? true;
        }

        /// <summary>
        /// Gets the container of the text input layout of an item.
        /// </summary>
        internal static TextInputLayoutContainerType GetContainerType(DataFormItem dataFormItem)
        {
            // Filled when neither the item nor the form gives a container.
            return GetTextInputLayoutSettings(dataFormItem)?.ContainerType ?? TextInputLayoutContainerType.Filled;
        }

        /// <summary>
        /// Gets the padding around the editor in the text input layout: none, the layout keeps its own.
        /// </summary>
        internal static Thickness GetFloatingLayoutInputViewPadding(DataFormItem dataFormItem, DataFormItemTextInputLayout textInputLayout)
        {
            return textInputLayout.InputViewPadding;
        }

        /// <summary>
        /// Gets the thickness of the outline of a focused text input layout.
        /// </summary>
        internal static double GetTextInputFousedStrokeThickness(DataFormItem dataFormItem)
        {
            // 2 when focused against 1 when not, so focus shows as a thicker outline.
            return 2;
        }

        /// <summary>
        /// Gets the thickness of the outline of a text input layout that is not focused.
        /// </summary>
        internal static double GetTextInputUnfousedStrokeThickness(DataFormItem dataFormItem)
        {
            return 1;
        }

        /// <summary>
        /// Gets the color of the outline of the text input layout of an item: the editor border color of the form.
        /// </summary>
        internal static Color GetStrokeColor(DataFormItem dataFormItem)
        {
            // Read-only items use the disabled border color. The ! only silences the compiler:
            // with no form, or no color set, null is returned.
            return GetItemReadOnly(dataFormItem) ? dataFormItem.DataFormInfo?.DisabledEditorBorderColor! : dataFormItem.DataFormInfo?.EditorBorderColor!;
        }

        /// <summary>
        /// Gets the corner radius of the outline of a text input layout.
        /// </summary>
        internal static double GetTextInputOutlineCornerRadius(DataFormItem dataFormItem)
        {
            return 4;
        }

        /// <summary>
        /// Gets whether the hint of a text input layout stays above an empty editor.
        /// </summary>
        internal static bool GetIsHintAlwaysFloated(DataFormItem dataFormItem)
        {
            return false;
        }

        /// <summary>
        /// Gets whether the hint of a text input layout moves when the editor is focused.
        /// </summary>
        internal static bool GetEnableHintAnimation(DataFormItem dataFormItem)
        {
            return true;
        }

        /// <summary>
        /// Lets the item manager of the form initialize the editor of an item.
        /// </summary>
        internal static void OnInitializeDataEditor(DataFormItem dataFormItem, View view)
        {
            // Does nothing when the form or its item manager is missing.
            dataFormItem.DataFormInfo?.ItemManager?.InitializeDataEditor(dataFormItem, view);
        }

        /// <summary>
        /// Updates the line under the editor of an item in the default layout. Nothing is drawn headless, so there is no line to update.
        /// </summary>
        internal static void UpdateEditorBorderColor(View view, IDataFormInfo dataFormInfo, DataFormItem dataFormItem)
        {
        }

        /// <summary>
        /// Sets the description a screen reader gives of the editor of an item. There is no screen reader headless.
        /// </summary>
        internal static void SetSemanticProperties(View view, DataFormItem dataFormItem, string? text)
        {
        }

        /// <summary>
        /// Lets a screen reader announce the new text of the editor of an item. There is no screen reader headless.
        /// </summary>
        internal static void SetSemanticScreenReader(string? text, DataFormItem dataFormItem)
        {
        }

        private static TextInputLayoutSettings? GetTextInputLayoutSettings(DataFormItem dataFormItem)
        {
            // The item's own settings replace the form's entirely. They are not merged property by
            // property.
            return dataFormItem.TextInputLayoutSettings ?? dataFormItem.DataFormInfo?.TextInputLayoutSettings;
        }

        private static DataFormTextStyle GetTextStyle(DataFormTextStyle? textStyle)
        {
            // Always returns a new style, so callers can change it without affecting the form's. A
            // FontSize of -1 or 0, or a missing style, becomes 14. A missing style also gives a
            // null color and family.
            return new DataFormTextStyle
            {
                TextColor = textStyle?.TextColor!,
                FontSize = textStyle?.FontSize > 0 ? textStyle.FontSize : DefaultFontSize,
                FontFamily = textStyle?.FontFamily!,
                FontAttributes = textStyle?.FontAttributes ?? FontAttributes.None,
            };
        }

        private static LabelStyle GetLabelStyle(DataFormTextStyle textStyle)
        {
            return new LabelStyle { TextColor = textStyle.TextColor, FontSize = textStyle.FontSize, FontFamily = textStyle.FontFamily, FontAttributes = textStyle.FontAttributes };
        }

        #endregion

        #region List items

        /// <summary>
        /// Gets the items of a list item's source by the text they are shown with, each with the value it stands for.
        /// </summary>
        internal static Dictionary<string, object> GetPickerDisplayValuePair(DataFormListItem listItem, IList itemsSource)
        {
            var displayValuePair = new Dictionary<string, object>();
            foreach (var item in itemsSource)
            {
                // TryAdd keeps the first item for each display text. Two items both shown as "A"
                // map to the first one's value.
                displayValuePair.TryAdd(GetDisplayText(listItem, item), GetSelectedValue(listItem, item)!);
            }

            return displayValuePair;
        }

        /// <summary>
        /// Gets the text an item of a list item's source is shown with: its <see cref="DataFormListItem.DisplayMemberPath"/> property, or the item itself.
        /// </summary>
        internal static string GetDisplayText(DataFormListItem listItem, object? item)
        {
            // A null item, or a display member that yields null, shows as empty text.
            return GetMemberValue(item, listItem.DisplayMemberPath)?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Gets the value an item of a list item's source stands for: its <see cref="DataFormListItem.SelectedValuePath"/> property, or the item itself.
        /// </summary>
        internal static object? GetSelectedValue(DataFormListItem listItem, object? item)
        {
            return GetMemberValue(item, listItem.SelectedValuePath);
        }

        /// <summary>
        /// Gets the item of a list item's source that stands for a value.
        /// </summary>
        internal static object? GetSelectedItem(DataFormListItem listItem, IEnumerable? itemsSource, object? value)
        {
            // Matches by Equals first, then by ToString, so an int 1 matches a source value "1".
            // The first match wins. A null source gives null.
            return itemsSource?.Cast<object>().FirstOrDefault(item => Equals(GetSelectedValue(listItem, item), value)
                || (value != null && GetSelectedValue(listItem, item)?.ToString() == value.ToString()));
        }

        private static object? GetMemberValue(object? item, string? memberPath)
        {
            if (item == null || string.IsNullOrEmpty(memberPath))
            {
                return item;
            }

            // Only public instance properties are looked up. A path that names none, including a
            // dotted path such as "A.B", falls back to the item itself, as with no path.
            var property = item.GetType().GetProperty(memberPath, BindingFlags.Public | BindingFlags.Instance);
            return property != null ? FastReflectionCaches.PropertyAccessorCache.Get(property).GetValue(item) : item;
        }

        #endregion

        #region Groups and positions

        /// <summary>
        /// Gets the group of the form with a name.
        /// </summary>
        internal static DataFormGroupItem? GetDataFormGroupItem(IDataFormInfo dataFormInfo, string groupName)
        {
            // Returns the first group with the name, compared case-sensitively. Returns null when
            // the form has no items.
            return dataFormInfo.Items?.OfType<DataFormGroupItem>().FirstOrDefault(groupItem => groupItem.Name == groupName);
        }

        /// <summary>
        /// Gets the vertical position of the view of the item in a row, as last arranged.
        /// </summary>
        internal static double GetArrangeStartPosition(IDataFormItemInfo dataFormItemInfo, int rowIndex)
        {
            double startPosition = 0, endPosition = 0;
            // Width 0 is enough because arranged positions are read back, not computed. A row with
            // no view gives 0.
            GetItemYPosition(dataFormItemInfo, 0, ref startPosition, ref endPosition, rowIndex);
            return startPosition;
        }

        /// <summary>
        /// Gets the height of the view of an item, as last arranged.
        /// </summary>
        internal static double GetItemHeight(IDataFormItemView itemView, double width)
        {
            var view = (View)itemView;
            // Height stays -1 until the view is arranged, and the measured DesiredSize is used
            // until then.
            return view.Height >= 0 ? view.Height : view.DesiredSize.Height;
        }

        /// <summary>
        /// Gets the top and bottom of the view of the item in a row, as last arranged.
        /// </summary>
        internal static void GetItemYPosition(IDataFormItemInfo dataFormItemInfo, double width, ref double itemYPosition, ref double itemEndPosition, int rowIndex)
        {
            // The first view whose item has this row index, with item views before text input
            // layouts. If none is found, the ref values are left unchanged.
            var itemView = (IDataFormItemView?)dataFormItemInfo.DataFormItemsView?.FirstOrDefault(view => view.DataFormItemBase.RowIndex == rowIndex)
                ?? dataFormItemInfo.TextInputLayoutsView?.FirstOrDefault(view => view.DataFormItemBase.RowIndex == rowIndex);
            if (itemView is View view)
            {
                itemYPosition = view.Y;
                // For example, Y 120 and height 48 give an end of 168.
                itemEndPosition = view.Y + GetItemHeight(itemView, width);
            }
        }

        #endregion
    }
}
