namespace Syncfusion.Maui.DataForm
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Reflection;
    using Microsoft.Maui.Controls;

    /// <summary>
    /// Makes the items of the <see cref="SfDataForm"/> and their views: it generates an item per property of the data object
    /// (or takes the items given), groups and orders them, and gives each item its editor and the view that shows it.
    /// </summary>
    internal class DataFormItemsManager
    {
        #region Fields

        private readonly SfDataForm dataForm;

        /// <summary>
        /// Editor registrations apply only to items generated after them. A name entry beats a type
        /// entry, and both beat the default editor.
        /// </summary>
        private readonly Dictionary<string, DataFormEditorType> propertyEditors = new Dictionary<string, DataFormEditorType>();

        private readonly Dictionary<Type, DataFormEditorType> typeEditors = new Dictionary<Type, DataFormEditorType>();

        /// <summary>
        /// Custom editors are keyed by field name, and the same instance is handed to every item
        /// with that name on each regeneration.
        /// </summary>
        private readonly Dictionary<string, IDataFormEditor> customEditors = new Dictionary<string, IDataFormEditor>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormItemsManager"/> class.
        /// </summary>
        /// <param name="dataForm">The data form.</param>
        internal DataFormItemsManager(SfDataForm dataForm)
        {
            this.dataForm = dataForm;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the views of the items in the default layout, or null while none are made.
        /// </summary>
        internal List<DataFormItemView>? DataFormItemsView { get; private set; }

        /// <summary>
        /// Gets the views of the items in the text input layout, or null while none are made.
        /// </summary>
        internal List<DataFormItemTextInputLayout>? TextInputLayoutsView { get; private set; }

        private IDataFormItemInfo DataFormInfo => this.dataForm;

        /// <summary>
        /// After GenerateEditorViews at most one of the two lists is non-null, so this yields the
        /// views of the current layout only.
        /// </summary>
        private IEnumerable<IDataFormItemView> ItemViews =>
            (this.DataFormItemsView?.Cast<IDataFormItemView>() ?? Enumerable.Empty<IDataFormItemView>())
            .Concat(this.TextInputLayoutsView?.Cast<IDataFormItemView>() ?? Enumerable.Empty<IDataFormItemView>());

        #endregion

        #region Generation

        /// <summary>
        /// Gets the items of the form: generated from the public properties of the data object, or the items given when
        /// <see cref="SfDataForm.AutoGenerateItems"/> is false; grouped and with their rows and columns.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <returns>The items.</returns>
        internal ObservableCollection<DataFormViewItem> GenerateDataFormItems(object? dataObject)
        {
            // When the given Items is null, an empty collection is returned that is not stored
            // back on the form.
            var items = this.dataForm.AutoGenerateItems ? this.CreateDataFormItems(dataObject) : this.dataForm.Items ?? new ObservableCollection<DataFormViewItem>();
            foreach (var item in items)
            {
                item.DataFormInfo = this.dataForm;
            }

            // Group children are reached here as well, so every item, nested or not, gets the form
            // and its property.
            foreach (var dataFormItem in GetDataFormItems(items))
            {
                dataFormItem.DataFormInfo = this.dataForm;
                // PropertyInfo is looked up only when not already set. It stays null when the data
                // object is null or has no public instance property of that name.
                dataFormItem.PropertyInfo ??= dataObject?.GetType().GetProperty(dataFormItem.FieldName, BindingFlags.Public | BindingFlags.Instance);
            }

            // Rows and columns are numbered before the items are returned, so callers get the
            // final layout order.
            UpdateRowColumnIndex(items);
            return items;
        }

        /// <summary>
        /// Makes the editor of each item and the view that shows it in the layout of the form, and the group headers.
        /// </summary>
        /// <param name="items">The items.</param>
        internal void GenerateEditorViews(ObservableCollection<DataFormViewItem> items)
        {
            // On an empty list the view lists from an earlier call are left as they are, not
            // reset.
            if (items.Count == 0)
            {
                return;
            }

            var layoutType = this.dataForm.LayoutType;
            // Exactly one list is made for the two known layout types; CreateItemView relies on
            // the one matching the layout type being non-null.
            this.DataFormItemsView = layoutType == DataFormLayoutType.Default ? new List<DataFormItemView>() : null;
            this.TextInputLayoutsView = layoutType == DataFormLayoutType.TextInputLayout ? new List<DataFormItemTextInputLayout>() : null;
            foreach (var item in items)
            {
                // Group headers are made before any item view.
                if (item is DataFormGroupItem groupItem)
                {
                    groupItem.HeaderView = this.CreateGroupHeaderView(groupItem);
                }
            }

            foreach (var dataFormItem in GetDataFormItems(items))
            {
                this.CreateItemView(dataFormItem, layoutType);
            }
        }

        /// <summary>
        /// Unwires and removes the views of the items and the group headers.
        /// </summary>
        internal void ClearDataFormItemsViews()
        {
            // Each editor is unwired while the item still holds both the editor and its view;
            // nulling them first would leave the handlers attached.
            foreach (var itemView in this.ItemViews)
            {
                if (itemView.DataFormItemBase is DataFormItem dataFormItem)
                {
                    if (dataFormItem.DataFormEditorBase is IDataFormEditorBase editor && dataFormItem.DataFormEditorView != null)
                    {
                        editor.UnWireEvents(dataFormItem.DataFormEditorView);
                    }

                    dataFormItem.DataFormEditorBase = null;
                    dataFormItem.DataFormEditorView = null;
                }

                // The view is removed from the form layout and then emptied, so the editor view no
                // longer has it as parent and can be placed in a new wrapper.
                this.DataFormInfo.RemoveLayoutChildren((View)itemView);
                if (itemView is Layout layout)
                {
                    layout.Clear();
                }
                else if (itemView is ContentView contentView)
                {
                    contentView.Content = null;
                }
            }

            foreach (var groupItem in this.dataForm.Items?.OfType<DataFormGroupItem>() ?? Enumerable.Empty<DataFormGroupItem>())
            {
                if (groupItem.HeaderView != null)
                {
                    this.DataFormInfo.RemoveLayoutChildren(groupItem.HeaderView);
                    // null! only silences the nullability check; the header is rebuilt by the next
                    // GenerateEditorViews.
                    groupItem.HeaderView = null!;
                }
            }

            this.DataFormItemsView = null;
            this.TextInputLayoutsView = null;
        }

        /// <summary>
        /// Flattens one level: top-level items and the children of top-level groups. Top-level
        /// entries that are neither a group nor an item are skipped.
        /// </summary>
        private static IEnumerable<DataFormItem> GetDataFormItems(IEnumerable<DataFormViewItem> items)
        {
            foreach (var item in items)
            {
                if (item is DataFormGroupItem groupItem)
                {
                    foreach (var groupChild in groupItem.Items)
                    {
                        yield return groupChild;
                    }
                }
                else if (item is DataFormItem dataFormItem)
                {
                    yield return dataFormItem;
                }
            }
        }

        private static void UpdateRowColumnIndex(IEnumerable<DataFormViewItem> items)
        {
            // One list snapshot serves every pass. Children are numbered within their group first,
            // then the top level, and reordering by group runs last on the numbered items.
            var viewItems = items.ToList();
            foreach (var groupItem in viewItems.OfType<DataFormGroupItem>())
            {
                DataFormItemHelper.SetRowColumnIndex(groupItem.Items.Cast<DataFormViewItem>().ToList());
            }

            DataFormItemHelper.SetRowColumnIndex(viewItems);
            DataFormItemHelper.OrderItemsBasedOnGroup(viewItems);
        }

        private ObservableCollection<DataFormViewItem> CreateDataFormItems(object? dataObject)
        {
            var items = new ObservableCollection<DataFormViewItem>();
            // A null data object yields no items rather than an error.
            if (dataObject == null)
            {
                return items;
            }

            foreach (var propertyInfo in DataFormItemHelper.GetPropertyInfoCollection(dataObject.GetType()))
            {
                // Indexers are skipped because they cannot be read by name without arguments.
                // Complex types get no editor of their own.
                if (propertyInfo.GetIndexParameters().Length > 0 || DataFormItemHelper.IsComplexType(propertyInfo.PropertyType))
                {
                    continue;
                }

                var dataFormItem = CreateDataFormItem(this.GetEditorType(propertyInfo));
                dataFormItem.FieldName = propertyInfo.Name;
                // Label and read-only state are defaults set before the attributes and the event
                // handler, so either of them can override them.
                dataFormItem.LabelText = propertyInfo.Name;
                dataFormItem.PropertyInfo = propertyInfo;
                dataFormItem.DataFormInfo = this.dataForm;
                dataFormItem.IsReadOnly = !propertyInfo.CanWrite;
                DataFormItemHelper.SetDataFormItemAttributeValues(dataFormItem, this.dataForm);
                // The event is raised before grouping, so a handler that changes GroupName moves
                // the item into that group.
                this.DataFormInfo.RaiseGenerateDataFormItemEvent(new GenerateDataFormItemEventArgs(dataFormItem));
                if (string.IsNullOrEmpty(dataFormItem.GroupName))
                {
                    items.Add(dataFormItem);
                    continue;
                }

                // Groups are matched by exact name. A group is placed where its first member
                // falls, and later members with that name join it.
                var groupItem = items.OfType<DataFormGroupItem>().FirstOrDefault(group => group.Name == dataFormItem.GroupName);
                if (groupItem == null)
                {
                    groupItem = DataFormItemHelper.CreateDataFormGroupItem(dataFormItem.GroupName);
                    items.Add(groupItem);
                }

                groupItem.Items.Add(dataFormItem);
            }

            return items;
        }

        private DataFormEditorType GetEditorType(PropertyInfo propertyInfo)
        {
            if (this.propertyEditors.TryGetValue(propertyInfo.Name, out var editorType) || this.typeEditors.TryGetValue(propertyInfo.PropertyType, out editorType))
            {
                return editorType;
            }

            return DataFormItemHelper.GetDefaultEditor(propertyInfo);
        }

        /// <summary>
        /// Any editor type without its own case, including unknown values, becomes a text item.
        /// </summary>
        private static DataFormItem CreateDataFormItem(DataFormEditorType editorType)
        {
            return editorType switch
            {
                DataFormEditorType.MultilineText => new DataFormMultilineItem(),
                DataFormEditorType.Password => new DataFormPasswordItem(),
                DataFormEditorType.Date => new DataFormDateItem(),
                DataFormEditorType.Time => new DataFormTimeItem(),
                DataFormEditorType.Picker => new DataFormPickerItem(),
                DataFormEditorType.ComboBox => new DataFormComboBoxItem(),
                DataFormEditorType.AutoComplete => new DataFormAutoCompleteItem(),
                DataFormEditorType.RadioGroup => new DataFormRadioGroupItem(),
                DataFormEditorType.CheckBox => new DataFormCheckBoxItem(),
                DataFormEditorType.Switch => new DataFormSwitchItem(),
                DataFormEditorType.Custom => new DataFormCustomItem(),
                DataFormEditorType.Numeric => new DataFormNumericItem(),
                DataFormEditorType.MaskedText => new DataFormMaskedTextItem(),
                DataFormEditorType.Segment => new DataFormSegmentItem(),
                _ => new DataFormTextItem(),
            };
        }

        private IDataFormEditor CreateEditor(DataFormItem dataFormItem)
        {
            // A custom editor registered for the field name wins over the item's EditorType.
            if (this.customEditors.TryGetValue(dataFormItem.FieldName, out var customEditor))
            {
                return customEditor;
            }

            var dataFormInfo = this.DataFormInfo;
            return dataFormItem.EditorType switch
            {
                DataFormEditorType.MultilineText => new DataFormMultilineEditor(dataFormInfo),
                DataFormEditorType.Password => new DataFormPasswordEditor(dataFormInfo),
                DataFormEditorType.Date => new DataFormDateEditor(dataFormInfo),
                DataFormEditorType.Time => new DataFormTimeEditor(dataFormInfo),
                DataFormEditorType.Picker => new DataFormPickerEditor(dataFormInfo),
                DataFormEditorType.ComboBox => new DataFormComboBoxEditor(dataFormInfo),
                DataFormEditorType.AutoComplete => new DataFormAutoCompleteEditor(dataFormInfo),
                DataFormEditorType.RadioGroup => new DataFormRadioGroupEditor(dataFormInfo),
                DataFormEditorType.CheckBox => new DataFormCheckBoxEditor(dataFormInfo),
                DataFormEditorType.Switch => new DataFormSwitchEditor(dataFormInfo),
                DataFormEditorType.Custom => new DataFormCustomEditor(),
                DataFormEditorType.Numeric => new DataFormNumericEditor(dataFormInfo),
                DataFormEditorType.MaskedText => new DataFormMaskedTextEditor(dataFormInfo),
                DataFormEditorType.Segment => new DataFormSegementEditor(dataFormInfo),
                _ => new DataFormTextEditor(dataFormInfo),
            };
        }

        private void CreateItemView(DataFormItem dataFormItem, DataFormLayoutType layoutType)
        {
            // The item records the layout type before its editor and view are made from it.
            dataFormItem.DataFormLayoutType = layoutType;
            var editor = this.CreateEditor(dataFormItem);
            var editorView = editor.CreateEditorView(dataFormItem);
            // Editor and view are stored on the item so ClearDataFormItemsViews can unwire them
            // later.
            dataFormItem.DataFormEditorBase = editor;
            dataFormItem.DataFormEditorView = editorView;
            // Editors with the base interface set up the whole view. Any other editor only gets
            // its read-only state applied.
            if (editor is IDataFormEditorBase editorBase)
            {
                editorBase.InitializeView(dataFormItem, editorView);
            }
            else
            {
                editor.UpdateReadyOnly(dataFormItem);
            }

            if (layoutType == DataFormLayoutType.TextInputLayout)
            {
                var textInputLayout = new DataFormItemTextInputLayout(dataFormItem, editorView);
                DataFormItemHelper.SetTextInputLayoutProperties(dataFormItem, textInputLayout);
                // The non-null assertion holds because GenerateEditorViews made this list for the
                // same layout type just before.
                this.TextInputLayoutsView!.Add(textInputLayout);
            }
            else
            {
                this.DataFormItemsView!.Add(new DataFormItemView(dataFormItem, editorView));
            }
        }

        private View CreateGroupHeaderView(DataFormGroupItem groupItem)
        {
            View headerView;
            // Template content whose root is not a View falls back to a plain label. The group is
            // the binding context, so the template can bind to its properties.
            if (this.dataForm.GroupHeaderTemplate?.CreateContent() is View templateView)
            {
                templateView.BindingContext = groupItem;
                headerView = templateView;
            }
            else
            {
                headerView = new Label { Text = groupItem.Name };
                // Only the default label header gets the header text style. A template header gets
                // only its background, through UpdateGroupHeaderChanged.
                UpdateGroupHeaderStyle(headerView, groupItem);
            }

            if (groupItem.AllowExpandCollapse)
            {
                // The tap handler is added only when the group allows expand and collapse at the
                // time the header is made; a later change takes effect only after a regeneration.
                headerView.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => this.DataFormInfo.ExpandCollapseGroup(groupItem)) });
            }

            return headerView;
        }

        private static void UpdateGroupHeaderStyle(View headerView, DataFormGroupItem groupItem)
        {
            headerView.Background = groupItem.HeaderBackground;
            // The background is set on any header view, but the text style only on a label.
            if (headerView is Label label && groupItem.HeaderTextStyle is DataFormTextStyle headerTextStyle)
            {
                label.TextColor = headerTextStyle.TextColor;
                label.FontFamily = headerTextStyle.FontFamily;
                label.FontAttributes = headerTextStyle.FontAttributes;
                if (headerTextStyle.FontSize > 0)
                {
                    label.FontSize = headerTextStyle.FontSize;
                }
            }
        }

        #endregion

        #region Groups

        /// <summary>
        /// Shows the items of an expanded group.
        /// </summary>
        /// <param name="groupItem">The group.</param>
        internal void ExpandGroup(DataFormGroupItem groupItem)
        {
            // Rows are numbered again from the whole item list before the layout is redone, so the
            // layout reads the new indices.
            UpdateRowColumnIndex(this.dataForm.Items);
            this.DataFormInfo.UpdateLayout();
        }

        /// <summary>
        /// Hides the items of a collapsed group.
        /// </summary>
        /// <param name="groupItem">The group.</param>
        internal void CollapseGroup(DataFormGroupItem groupItem)
        {
            UpdateRowColumnIndex(this.dataForm.Items);
            this.DataFormInfo.UpdateLayout();
        }

        /// <summary>
        /// Gets the row of an item whose view is not in the layout.
        /// </summary>
        /// <param name="fieldName">The name of the property of the item.</param>
        /// <returns>The row, or -1 if the form has no such item.</returns>
        internal int GetInvisibleItemIndex(string fieldName)
        {
            // Returns -1 when the form has no item with this field name.
            return DataFormItemHelper.GetDataFormItem(this.dataForm, fieldName)?.RowIndex ?? -1;
        }

        /// <summary>
        /// Shows a changed header text style or background of a group.
        /// </summary>
        /// <param name="groupItem">The group.</param>
        /// <param name="propertyName">The changed property.</param>
        internal void UpdateGroupHeaderChanged(DataFormGroupItem groupItem, string propertyName)
        {
            if (groupItem.HeaderView != null)
            {
                UpdateGroupHeaderStyle(groupItem.HeaderView, groupItem);
            }
        }

        #endregion

        #region Registered editors

        /// <summary>
        /// Registers the editor of the property with a name.
        /// </summary>
        internal void RegisterPropertyEditor(string propertyName, DataFormEditorType editorType)
        {
            // A second registration for the same name replaces the first.
            this.propertyEditors[propertyName] = editorType;
        }

        /// <summary>
        /// Registers the editor of the properties of a type.
        /// </summary>
        internal void RegisterTypeEditor(Type type, DataFormEditorType editorType)
        {
            this.typeEditors[type] = editorType;
        }

        /// <summary>
        /// Registers a custom editor of the property with a name.
        /// </summary>
        internal void RegisterCustomEditor(string propertyName, IDataFormEditor editor)
        {
            this.customEditors[propertyName] = editor;
        }

        #endregion

        #region Updates

        /// <summary>
        /// Applies a changed default layout setting: the label text style depends on the label position.
        /// </summary>
        internal void UpdateItemDefaultLayoutSetting()
        {
            // Label styles are updated before the layout is redone, because their size can change
            // the layout.
            this.UpdateLabelTextStyle();
            this.DataFormInfo.UpdateLayout();
        }

        /// <summary>
        /// Applies a changed editor text style to the editors.
        /// </summary>
        /// <param name="propertyName">The changed property of the text style.</param>
        internal void UpdateEditorTextStyle(string propertyName)
        {
            foreach (var dataFormItem in GetDataFormItems(this.dataForm.Items))
            {
                DataFormItemHelper.UpdateEditorTextStyle(dataFormItem, propertyName);
            }
        }

        /// <summary>
        /// Applies a changed label text style to the labels and hints.
        /// </summary>
        internal void UpdateLabelTextStyle()
        {
            // Only the default layout has separate labels, and items shown without a label are
            // skipped.
            foreach (var itemView in this.DataFormItemsView ?? Enumerable.Empty<DataFormItemView>())
            {
                if (itemView.Label != null && itemView.DataFormItemBase is DataFormItem dataFormItem)
                {
                    DataFormItemHelper.UpdateDefaultLayoutLabelStyle(dataFormItem, itemView.Label);
                }
            }

            this.UpdateHintLabelTextStyle();
        }

        /// <summary>
        /// Applies a changed error or valid message text style to the messages.
        /// </summary>
        internal void UpdateValidMessageAndErrorLabelStyle()
        {
            foreach (var itemView in this.DataFormItemsView ?? Enumerable.Empty<DataFormItemView>())
            {
                itemView.UpdateMessageStyle();
            }
        }

        /// <summary>
        /// Applies a changed editor border color.
        /// </summary>
        internal void UpdateEditorBorderStroke()
        {
            foreach (var textInputLayout in this.TextInputLayoutsView ?? Enumerable.Empty<DataFormItemTextInputLayout>())
            {
                // The cast holds for views made by CreateItemView, which always wraps a
                // DataFormItem.
                textInputLayout.Stroke = DataFormViewHelper.GetStrokeColor((DataFormItem)textInputLayout.DataFormItemBase);
            }

            this.UpdateEditorFocusedBorderStroke();
        }

        /// <summary>
        /// Applies a changed border color of the focused editor.
        /// </summary>
        internal void UpdateEditorFocusedBorderStroke()
        {
            foreach (var dataFormItem in GetDataFormItems(this.dataForm.Items))
            {
                if (dataFormItem.DataFormEditorView != null)
                {
                    DataFormViewHelper.UpdateEditorBorderColor(dataFormItem.DataFormEditorView, this.dataForm, dataFormItem);
                }
            }
        }

        /// <summary>
        /// Applies a changed hint color to the hints of the text input layouts.
        /// </summary>
        internal void UpdateHintLabelTextStyle()
        {
            foreach (var textInputLayout in this.TextInputLayoutsView ?? Enumerable.Empty<DataFormItemTextInputLayout>())
            {
                DataFormItemHelper.UpdateTextInputLayoutHintStyle((DataFormItem)textInputLayout.DataFormItemBase, textInputLayout);
            }
        }

        /// <summary>
        /// Applies a changed read-only state of the form to the editors.
        /// </summary>
        internal void UpdateDataFormReadOnly()
        {
            foreach (var dataFormItem in GetDataFormItems(this.dataForm.Items))
            {
                DataFormItemHelper.UpdateEditorReadOnly(dataFormItem);
            }

            foreach (var textInputLayout in this.TextInputLayoutsView ?? Enumerable.Empty<DataFormItemTextInputLayout>())
            {
                // A read-only item disables the whole text input layout, hint included.
                textInputLayout.IsEnabled = !DataFormViewHelper.GetTextInputIsReadOnly((DataFormItem)textInputLayout.DataFormItemBase);
            }
        }

        #endregion

        #region Items collection

        /// <summary>
        /// Follows the changes of the collection of items given to the form.
        /// </summary>
        /// <param name="items">The collection.</param>
        internal void WireDateFormItemsCollectionChanged(INotifyCollectionChanged items)
        {
            // Each wiring must be matched by one unwiring. Wiring the same collection twice makes
            // every change rebuild the views twice.
            items.CollectionChanged += this.OnDataFormItemsCollectionChanged;
        }

        /// <summary>
        /// Stops following the changes of a collection of items.
        /// </summary>
        /// <param name="items">The collection.</param>
        internal void UnWireDateFormItemsCollectionChanged(INotifyCollectionChanged items)
        {
            items.CollectionChanged -= this.OnDataFormItemsCollectionChanged;
        }

        private void OnDataFormItemsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // Changes made before any views exist are ignored; the first GenerateEditorViews picks
            // up the current items.
            if (this.DataFormItemsView == null && this.TextInputLayoutsView == null)
            {
                return;
            }

            // The old views are unwired and removed before new items are made, since the editor
            // views are rebuilt and must not keep their old parents.
            this.ClearDataFormItemsViews();
            var items = this.GenerateDataFormItems(this.dataForm.DataObject);
            foreach (var item in items)
            {
                // New items take the form's binding context before their editor views are made.
                BindableObject.SetInheritedBindingContext(item, this.dataForm.BindingContext);
            }

            this.GenerateEditorViews(items);
            // The layout is redone only after all new views exist.
            this.DataFormInfo.UpdateLayout();
        }

        #endregion
    }
}
