using System;
using System.Globalization;
using System.Text;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the <see cref="DataFormNumericEditor"/> class.
	/// </summary>
	internal class DataFormNumericEditor : DataFormEditor<Inputs.SfNumericEntry>
	{
		/// <summary>
		/// The data form item.
		/// </summary>
		private DataFormItem dataFormItem;

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormNumericEditor"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormNumericEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <summary>
		/// Called when create view.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <returns>Returns view.</returns>
		internal override View OnCreateEditorView(DataFormItem dataFormItem)
		{
			// The item is kept because the focus and value handlers receive only the view. This
			// field holds the item of the most recently created view.
			this.dataFormItem = dataFormItem;
			return new Inputs.SfNumericEntry();
		}

		/// <summary>
		/// Called when initialize editor view.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		internal override void OnInitializeView(DataFormItem dataFormItem, Inputs.SfNumericEntry view)
		{
			// The value is set before events are wired, so loading the value does not raise the
			// handlers that validate or commit.
			this.OnUpdateEditorView(dataFormItem, view);
			this.OnUpdateSettings(dataFormItem, view);
			this.OnWireEvents(view);
			DataFormViewHelper.OnInitializeDataEditor(dataFormItem, view);
		}

		/// <summary>
		/// Called when update text style.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The instance of view.</param>
		/// <param name="propertyName">The instance of property name.</param>
		internal override void OnUpdateEditorTextStyle(DataFormItem dataFormItem, Inputs.SfNumericEntry view, string propertyName)
		{
			var editorTextStyle = DataFormViewHelper.GetEditorTextStyle(dataFormItem);
			// "Empty" refreshes all four text style properties at once; it does not include the
			// placeholder color.
			if (propertyName == "TextColor")
			{
				view.TextColor = editorTextStyle.TextColor;
			}
			else if (propertyName == "FontSize")
			{
				view.FontSize = editorTextStyle.FontSize;
			}
			else if (propertyName == "FontFamily")
			{
				view.FontFamily = editorTextStyle.FontFamily;
			}
			else if (propertyName == "FontAttributes")
			{
				view.FontAttributes = editorTextStyle.FontAttributes;
			}
			else if (propertyName == "PlaceholderColor")
			{
				// The placeholder color comes from the item itself, not from the editor text
				// style.
				view.PlaceholderColor = dataFormItem.PlaceholderColor;
			}
			else if (propertyName == "Empty")
			{
				view.TextColor = editorTextStyle.TextColor;
				view.FontSize = editorTextStyle.FontSize;
				view.FontFamily = editorTextStyle.FontFamily;
				view.FontAttributes = editorTextStyle.FontAttributes;
			}
		}

		/// <summary>
		/// Called when update editor view.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		internal override void OnUpdateEditorView(DataFormItem dataFormItem, Inputs.SfNumericEntry view)
		{
			var value = dataFormItem.GetValue();
			// A converter is applied only when the property type is known, since that type is its
			// target; otherwise the raw value is used.
			if (dataFormItem.Converter is not null && dataFormItem.PropertyInfo != null)
			{
				value = dataFormItem.Converter.Convert(value, dataFormItem.PropertyInfo.PropertyType, null, CultureInfo.CurrentUICulture);
			}

			// A null value, or a type not listed below, leaves the entry's current value
			// unchanged.
			if (value is not null)
			{
				if (value is double d)
				{
					view.Value = d;
				}
				else if (value is int i)
				{
					view.Value = i;
				}
				else if (value is float fl)
				{
					view.Value = fl;
				}
				else if (value is decimal deci)
				{
					// A decimal is narrowed to double, so digits beyond double precision are lost.
					view.Value = (double)deci;
				}
				else if (value is string st)
				{
					// The text is read in the current UI culture, e.g. "1,5" becomes 1.5 where the
					// comma is the decimal separator.
					view.Value = double.Parse(st, CultureInfo.CurrentUICulture);
				}
			}
		}

		/// <summary>
		/// Called when update editor view ready only.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		internal override void OnUpdateEditorReadyOnly(DataFormItem dataFormItem)
		{
			if (dataFormItem.DataFormEditorView != null && dataFormItem.DataFormEditorView is Inputs.SfNumericEntry _entry)
			{
				// Read-only is expressed by turning off editing on the entry.
				_entry.IsEditable = !DataFormViewHelper.GetItemReadOnly(dataFormItem);
			}
		}

		/// <summary>
		/// Called when commit.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">the instance of view.</param>
		internal override void OnCommitValue(DataFormItem dataFormItem, Inputs.SfNumericEntry view)
		{
			object value;
			if (dataFormItem.Converter is not null && dataFormItem.PropertyInfo != null)
			{
				// The converter turns the entry's value back into the property's type, using the
				// same culture as when the value is shown.
				value = dataFormItem.Converter.ConvertBack(view.Value, dataFormItem.PropertyInfo.PropertyType, null, CultureInfo.CurrentUICulture);

				dataFormItem.SetValue(value);
			}
			else
			{
				// Without a converter the entry's value is stored unchanged.
				value = view.Value;
			}

			dataFormItem.SetValue(value);
		}

		/// <summary>
		/// Called when validate.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The instance of the view.</param>
		/// <returns>Returns true if validation success otherwise false.</returns>
		internal override bool OnValidateValue(DataFormItem dataFormItem, Inputs.SfNumericEntry view)
		{
			return DataFormViewHelper.ValidateView(dataFormItem, view.Value, DataFormInfo);
		}

		/// <summary>
		/// Called when un wire event.
		/// </summary>
		/// <param name="view">The view.</param>
		internal override void OnUnWireEvents(Inputs.SfNumericEntry view)
		{
			// These must be the same handlers that OnWireEvents adds, or they stay attached.
			view.Unfocused -= OnViewUnFocused;
			view.ValueChanged -= OnValueChanged;
		}

		/// <summary>
		/// Update settings.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		private void OnUpdateSettings(DataFormItem dataFormItem, Inputs.SfNumericEntry view)
		{

			// The placeholder is set only in the default layout or when helper text is hidden. In
			// other cases the entry's placeholder is left as it is.
			if (DataFormViewHelper.GetLayoutType(dataFormItem) == DataFormLayoutType.Default || !DataFormViewHelper.GetShowHelperText(dataFormItem))
			{
				view.Placeholder = dataFormItem.PlaceholderText;
			}

            OnUpdateEditorReadyOnly(dataFormItem);

			var editorTextStyle = DataFormViewHelper.GetEditorTextStyle(dataFormItem);
			view.TextColor = editorTextStyle.TextColor;
			view.FontSize = editorTextStyle.FontSize;
			view.FontFamily = editorTextStyle.FontFamily;
			view.FontAttributes = editorTextStyle.FontAttributes;

			view.HeightRequest = DataFormViewHelper.GetEditorHeight(dataFormItem);

			// A null color keeps the entry's own placeholder color.
			if (dataFormItem.PlaceholderColor != null)
			{
				view.PlaceholderColor = dataFormItem.PlaceholderColor;
			}

			if (dataFormItem is DataFormNumericItem numericItem)
			{
				view.AllowNull = numericItem.AllowNull;
				view.SmallChange = numericItem.SmallChange;
				view.LargeChange = numericItem.LargeChange;
				view.Background = numericItem.Background;
				view.Culture = numericItem.Culture;
				view.Maximum = numericItem.Maximum;
				view.Minimum = numericItem.Minimum;
				// The cast maps by numeric value, so both enums must keep matching member values.
				view.UpDownPlacementMode = (Inputs.NumericEntryUpDownPlacementMode)numericItem.UpDownPlacementMode;
				view.ShowClearButton = numericItem.ShowClearButton;
				// Without property info the custom format is never passed to the entry.
				if (dataFormItem.PropertyInfo == null)
				{
					return;
				}

				// This is true for int and also for int? and object properties. The item's own
				// format is overwritten with "#0", so 12 shows as "12" with no decimals.
				if (dataFormItem.PropertyInfo.PropertyType.IsAssignableFrom(typeof(Int32)))
				{
					numericItem.CustomFormat = "#0";
				}

				view.CustomFormat = numericItem.CustomFormat;
			}
		}

		/// <summary>
		/// Wires events.
		/// </summary>
		/// <param name="view">The instance of the view.</param>
		private void OnWireEvents(Inputs.SfNumericEntry view)
		{
			view.Unfocused += OnViewUnFocused;
			view.ValueChanged += OnValueChanged;
		}

		/// <summary>
		/// When view unfocused.
		/// </summary>
		/// <param name="sender">The instance of sender.</param>
		/// <param name="e">The event args.</param>
		private void OnViewUnFocused(object sender, FocusEventArgs e)
		{
			// Nothing happens unless commit or validation is set to lost focus. When both are, the
			// value is validated before it is committed.
			if (DataFormInfo.CommitMode != DataFormCommitMode.LostFocus && DataFormInfo.ValidationMode != DataFormValidationMode.LostFocus)
			{
				return;
			}

			// The item is null until a view has been created.
			if (sender is Inputs.SfNumericEntry view && dataFormItem != null)
			{
				if (this.DataFormInfo.ValidationMode == DataFormValidationMode.LostFocus)
				{
					this.OnValidateValue(dataFormItem, view);
				}

				if (this.DataFormInfo.CommitMode == DataFormCommitMode.LostFocus)
				{
					this.OnCommitValue(dataFormItem, view);
				}
			}
		}

		/// <summary>
		/// Called when value changed.
		/// </summary>
		/// <param name="sender">The instance of sender.</param>
		/// <param name="e">The event args.</param>
		private void OnValueChanged(object sender, Inputs.NumericEntryValueChangedEventArgs e)
		{
			// Nothing happens unless commit or validation follows property changes. Validation
			// runs before the commit, as on lost focus.
			if (DataFormInfo.CommitMode != DataFormCommitMode.PropertyChanged && DataFormInfo.ValidationMode != DataFormValidationMode.PropertyChanged)
			{
				return;
			}

			if (sender is Inputs.SfNumericEntry view && dataFormItem != null)
			{
				if (this.DataFormInfo.ValidationMode == DataFormValidationMode.PropertyChanged)
				{
					this.OnValidateValue(dataFormItem, view);
				}

				if (this.DataFormInfo.CommitMode == DataFormCommitMode.PropertyChanged)
				{
					this.OnCommitValue(dataFormItem, view);
				}
			}
		}
	}
}
