/*
 * Helpers that build form items from a bound object's properties, then lay them out, validate them
 * and commit their values. Property discovery filters the public instance properties of a type.
 * GetDefaultEditor picks an editor from data annotation attributes and then from the property
 * type. SetDataFormItemAttributeValues copies labels, group names, placeholders, ordering, spans,
 * read-only state, date ranges and converters from attributes onto an item. Layout runs in stages
 * that share each item's RowOrder, ItemsOrderInRow, RowIndex and ColumnIndex: items are split by
 * the kind of ordering they ask for, given row and column indexes, then shifted so expanded group
 * children get rows of their own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.DataForm
{
    internal static class DataFormItemHelper
    {
        /// <summary>
        /// Picks an editor in a fixed precedence. A recognised DataType attribute comes first, then
        /// EnumDataType (combo box), then PasswordPropertyText with Password true, and last the
        /// property's own type through GetEditor. DataType values not named in the switch, such as
        /// EmailAddress, leave the choice unset and fall through to the later checks. Example: a
        /// string property marked [DataType(DataType.MultilineText)] returns MultilineText without
        /// its type being looked at, while an unannotated bool property reaches GetEditor and gets
        /// CheckBox.
        /// </summary>
        internal static DataFormEditorType GetDefaultEditor(PropertyInfo propertyInfo)
        {
            var editor = propertyInfo.GetCustomAttributes().OfType<DataTypeAttribute>().FirstOrDefault();
            // Nullable so each later stage can tell whether an earlier one already chose an
            // editor; the final GetEditor stage always returns a value, so it is set by the end.
            DataFormEditorType? editorType = null;

            if (editor != null)
            {
                switch (editor.DataType)
                {
                    // Currency and credit card values share the masked text editor with phone
                    // numbers.
                    case DataType.Currency:
                    case DataType.CreditCard:
                        editorType = DataFormEditorType.MaskedText;
                        break;

                    case DataType.PhoneNumber:
                        editorType = DataFormEditorType.MaskedText;
                        break;

                    case DataType.Text:
                        editorType = DataFormEditorType.Text;
                        break;

                    case DataType.MultilineText:
                        editorType = DataFormEditorType.MultilineText;
                        break;

                    case DataType.Password:
                        editorType = DataFormEditorType.Password;
                        break;

                    // Values annotated as DateTime also use the date editor rather than a separate
                    // date-time editor.
                    case DataType.DateTime:
                    case DataType.Date:
                        editorType = DataFormEditorType.Date;
                        break;

                    case DataType.Time:
                        editorType = DataFormEditorType.Time;
                        break;
                }
            }

            if (editorType == null)
            {
                EnumDataTypeAttribute? dataTypeAttribute = propertyInfo.GetCustomAttributes().OfType<EnumDataTypeAttribute>().FirstOrDefault();
                if (dataTypeAttribute != null)
                {
                    editorType = DataFormEditorType.ComboBox;
                }
            }

            if (editorType == null)
            {
                PasswordPropertyTextAttribute? passwordPropertyTextAttribute = propertyInfo.GetCustomAttributes().OfType<PasswordPropertyTextAttribute>().FirstOrDefault();
                if (passwordPropertyTextAttribute != null && passwordPropertyTextAttribute.Password)
                {
                    editorType = DataFormEditorType.Password;
                }
            }

            if (editorType == null)
            {
                editorType = GetEditor(propertyInfo);
            }

            return editorType.Value;
        }

        /// <summary>
        /// Maps the declared property type to an editor, defaulting to Text. Each test asks whether
        /// the property type can accept a value of the listed type, so nullable and non-nullable
        /// forms both match. Because of that, a property declared as object passes the bool test
        /// first and gets CheckBox. Types not listed, such as string, long or decimal, stay Text.
        /// </summary>
        internal static DataFormEditorType GetEditor(PropertyInfo propertyInfo)
        {
            DataFormEditorType editorType = DataFormEditorType.Text;
            // Enums are tested before everything else, so any enum property becomes a ComboBox.
            if (propertyInfo.PropertyType.GetTypeInfo().IsEnum)
            {
                editorType = DataFormEditorType.ComboBox;
            }
            else if (propertyInfo.PropertyType.IsAssignableFrom(typeof(bool)) || propertyInfo.PropertyType.IsAssignableFrom(typeof(bool?)))
            {
                editorType = DataFormEditorType.CheckBox;
            }
            else if (propertyInfo.PropertyType.IsAssignableFrom(typeof(DateTime))
                 || propertyInfo.PropertyType.IsAssignableFrom(typeof(DateTime?))
                 || propertyInfo.PropertyType.IsAssignableFrom(typeof(DateTimeOffset))
                 || propertyInfo.PropertyType.IsAssignableFrom(typeof(DateTimeOffset?))
                 || propertyInfo.PropertyType.IsAssignableFrom(typeof(DateOnly))
                 || propertyInfo.PropertyType.IsAssignableFrom(typeof(DateOnly?)))
            {
                editorType = DataFormEditorType.Date;
            }
            else if (propertyInfo.PropertyType.IsAssignableFrom(typeof(TimeSpan))
                || propertyInfo.PropertyType.IsAssignableFrom(typeof(TimeSpan?))
                || propertyInfo.PropertyType.IsAssignableFrom(typeof(TimeOnly))
                || propertyInfo.PropertyType.IsAssignableFrom(typeof(TimeOnly?)))
            {
                editorType = DataFormEditorType.Time;
            }
            else if (propertyInfo.PropertyType.IsAssignableFrom(typeof(int)) ||
                propertyInfo.PropertyType.IsAssignableFrom(typeof(int?)) ||
                propertyInfo.PropertyType.IsAssignableFrom(typeof(double)) ||
                propertyInfo.PropertyType.IsAssignableFrom(typeof(double?)) ||
                propertyInfo.PropertyType.IsAssignableFrom(typeof(float)) ||
                propertyInfo.PropertyType.IsAssignableFrom(typeof(float?)))
            {
                editorType = DataFormEditorType.Numeric;
            }

            return editorType;
        }

        internal static DataFormGroupItem CreateDataFormGroupItem(string groupName)
        {
            DataFormGroupItem dataFormGroupItem = new DataFormGroupItem() { Name = groupName };
            return dataFormGroupItem;
        }

        internal static void UpdateEditorReadOnly(DataFormItem dataFormItem)
        {
            if (dataFormItem == null || dataFormItem.DataFormEditorView == null)
            {
                return;
            }

            var dataFormEditorBase = dataFormItem.DataFormEditorBase;

            if (dataFormEditorBase != null)
            {
                dataFormEditorBase.UpdateReadyOnly(dataFormItem);
            }
        }

        internal static void UpdateEditorTextStyle(DataFormItem dataFormItem, string propertyName)
        {
            if (dataFormItem == null || dataFormItem.DataFormEditorView == null)
            {
                return;
            }

            if (dataFormItem.DataFormEditorBase is IDataFormEditorBase dataFormEditorBase && dataFormEditorBase != null)
            {
                dataFormEditorBase.OnUpdateEditorTextStyle(dataFormItem, dataFormItem.DataFormEditorView, propertyName);
            }
        }

        /// <summary>
        /// Resolves a display string. With no ResourceType the string is returned as is. Otherwise
        /// it is used as the name of a property on the resource type, searched among public and
        /// non-public, static and instance members, and read through the cached accessor. A null
        /// value becomes an empty string and a missing property returns the original string.
        /// Example: Name "FirstNameLabel" with a resource type holding a static FirstNameLabel
        /// property that returns "First name" yields "First name".
        /// </summary>
        internal static string GetDisplayAttributeValue(DisplayAttribute displayAttribute, string attribute)
        {
            if (displayAttribute.ResourceType == null)
            {
                return attribute;
            }
            else
            {
                var property = displayAttribute.ResourceType.GetProperty(
                            attribute, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                if (property != null)
                {
                    var propertyAccessor = FastReflectionCaches.PropertyAccessorCache.Get(property);
                    return propertyAccessor.GetValue(displayAttribute.ResourceType)?.ToString() ?? string.Empty;
                }
            }

            return attribute;
        }

        /// <summary>
        /// Decides whether a type is a nested object rather than a single editable value.
        /// Primitives, string, decimal, Type, DateTime, TimeSpan, DateTimeOffset, Uri, Guid, enums,
        /// Image, ImageSource, TimeOnly, DateOnly and byte arrays count as simple. Anything else,
        /// such as a user-defined Address class, returns true, and null returns false.
        /// </summary>
        internal static bool IsComplexType(Type t)
        {
            if (t == null)
            {
                return false;
            }

            // Unwrapping means int? or DateTime? are judged by their underlying type and so count
            // as simple.
            var underlyingType = Nullable.GetUnderlyingType(t);
            if (underlyingType != null)
            {
                t = underlyingType;
            }

            if (!t.IsPrimitive && t != typeof(string) && t != typeof(decimal) && t != typeof(Type)
                          && t != typeof(System.DateTime) && t != typeof(System.TimeSpan) && t != typeof(System.DateTimeOffset)
                          && t != typeof(System.Uri) && t != typeof(System.Guid) && t.BaseType != typeof(System.Enum)
                          && t != typeof(Microsoft.Maui.Controls.Image) && t != typeof(Microsoft.Maui.Controls.ImageSource) && t != typeof(TimeOnly) && t != typeof(DateOnly) && !typeof(byte[]).IsAssignableFrom(t))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Collects the public instance properties of a type that should become form fields, in the
        /// order reflection returns them, and returns null for a null type. A property is dropped
        /// when it is typed PropertyInfo or the inspected type itself, when marked
        /// [Bindable(false)], when its DisplayAttribute sets AutoGenerateField to false, or when it
        /// is declared on a type named RealmObjectBase.
        /// </summary>
        internal static List<PropertyInfo> GetPropertyInfoCollection(Type type)
        {
            if (type == null)
            {
                return null;
            }

            List<PropertyInfo> properties = new List<PropertyInfo>();
            var props = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);

            foreach (PropertyInfo property in props)
            {
                // Property type and self reference consideration
                if (property.PropertyType == typeof(PropertyInfo) || property.PropertyType == type)
                {
                    continue;
                }

                if (typeof(IEnumerable).IsAssignableFrom(property.PropertyType)
                    && !property.PropertyType.IsArray && property.PropertyType.IsPrimitive)
                {
                    continue;
                }

                // Considering bindable attribute - To generate fields whose bindable value as true
                var bindableAttribute = property.GetCustomAttributes().OfType<BindableAttribute>()?.FirstOrDefault();
                // A Bindable attribute removes the property only when Bindable is false; a
                // property without the attribute stays.
                if (bindableAttribute != null)
                {
                    if (!bindableAttribute.Bindable)
                    {
                        continue;
                    }
                }

                // Only considering DisplayAttribute's auto generate field value here
                var display = property.GetCustomAttributes().OfType<DisplayAttribute>()?.FirstOrDefault();
                if (display != null)
                {
                    // GetAutoGenerateField returns null when the attribute never set the value,
                    // which keeps the property; only an explicit false skips it.
                    var generateField = display.GetAutoGenerateField();
                    if (generateField != null && !(bool)generateField)
                    {
                        continue;
                    }
                }

                // Remaining navigational properties which are not covered by above checks - skipping those properties while adding item
                if (property.DeclaringType != null && property.DeclaringType.Name == "RealmObjectBase")
                {
                    continue;
                }

                // Reflection can return two properties with one name when a derived class hides a
                // base property with new; only the first one returned is kept.
                if (!properties.Any(p => p.Name == property.Name))
                {
                    properties.Add(property);
                }
            }

            return properties;
        }

        /// <summary>
        /// Finds the choices for a picker item. It tries, in order, all values of the property's
        /// enum type, then all values of the enum named by an EnumDataType attribute, then whatever
        /// the form's ItemsSourceProvider returns for the field name. If none of these applies it
        /// returns null.
        /// </summary>
        internal static object GetPickerSource(PropertyInfo propertyInfo, IDataFormInfo dataFormInfo, string name)
        {
            if (propertyInfo.PropertyType.IsEnum)
            {
                // Enum.GetValues returns an Array of boxed enum values, which callers receive as a
                // plain object.
                return Enum.GetValues(propertyInfo.PropertyType);
            }
            else
            {
                var enumCustomAttribute = propertyInfo.GetCustomAttributes().OfType<EnumDataTypeAttribute>().FirstOrDefault();

                if (enumCustomAttribute != null)
                {
                    return Enum.GetValues(enumCustomAttribute.EnumType);
                }
                else if (dataFormInfo != null && dataFormInfo.ItemsSourceProvider != null)
                {
                    // The provider is keyed by the name argument; callers pass the item's field
                    // name.
                    return dataFormInfo.ItemsSourceProvider.GetSource(name);
                }
            }

            return null;
        }

        /// <summary>
        /// Localises list choices when the display attribute has a resource type and the list is
        /// non-empty. If the first element is a string, every element is treated as a resource key
        /// and a new List&lt;string&gt; of resolved texts is returned, leaving the source list
        /// unchanged. Otherwise each element's string properties are resolved and written back in
        /// place, so the caller's objects are changed and the same list is returned. Non-list
        /// sources are returned untouched.
        /// </summary>
        internal static object GetItemsSourceLocalizedText(object itemsSource, DisplayAttribute displayAttribute)
        {
            if (itemsSource is IList list)
            {
                if (displayAttribute != null && displayAttribute.ResourceType != null && list != null && list.Count > 0)
                {
                    // Only the first element's type is checked, so the list is taken to hold
                    // either all strings or no strings.
                    if (list[0]?.GetType() == typeof(string))
                    {
                        List<string> strList = new List<string>();
                        foreach (var item in list)
                        {
                            var title = GetDisplayAttributeValue(displayAttribute, item?.ToString() ?? string.Empty);
                            strList.Add(title);
                        }

                        return strList;
                    }
                    else
                    {
                        foreach (var item in list)
                        {
                            // GetRuntimeProperties includes non-public properties, so every
                            // string-typed property on the element, not only public ones, goes
                            // through the resource lookup.
                            var properties = item.GetType().GetRuntimeProperties();
                            foreach (var property in properties)
                            {
                                if (property.PropertyType == typeof(string))
                                {
                                    var val = property.GetValue(item);
                                    var displayValue = GetDisplayAttributeValue(displayAttribute, val?.ToString() ?? string.Empty);
                                    property.SetValue(item, displayValue);
                                }
                            }
                        }
                    }
                }
            }

            return itemsSource;
        }

        /// <summary>
        /// Finds the item bound to a field name. Top-level items are searched first; only if
        /// nothing matches and some item is a group are the children of each group searched, in
        /// order. Returns null when nothing matches.
        /// </summary>
        internal static DataFormItem GetDataFormItem(IDataFormInfo dataFormInfo, string propertyName)
        {
            var dataFormItem = dataFormInfo.Items.OfType<DataFormItem>().FirstOrDefault(i => i.FieldName == propertyName);

            if (dataFormItem == null && dataFormInfo.Items.Any(i => i.IsGroup))
            {
                foreach (var groupItem in dataFormInfo.Items.OfType<DataFormGroupItem>())
                {
                    dataFormItem = groupItem.Items.FirstOrDefault(i => i.FieldName == propertyName);
                    if (dataFormItem != null)
                    {
                        return dataFormItem;
                    }
                }
            }

            return dataFormItem;
        }

        internal static bool ValidateDataFormItem(DataFormItem dataFormItem, IDataFormItemInfo dataFormItemInfo)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            var editorView = dataFormItem.DataFormEditorView;
            if (dataFormItem.DataFormEditorBase != null && editorView != null)
            {
                if (dataFormItem.DataFormEditorBase is IDataFormEditorBase dataFormEditorBase)
                {
                    return dataFormEditorBase.ValidateValue(dataFormItem, editorView);
                }
                else
                {
                    return DataFormViewHelper.ValidateView(dataFormItem, dataFormItem.DataFormEditorValue, dataFormItemInfo);
                }
            }
#pragma warning restore CS0618 // Type or member is obsolete
            return true;
        }

        /// <summary>
        /// Returns false if any item fails. The ternary keeps evaluating every item instead of
        /// stopping at the first failure, so each item has its validation run. Example: results
        /// true, false, true give false.
        /// </summary>
        internal static bool ValidateDataFormGroupItem(ObservableCollection<DataFormItem> dataFormItems, IDataFormItemInfo dataFormItemInfo)
        {
            var isValidated = true;

            foreach (var dataFormItem in dataFormItems)
            {
                isValidated = ValidateDataFormItem(dataFormItem, dataFormItemInfo) ? isValidated : false;
            }

            return isValidated;
        }

        /// <summary>
        /// Builds the arguments for a whole-form validation event from the items' current state,
        /// without validating again. Top-level items and the children of group items are visited in
        /// order. Every item contributes its editor value under its field name, and invalid items
        /// also contribute their error message. Both maps are wrapped read-only and passed on with
        /// the form's data object.
        /// </summary>
        internal static DataFormValidateFormEventArgs GetValidateFormEventArgDetails(IDataFormInfo dataFormInfo)
        {
            var errorMessage = new Dictionary<string, string>();
            var newValues = new Dictionary<string, object>();

            foreach (var item in dataFormInfo.Items)
            {
                // Group items are unpacked one level and add no entries of their own.
                if (item.IsGroup && item as DataFormGroupItem is DataFormGroupItem groupItem)
                {
                    foreach (var dataFormItem in groupItem.Items)
                    {
                        GetValidateFormItemDetails(errorMessage, newValues, dataFormItem);
                    }
                }
                else if (item as DataFormItem is DataFormItem dataFormItem)
                {
                    GetValidateFormItemDetails(errorMessage, newValues, dataFormItem);
                }
            }

            var eventArgs = new DataFormValidateFormEventArgs()
            {
                NewValues = new ReadOnlyDictionary<string, object>(newValues),
                ErrorMessage = new ReadOnlyDictionary<string, string>(errorMessage),
                DataObject = dataFormInfo.DataObject
            };

            return eventArgs;
        }

        /// <summary>
        /// Writes the editor's value back for a plain item; groups, and items whose editor or
        /// editor view doesn't exist yet, are skipped.
        /// </summary>
        internal static void CommitDataFormItem(DataFormViewItem item)
        {
            if (item as DataFormItem is DataFormItem dataFormItem)
            {
                var editorView = dataFormItem.DataFormEditorView;

                if (dataFormItem.DataFormEditorBase != null && editorView != null)
                {
                    dataFormItem.DataFormEditorBase.CommitValue(dataFormItem, editorView);
                }
            }
        }

        /// <summary>
        /// Commits each non-group item in collection order.
        /// </summary>
        internal static void CommitDataFormGroupItem(ObservableCollection<DataFormItem> dataFormItems)
        {
            foreach (var item in dataFormItems)
            {
                if (item.IsGroup)
                {
                    continue;
                }

                DataFormItemHelper.CommitDataFormItem(item);
            }
        }

        /// <summary>
        /// Sorts items into four caller-supplied lists, which are appended to and never cleared. An
        /// item with RowOrder of zero or more goes to rowAddedGroups if it is a group, otherwise to
        /// rowAddedItems. Failing that, a non-group item with ItemsOrderInRow of zero or more goes
        /// to columnAddedItems, and all remaining items go to normalItems. RowOrder is checked
        /// first, so an item with both orders set counts only as row-ordered, and null entries are
        /// dropped.
        /// </summary>
        internal static void SplitItemsBasedOnRowColumnOrder(
           List<DataFormViewItem> dataFormItems,
           List<DataFormItem> rowAddedItems,
           List<DataFormItem> columnAddedItems,
           List<DataFormViewItem> normalItems,
           List<DataFormGroupItem> rowAddedGroups)
        {
            foreach (var item in dataFormItems)
            {
                if (item == null)
                {
                    // Excluding null case
                    continue;
                }
                else if (item.RowOrder > -1)
                {
                    // Checking for row order added Item / groups
                    if (item.IsGroup && item as DataFormGroupItem is DataFormGroupItem groupItem)
                    {
                        rowAddedGroups.Add(groupItem);
                    }
                    else
                    {
                        rowAddedItems.Add((DataFormItem)item);
                    }
                }
                else if (!item.IsGroup && item as DataFormItem is DataFormItem dataFormItem && dataFormItem.ItemsOrderInRow > -1)
                {
                    // Checking for column order added Item
                    columnAddedItems.Add(dataFormItem);
                }
                else
                {
                    // Rest of the items
                    normalItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Gives every item ColumnIndex 0 and a RowIndex. Items with a RowOrder land on that row
        /// where possible, and the others fill the gaps in list order. Slot i takes every item
        /// whose RowOrder is i, each on its own consecutive row, or else the next unordered item.
        /// Example: A (no order), B (RowOrder 0), C (no order) give B row 0, A row 1, C row 2.
        /// </summary>
        internal static void SetRowColumnIndex(List<DataFormViewItem> dataFormItems)
        {
            List<DataFormViewItem> rowItems = new List<DataFormViewItem>();
            List<DataFormViewItem> columnItems = new List<DataFormViewItem>();

            foreach (var item in dataFormItems)
            {
                if (item == null)
                {
                    continue;
                }
                else if (item.RowOrder > -1)
                {
                    rowItems.Add(item);
                }
                else
                {
                    columnItems.Add(item);
                }
            }

            var itemsCount = dataFormItems.Count;
            int rowIndex = 0;
            for (int i = 0; i < itemsCount; i++)
            {
                if (rowItems.Any(item => item.RowOrder == i))
                {
                    // ToList copies the matches so they can be removed from rowItems during the
                    // loop.
                    foreach (var item in rowItems.Where(item => item.RowOrder == i).ToList())
                    {
                        item.RowIndex = rowIndex;
                        item.ColumnIndex = 0;
                        rowIndex++;
                        rowItems.Remove(item);
                    }
                }
                else
                {
                    // When several items shared an earlier RowOrder, rowIndex has run ahead of i,
                    // and this slot is skipped so later RowOrder values still line up. Example: X
                    // and Y with RowOrder 0, W with RowOrder 2, Z unordered give X row 0, Y row 1,
                    // slot 1 skipped, W row 2, Z row 3. Without the skip, Z would take row 2 and
                    // push W to row 3.
                    if (rowIndex > i)
                    {
                        continue;
                    }

                    var columnItem = columnItems.FirstOrDefault();
                    if (columnItem != null)
                    {
                        columnItem.RowIndex = rowIndex;
                        columnItem.ColumnIndex = 0;
                        rowIndex++;
                        columnItems.Remove(columnItem);
                    }
                }
            }

            // Unordered items still waiting, left by skipped slots, get the next rows in list
            // order.
            if (columnItems.Any())
            {
                foreach (var item in columnItems)
                {
                    item.RowIndex = rowIndex;
                    item.ColumnIndex = 0;
                    rowIndex++;
                }
            }

            // Row-ordered items whose RowOrder the loop never reached go last, sorted by RowOrder;
            // with three items, one with RowOrder 10 ends on the last row.
            if (rowItems.Any())
            {
                foreach (var item in rowItems.OrderBy(i => i.RowOrder))
                {
                    item.RowIndex = rowIndex;
                    item.ColumnIndex = 0;
                    rowIndex++;
                }
            }
        }

        /// <summary>
        /// Places the items of one row into columns, all with the given rowIndex. An item with
        /// ItemsOrderInRow i gets column i, items sharing an order share that column, and slots
        /// nobody asked for take unordered items in list order. Example: P with order 1 and Q
        /// without give Q column 0 and P column 1.
        /// </summary>
        internal static void OrderItemsBasedOnColumn(List<DataFormItem> items, int rowIndex)
        {
            List<DataFormItem> orderedItemInRow = new List<DataFormItem>();
            List<DataFormItem> notOrderedItemInRow = new List<DataFormItem>();

            foreach (var item in items)
            {
                if (item.ItemsOrderInRow > -1)
                {
                    orderedItemInRow.Add(item);
                }
                else
                {
                    notOrderedItemInRow.Add(item);
                }
            }

            var itemsCount = items.Count;
            int index = 0;
            for (int i = 0; i < itemsCount; i++)
            {
                if (orderedItemInRow.Any(item => item.ItemsOrderInRow == i))
                {
                    foreach (var item in orderedItemInRow.Where(item => item.ItemsOrderInRow == i).ToList())
                    {
                        item.RowIndex = rowIndex;
                        item.ColumnIndex = i;
                        index++;
                        orderedItemInRow.Remove(item);
                    }
                }
                else
                {
                    // index counts placed items. Once it exceeds i, shared orders have used extra
                    // items and this column stays empty. Example: two items with order 0 plus one
                    // unordered item give column 0, column 0, column 2.
                    if (index > i)
                    {
                        continue;
                    }

                    var dataFormItem = notOrderedItemInRow.FirstOrDefault();
                    if (dataFormItem != null)
                    {
                        dataFormItem.RowIndex = rowIndex;
                        dataFormItem.ColumnIndex = i;
                        index++;
                        notOrderedItemInRow.Remove(dataFormItem);
                    }
                }
            }

            // Leftover unordered items are numbered from index, which counts the items placed so
            // far rather than the highest column used.
            if (notOrderedItemInRow.Any())
            {
                foreach (var item in notOrderedItemInRow)
                {
                    item.RowIndex = rowIndex;
                    item.ColumnIndex = index;
                    index++;
                }
            }

            // Ordered items whose ItemsOrderInRow the loop never reached, such as one at or above
            // the item count, come last.
            if (orderedItemInRow.Any())
            {
                foreach (var item in orderedItemInRow.OrderBy(i => i.RowOrder))
                {
                    item.RowIndex = rowIndex;
                    item.ColumnIndex = index;
                    index++;
                }
            }
        }

        /// <summary>
        /// Shifts RowIndex values so the children of each visible, expanded group occupy rows right
        /// under the group and later items move below them. Items are visited by RowIndex, then
        /// ColumnIndex. OrderBy sorts the whole list when the loop begins, so changing RowIndex
        /// inside the loop doesn't change the visit order. Collapsed or hidden groups add no rows,
        /// and null entries sort as row 0 and are skipped.
        /// </summary>
        internal static void OrderItemsBasedOnGroup(List<DataFormViewItem> dataFormItems)
        {
            var orderedItems = dataFormItems.OrderBy(d => d?.RowIndex ?? 0).ThenBy(d => d?.ColumnIndex ?? 0);
            int groupExpandRowIndex = 0;
            int lastGroupIndex = -1;

            foreach (var dataFormItem in orderedItems)
            {
                if (dataFormItem == null)
                {
                    continue;
                }

                // An item whose unshifted row equals the last expanded group's shifted row gets
                // one extra row of offset.
                if (dataFormItem.RowIndex == lastGroupIndex)
                {
                    groupExpandRowIndex++;
                }

                // groupExpandRowIndex is the running total of rows taken by expanded groups
                // visited so far.
                dataFormItem.RowIndex = dataFormItem.RowIndex + groupExpandRowIndex;
                if (dataFormItem.IsGroup && dataFormItem as DataFormGroupItem is DataFormGroupItem groupItem
                    && groupItem.Items != null && groupItem.IsVisible && groupItem.IsExpanded)
                {
                    lastGroupIndex = groupItem.RowIndex;
                    var groupItemIndex = groupItem.RowIndex + 1;

                    int maxIndex = 0;
                    foreach (var item in groupItem.Items)
                    {
                        if (item == null)
                        {
                            continue;
                        }

                        // Child row indexes are treated as relative to their group and offset by
                        // the group's row plus one.
                        item.RowIndex = item.RowIndex + groupItemIndex;
                        if (maxIndex < item.RowIndex)
                        {
                            maxIndex = item.RowIndex;
                        }
                    }

                    groupExpandRowIndex = groupExpandRowIndex + (maxIndex - groupItem.RowIndex);
                }
            }
        }

        /// <summary>
        /// Copies attribute settings from the item's property onto the item; an item without a
        /// PropertyInfo is left as it is. Later steps override earlier ones for the same setting:
        /// ShortName replaces Name as the label, a display options RowOrder of zero or more
        /// replaces DisplayAttribute.Order, and ReadOnly replaces Editable.
        /// </summary>
        internal static void SetDataFormItemAttributeValues(DataFormItem dataFormItem, IDataFormItemInfo dataFormItemInfo)
        {
            if (dataFormItem.PropertyInfo == null)
            {
                return;
            }

            // A list item's choices are filled only when none were set, and before localisation
            // below so computed choices are localised too.
            if (dataFormItem as DataFormListItem is DataFormListItem listItem && listItem.ItemsSource == null)
            {
                var itemsSource = DataFormItemHelper.GetPickerSource(dataFormItem.PropertyInfo, dataFormItemInfo, dataFormItem.FieldName);
                if (itemsSource != null)
                {
                    listItem.ItemsSource = itemsSource;
                }
            }

            var displayAttribute = dataFormItem.PropertyInfo.GetCustomAttributes().OfType<DisplayAttribute>().FirstOrDefault();
            if (displayAttribute != null)
            {
                // With a ResourceType each text is a resource key resolved through
                // GetDisplayAttributeValue, and list choices are localised only in this branch.
                if (displayAttribute.ResourceType != null)
                {
                    if (!string.IsNullOrEmpty(displayAttribute.Name))
                    {
                        dataFormItem.LabelText = GetDisplayAttributeValue(displayAttribute, displayAttribute.Name);
                    }

                    if (!string.IsNullOrEmpty(displayAttribute.ShortName))
                    {
                        dataFormItem.LabelText = GetDisplayAttributeValue(displayAttribute, displayAttribute.ShortName);
                    }

                    if (!string.IsNullOrEmpty(displayAttribute.GroupName))
                    {
                        dataFormItem.GroupName = GetDisplayAttributeValue(displayAttribute, displayAttribute.GroupName);
                    }

                    if (!string.IsNullOrEmpty(displayAttribute.Prompt))
                    {
                        dataFormItem.PlaceholderText = GetDisplayAttributeValue(displayAttribute, displayAttribute.Prompt);
                    }

                    if (dataFormItem as DataFormListItem is DataFormListItem dataFormListItem)
                    {
                        dataFormListItem.ItemsSource = GetItemsSourceLocalizedText(dataFormListItem.ItemsSource, displayAttribute);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(displayAttribute.Name))
                    {
                        dataFormItem.LabelText = displayAttribute.Name;
                    }

                    if (!string.IsNullOrEmpty(displayAttribute.ShortName))
                    {
                        dataFormItem.LabelText = displayAttribute.ShortName;
                    }

                    if (!string.IsNullOrEmpty(displayAttribute.GroupName))
                    {
                        dataFormItem.GroupName = displayAttribute.GroupName;
                    }

                    if (!string.IsNullOrEmpty(displayAttribute.Prompt))
                    {
                        dataFormItem.PlaceholderText = displayAttribute.Prompt;
                    }
                }


                // GetOrder returns null when Order was never set, so only an explicit order sets
                // RowOrder.
                if (displayAttribute.GetOrder() is int order)
                {
                    dataFormItem.RowOrder = displayAttribute.Order;
                }
            }

            var displayOptionAttribute = dataFormItem.PropertyInfo.GetCustomAttributes().OfType<DataFormDisplayOptionsAttribute>().FirstOrDefault();
            if (displayOptionAttribute != null)
            {
                // Spans of one or less are ignored, leaving the item's own values.
                if (displayOptionAttribute.RowSpan > 1)
                {
                    dataFormItem.RowSpan = displayOptionAttribute.RowSpan;
                }

                if (displayOptionAttribute.ColumnSpan > 1)
                {
                    dataFormItem.ColumnSpan = displayOptionAttribute.ColumnSpan;
                }

                // Negative attribute orders keep the item's current values; the layout methods
                // treat values below zero as unordered.
                if (displayOptionAttribute.RowOrder >= 0)
                {
                    dataFormItem.RowOrder = displayOptionAttribute.RowOrder;
                }

                if (displayOptionAttribute.ItemsOrderInRow >= 0)
                {
                    dataFormItem.ItemsOrderInRow = displayOptionAttribute.ItemsOrderInRow;
                }

                // ShowLabel is copied unconditionally whenever the attribute is present.
                dataFormItem.ShowLabel = displayOptionAttribute.ShowLabel;
            }

            var dateRangeAttribute = dataFormItem.PropertyInfo.GetCustomAttributes().OfType<DataFormDateRangeAttribute>().FirstOrDefault();
            if (dateRangeAttribute != null)
            {
                // Date ranges apply only to date items. MaximumDate and MinimumDate must be
                // strings that DateTime.Parse accepts in the current culture, or it throws.
                if (dataFormItem as DataFormDateItem is DataFormDateItem dateItem)
                {
                    dateItem.Format = dateRangeAttribute.DisplayFormat;
                    dateItem.MaximumDisplayDate = DateTime.Parse(dateRangeAttribute.MaximumDate);
                    dateItem.MinimumDisplayDate = DateTime.Parse(dateRangeAttribute.MinimumDate);
                }
            }

            // Editable(false) makes the item read-only; a ReadOnly attribute checked next wins if
            // both are present.
            var editableAttribute = dataFormItem.PropertyInfo.GetCustomAttributes().OfType<EditableAttribute>().FirstOrDefault();
            if (editableAttribute != null)
            {
                dataFormItem.IsReadOnly = !editableAttribute.AllowEdit;
            }

            var readOnlyAttribute = dataFormItem.PropertyInfo.GetCustomAttributes().OfType<ReadOnlyAttribute>().FirstOrDefault();
            if (readOnlyAttribute != null)
            {
                dataFormItem.IsReadOnly = readOnlyAttribute.IsReadOnly;
            }

            var converterAttribute = dataFormItem.PropertyInfo.GetCustomAttributes().OfType<DataFormValueConverterAttribute>().FirstOrDefault();
            if (converterAttribute != null)
            {
                // GetConstructor with no types finds only a public parameterless constructor.
                // Without one, or when the instance isn't an IValueConverter, no converter is set.
                var constructor = converterAttribute.ConverterType.GetConstructor(Type.EmptyTypes);
                var converterInstance = constructor?.Invoke(Array.Empty<object>());

                if (converterInstance is IValueConverter converter)
                {
                    dataFormItem.Converter = converter;
                }
            }
        }

        internal static void UpdateTextInputLayoutHintStyle(DataFormItem dataFormItem, DataFormItemTextInputLayout textInputLayoutItem)
        {
            textInputLayoutItem.HintLabelStyle = DataFormViewHelper.GetHintLabelStyle(dataFormItem);
        }

        /// <summary>
        /// The text style depends on the resolved label position, so the position is looked up
        /// first.
        /// </summary>
        internal static void UpdateDefaultLayoutLabelStyle(DataFormItem dataFormItem, Microsoft.Maui.Controls.Label labelView)
        {
            DataFormLabelPosition labelPosition = DataFormViewHelper.GetLabelPosition(dataFormItem);
            DataFormTextStyle dataFormTextStyle = DataFormViewHelper.GetLabelTextStyle(dataFormItem, labelPosition);
            labelView.TextColor = dataFormTextStyle.TextColor;
            labelView.FontSize = dataFormTextStyle.FontSize;
            labelView.FontFamily = dataFormTextStyle.FontFamily;
            labelView.FontAttributes = dataFormTextStyle.FontAttributes;
        }

        /// <summary>
        /// Configures a floating text input layout from item and form settings, and returns at once
        /// for Default layouts. Hint visibility, hint text, enabled state and hint style are always
        /// set. Everything else runs only when the item or the form has TextInputLayoutSettings.
        /// </summary>
        internal static void SetTextInputLayoutProperties(DataFormItem dataFormItem, DataFormItemTextInputLayout textInputLayoutItem)
        {
            if (dataFormItem.DataFormLayoutType == DataFormLayoutType.Default)
            {
                return;
            }

            textInputLayoutItem.ShowHint = dataFormItem.ShowLabel;
            textInputLayoutItem.Hint = dataFormItem.LabelText;
            // IsEnabled is the inverse of the read-only state resolved for the item.
            textInputLayoutItem.IsEnabled = !DataFormViewHelper.GetTextInputIsReadOnly(dataFormItem);
            textInputLayoutItem.HintLabelStyle = DataFormViewHelper.GetHintLabelStyle(dataFormItem);

            if (dataFormItem.TextInputLayoutSettings == null && dataFormItem.DataFormInfo?.TextInputLayoutSettings == null)
            {
                return;
            }

            TextInputLayoutContainerType containerType = DataFormViewHelper.GetContainerType(dataFormItem);
            textInputLayoutItem.ShowHelperText = DataFormViewHelper.GetShowHelperText(dataFormItem);

            // The placeholder text doubles as helper text and is used only while helper text is
            // shown.
            if (dataFormItem.PlaceholderText != null && textInputLayoutItem.ShowHelperText)
            {
                textInputLayoutItem.HelperText = dataFormItem.PlaceholderText;
            }

            // The helper style is replaced only when a style exists at item or form level;
            // otherwise the layout keeps its own.
            if (textInputLayoutItem.ShowHelperText && (dataFormItem.TextInputLayoutSettings?.HelperTextStyle != null || dataFormItem.DataFormInfo?.TextInputLayoutSettings?.HelperTextStyle != null))
            {
                textInputLayoutItem.HelperLabelStyle = DataFormViewHelper.GetHelperTextStyle(dataFormItem);
            }

            // Maps the form's container enum to the layout's; any other value leaves ContainerType
            // unchanged.
            if (containerType == TextInputLayoutContainerType.None)
            {
                textInputLayoutItem.ContainerType = ContainerType.None;
            }
            else if (containerType == TextInputLayoutContainerType.Filled)
            {
                textInputLayoutItem.ContainerType = ContainerType.Filled;
            }
            else if (containerType == TextInputLayoutContainerType.Outlined)
            {
                textInputLayoutItem.ContainerType = ContainerType.Outlined;
            }

            if (dataFormItem.LeadingView != null)
            {
                textInputLayoutItem.LeadingViewPosition = dataFormItem.LeadingViewPosition == TextInputLayoutViewPosition.Inside ? ViewPosition.Inside : ViewPosition.Outside;
            }

            if (dataFormItem.TrailingView != null)
            {
                textInputLayoutItem.TrailingViewPosition = dataFormItem.TrailingViewPosition == TextInputLayoutViewPosition.Inside ? ViewPosition.Inside : ViewPosition.Outside;
            }

            // A non-default item background fills the container. Otherwise outlined containers get
            // a transparent fill, and other container types keep theirs.
            if (dataFormItem.Background != null && dataFormItem.Background != Microsoft.Maui.Controls.Brush.Default)
            {
                textInputLayoutItem.ContainerBackground = dataFormItem.Background;
            }
            else if (containerType == TextInputLayoutContainerType.Outlined)
            {
                textInputLayoutItem.ContainerBackground = Microsoft.Maui.Graphics.Colors.Transparent;
            }

            // Space for assistive labels is dropped when there is no helper text to show.
            if (string.IsNullOrEmpty(dataFormItem.PlaceholderText) || !textInputLayoutItem.ShowHelperText)
            {
                textInputLayoutItem.ReserveSpaceForAssistiveLabels = false;
            }

            if (dataFormItem is DataFormPasswordItem passwordItem)
            {
                textInputLayoutItem.EnablePasswordVisibilityToggle = passwordItem.EnablePasswordVisibilityToggle;
            }

            textInputLayoutItem.InputViewPadding = DataFormViewHelper.GetFloatingLayoutInputViewPadding(dataFormItem, textInputLayoutItem);
            textInputLayoutItem.FocusedStrokeThickness = DataFormViewHelper.GetTextInputFousedStrokeThickness(dataFormItem);
            textInputLayoutItem.UnfocusedStrokeThickness = DataFormViewHelper.GetTextInputUnfousedStrokeThickness(dataFormItem);
            textInputLayoutItem.Stroke = DataFormViewHelper.GetStrokeColor(dataFormItem);
            textInputLayoutItem.OutlineCornerRadius = DataFormViewHelper.GetTextInputOutlineCornerRadius(dataFormItem);

            // Date and time editors always float the hint; other editors follow the resolved
            // setting.
            if(dataFormItem.EditorType == DataFormEditorType.Date || dataFormItem.EditorType == DataFormEditorType.Time)
            {
                textInputLayoutItem.IsHintAlwaysFloated = true;
            }
            else
            {
                textInputLayoutItem.IsHintAlwaysFloated = DataFormViewHelper.GetIsHintAlwaysFloated(dataFormItem);
            }

            textInputLayoutItem.EnableHintAnimation = DataFormViewHelper.GetEnableHintAnimation(dataFormItem);
        }

        /// <summary>
        /// Returns the RowIndex of the view whose item has the given field name. The text input
        /// layout list is searched when it has entries, otherwise the plain item views. The second
        /// list isn't consulted when the first has entries but lacks the field. A miss returns 0,
        /// the same value as an item in row 0.
        /// </summary>
        internal static int GetItemIndex(string? fieldName, List<DataFormItemTextInputLayout> textInputLayoutsView, List<DataFormItemView> dataFormItemsView)
        {
            int rowIndex = 0;

            if (textInputLayoutsView != null && textInputLayoutsView.Count > 0)
            {
                var dataFormItemView = textInputLayoutsView.FirstOrDefault(d => d.DataFormItemBase is DataFormItem item && item.FieldName == fieldName);
                if (dataFormItemView != null)
                {
                    rowIndex = dataFormItemView.DataFormItemBase.RowIndex;
                }
            }
            else if (dataFormItemsView != null && dataFormItemsView.Count > 0)
            {
                var dataFormItemView = dataFormItemsView.FirstOrDefault(d => d.DataFormItemBase is DataFormItem item && item.FieldName == fieldName);
                if (dataFormItemView != null)
                {
                    rowIndex = dataFormItemView.DataFormItemBase.RowIndex;
                }
            }

            return rowIndex;
        }

        /// <summary>
        /// Adds the item's entries to both maps. Dictionary.Add throws on a repeated key, so field
        /// names must be unique across the form, group children included.
        /// </summary>
        private static void GetValidateFormItemDetails(Dictionary<string, string> errors, Dictionary<string, object> newValues, DataFormItem dataFormItem)
        {
            if (!dataFormItem.IsValid)
            {
                errors.Add(dataFormItem.FieldName, dataFormItem.ErrorMessage);
            }

            newValues.Add(dataFormItem.FieldName, dataFormItem.DataFormEditorValue);
        }
    }
}
