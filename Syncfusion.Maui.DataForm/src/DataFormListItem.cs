using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using System.ComponentModel.DataAnnotations;
using Syncfusion.Maui.Inputs;
using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Core.Internals;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics.Text;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls.Internals;
using System.Collections;
using System.Linq;
using System.Reflection;
using Microsoft.Maui.Devices;
using Microsoft.Maui;

#if ANDROID
using AView = Android.Views.View;
#endif
#if IOS
using UIKit;
#endif

#if CLANG || NETSTANDARD1_1
using System.Collections.Generic;
#else
using System.Collections.Generic;
#endif

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// Defines a list item.
    /// </summary>
    public abstract class DataFormListItem : DataFormItem
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets a collection that is used to generate the content of ComboBox.
        /// </summary>
        public object? ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Gets or sets a string value that specifies the display member for the items in the ComboBox.
        /// </summary>
        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        /// <summary>
        /// Gets or sets a string value that specifies the selected value path for the items in the ComboBox.
        /// </summary>
        public string SelectedValuePath
        {
            get => (string)GetValue(SelectedValuePathProperty);
            set => SetValue(SelectedValuePathProperty, value);
        }

        #endregion

        #region Implementation

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="ItemsSourceProperty"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(object), typeof(DataFormListItem), null, BindingMode.OneWay, propertyChanged: OnDataFormListItemItemsSourceChanged);

        /// <summary>
        /// Identifies the <see cref="DisplayMemberPathProperty"/> bindable property.
        /// </summary>
        public static readonly BindableProperty DisplayMemberPathProperty =
             BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(DataFormListItem), string.Empty, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="SelectedValuePathProperty"/> bindable property.
        /// </summary>
        public static readonly BindableProperty SelectedValuePathProperty =
            BindableProperty.Create(nameof(SelectedValuePath), typeof(string), typeof(DataFormListItem), string.Empty, BindingMode.OneWay);

        protected DataFormListItem()
        {

        }

        #endregion

        #region Property Changed Handler

        /// <summary>
        /// Handles the <see cref="ItemsSourceProperty"/> to get the value changes when Items source value changes.
        /// </summary>
        static void OnDataFormListItemItemsSourceChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            if (bindable is DataFormListItem dataFormListItem)
            {
                if (dataFormListItem.PropertyInfo == null)
                    return;

                var displayAttribute = dataFormListItem.PropertyInfo.GetCustomAttributes().OfType<DisplayAttribute>().FirstOrDefault();
                var itemsSource = (displayAttribute is not null && displayAttribute.ResourceType != null) == true ? DataFormItemHelper.GetItemsSourceLocalizedText(dataFormListItem.ItemsSource, displayAttribute) : dataFormListItem.ItemsSource;

                if (dataFormListItem.DataFormEditorBase is DataFormComboBoxEditor dataFormComboBox && dataFormListItem.DataFormEditorView is SfComboBox comboBox)
                {
                    dataFormComboBox.RefreshItemSource(comboBox, itemsSource as IEnumerable);
                }
                else if (dataFormListItem.DataFormEditorBase is DataFormSegementEditor dataFormSegement && dataFormListItem.DataFormEditorView is SfSegmentedControl segmentedControl)
                {
                    dataFormSegement.RefreshItemSource(segmentedControl, itemsSource as IEnumerable);
                }
                else if (dataFormListItem.DataFormEditorBase is DataFormAutoCompleteEditor dataFormAutoComplete && dataFormListItem.DataFormEditorView is SfAutocomplete autoComplete)
                {
                    dataFormAutoComplete.RefreshItemSource(autoComplete, itemsSource as IEnumerable);
                }
                else if (dataFormListItem.DataFormEditorBase is DataFormRadioGroupEditor dataFormRadioGroup && dataFormListItem.DataFormEditorView is VerticalStackLayout verticalStackLayout)
                {
                    dataFormRadioGroup.RefreshItemSource(verticalStackLayout, itemsSource as IEnumerable, dataFormListItem);
                }
                else if (dataFormListItem.DataFormEditorBase is DataFormPickerEditor dataFormPicker && dataFormListItem.DataFormEditorView is Picker picker)
                {
                    dataFormPicker.RefreshItemSource(picker, itemsSource as IEnumerable, dataFormListItem);
                }
            }
        }


        #endregion
        #endregion
    }
}
