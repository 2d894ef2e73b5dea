using System;
using System.Globalization;
using System.Text;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents password editor.
	/// </summary>
	internal class DataFormPasswordEditor : DataFormEditor<Entry>
	{
		/// <summary>
		/// The data form item.
		/// </summary>
		private DataFormItem dataFormItem;

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormPasswordEditor"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormPasswordEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <summary>
		/// Called when create view.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <returns><see cref="Entry"/> view.</returns>
		internal override Entry OnCreateEditorView(DataFormItem dataFormItem)
		{
			// The item is kept because the focus and text handlers get only the sender. Each
			// handler does nothing while this is null.
			this.dataFormItem = dataFormItem;
			Entry view = new()
			{
				IsPassword = true
			};

			return view;
		}

		/// <summary>
		/// Initialize editor view.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The instance of view.</param>
		internal override void OnInitializeView(DataFormItem dataFormItem, Entry view)
		{
			// Text is set before events are wired, so filling in the initial value does not reach
			// OnViewTextChanged and is not validated or committed.
			this.OnUpdateEditorView(dataFormItem, view);
			this.OnUpdateSettings(dataFormItem, view);
			this.OnWireEvents(view);
			DataFormViewHelper.OnInitializeDataEditor(dataFormItem, view);
		}

		/// <summary>
		/// Commit value.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The instance of view.</param>
		internal override void OnCommitValue(DataFormItem dataFormItem, Entry view)
		{
			object value;
			// ConvertBack needs both the converter and the property type. Without either, the raw
			// text is committed as a string. Conversion uses CurrentUICulture, not an item
			// culture.
			if (dataFormItem.Converter is not null && dataFormItem.PropertyInfo != null)
			{
				value = dataFormItem.Converter.ConvertBack(view.Text, dataFormItem.PropertyInfo.PropertyType, null, CultureInfo.CurrentUICulture);
			}
			else
			{
				value = view.Text;
			}

			dataFormItem.SetValue(value);
		}

		/// <summary>
		/// Validate value
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The instance of view.</param>
		/// <returns>Returns validation result.</returns>
		internal override bool OnValidateValue(DataFormItem dataFormItem, Entry view)
		{
			// Validation runs on the raw text, not on the converted value.
			return DataFormViewHelper.ValidateView(dataFormItem, view.Text, DataFormInfo);
		}

		/// <summary>
		/// Unwired events.
		/// </summary>
		/// <param name="view">The instance of view.</param>
		internal override void OnUnWireEvents(Entry view)
		{
			view.Unfocused -= OnViewUnFocused;
			view.TextChanged -= OnViewTextChanged;
			view.Focused -= OnViewFocusChange;
		}

		/// <summary>
		/// Update editor view.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		internal override void OnUpdateEditorView(DataFormItem dataFormItem, Entry view)
		{
			var itemValue = dataFormItem.GetValue();
			if (dataFormItem.Converter is not null && dataFormItem.PropertyInfo != null)
			{
				// Convert turns the stored value into the shown text, using the same culture as
				// the commit.
				itemValue = dataFormItem.Converter.Convert(itemValue, dataFormItem.PropertyInfo.PropertyType, null, CultureInfo.CurrentUICulture);
			}

			// Assigning text that is already shown is skipped. This keeps TextChanged from firing,
			// which in PropertyChanged mode would validate and commit the same value again.
			if (!(itemValue is null) && view.Text == itemValue.ToString())
			{
				return;
			}

			// A null value is shown as empty text.
			view.Text = itemValue == null ? string.Empty : itemValue.ToString();
		}

		/// <summary>
		/// Update editor view readonly.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		internal override void OnUpdateEditorReadyOnly(DataFormItem dataFormItem)
		{
			// The view is read from the item, so this works when only the item is at hand. A view
			// that is not an InputView is left as it is.
			if (dataFormItem.DataFormEditorView != null && dataFormItem.DataFormEditorView is InputView _entry)
			{
				_entry.IsReadOnly = DataFormViewHelper.GetItemReadOnly(dataFormItem);
			}
		}

		/// <summary>
		/// Update editor text style.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The instance of view.</param>
		/// <param name="propertyName">The instance of property name.</param>
		internal override void OnUpdateEditorTextStyle(DataFormItem dataFormItem, Entry view, string propertyName)
		{
			var editorTextStyle = DataFormViewHelper.GetEditorTextStyle(dataFormItem);
			// Only the named style property is copied. The name "Empty" copies all four text-style
			// values but not the placeholder color, and an unknown name changes nothing. The
			// placeholder color comes from the item, not from the text style.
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
		/// Update settings.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		private void OnUpdateSettings(DataFormItem dataFormItem, Entry view)
		{

			// The placeholder is set only in the default layout or when helper text is off.
			// Otherwise it is left unset.
			if (DataFormViewHelper.GetLayoutType(dataFormItem) == DataFormLayoutType.Default || !DataFormViewHelper.GetShowHelperText(dataFormItem))
			{
				view.Placeholder = dataFormItem.PlaceholderText;
			}

 			if (dataFormItem.DataFormInfo != null && dataFormItem.DataFormInfo.IsAppliedTheme)
			{
				// The theme style is set before the local text style values below. In MAUI, local
				// values take precedence over style setters, so those values win.
				view.SetDynamicResource(View.StyleProperty, "DataFormPasswordEditor");
			}

			this.OnUpdateEditorReadyOnly(dataFormItem);

			var editorTextStyle = DataFormViewHelper.GetEditorTextStyle(dataFormItem);
			view.TextColor = editorTextStyle.TextColor;
			view.FontSize = editorTextStyle.FontSize;
			view.FontFamily = editorTextStyle.FontFamily;
			view.FontAttributes = editorTextStyle.FontAttributes;

			view.HeightRequest = DataFormViewHelper.GetEditorHeight(dataFormItem);

			// The placeholder color is applied only when set, so the Entry keeps its own default
			// otherwise.
			if (dataFormItem.PlaceholderColor != null)
			{
				view.PlaceholderColor = dataFormItem.PlaceholderColor;
			}

			// Keyboard and MaxLength come only from a DataFormPasswordItem. Other items keep the
			// Entry defaults.
			if (dataFormItem is DataFormPasswordItem passwordItem)
			{
				view.Keyboard = passwordItem.Keyboard;
				view.MaxLength = passwordItem.MaxLength;
			}

			// This gets the current text, so it must run after OnUpdateEditorView has filled it
			// in.
			DataFormViewHelper.SetSemanticProperties(view, dataFormItem, view.Text);
		}

		/// <summary>
		/// Wires events.
		/// </summary>
		/// <param name="view">The instance of view.</param>
		private void OnWireEvents(Entry view)
		{
			// Each handler added here must be removed in OnUnWireEvents. Wiring twice without
			// unwiring would run every handler twice.
			view.Unfocused += OnViewUnFocused;
			view.TextChanged += OnViewTextChanged;
			view.Focused += OnViewFocusChange;
		}

		/// <summary>
		/// When view unfocused.
		/// </summary>
		/// <param name="sender">The instance of sender.</param>
		/// <param name="e">The event args.</param>
		private void OnViewUnFocused(object sender, FocusEventArgs e)
		{
			// The border color is refreshed on every unfocus in the default layout, before and
			// regardless of the commit and validation modes.
			if (dataFormItem != null && (dataFormItem.DataFormLayoutType == DataFormLayoutType.Default) && sender is View view)
			{
				DataFormViewHelper.UpdateEditorBorderColor(view, DataFormInfo, dataFormItem);
			}

			// Returns unless at least one of the two modes is LostFocus.
			if (DataFormInfo.CommitMode != DataFormCommitMode.LostFocus && DataFormInfo.ValidationMode != DataFormValidationMode.LostFocus)
			{
				return;
			}

			if (sender is Entry entry && dataFormItem != null)
			{
				if (this.DataFormInfo.ValidationMode == DataFormValidationMode.LostFocus)
				{
					// Validation runs before the commit, but its result is not checked, so the
					// commit happens either way.
					this.OnValidateValue(dataFormItem, entry);
				}

				if (this.DataFormInfo.CommitMode == DataFormCommitMode.LostFocus)
				{
					this.OnCommitValue(dataFormItem, entry);
				}
			}
		}

		/// <summary>
		/// Called when view text changed.
		/// </summary>
		/// <param name="sender">The instance of sender.</param>
		/// <param name="e">The event args.</param>
		private void OnViewTextChanged(object sender, TextChangedEventArgs e)
		{
			// Returns unless at least one mode is PropertyChanged. In that case the screen reader
			// update below is skipped too.
			if (DataFormInfo.CommitMode != DataFormCommitMode.PropertyChanged && DataFormInfo.ValidationMode != DataFormValidationMode.PropertyChanged)
			{
				return;
			}

			if (sender is Entry entry && dataFormItem != null)
			{
				if (this.DataFormInfo.ValidationMode == DataFormValidationMode.PropertyChanged)
				{
					this.OnValidateValue(dataFormItem, entry);
				}

				if (this.DataFormInfo.CommitMode == DataFormCommitMode.PropertyChanged)
				{
					this.OnCommitValue(dataFormItem, entry);
				}

				DataFormViewHelper.SetSemanticScreenReader(entry.Text, dataFormItem);
			}
		}

		/// <summary>
		/// Called when view focus change.
		/// </summary>
		/// <param name="sender">The instance of sender.</param>
		/// <param name="e">The event args.</param>
		private void OnViewFocusChange(object sender, FocusEventArgs e)
		{
			if (dataFormItem != null && (dataFormItem.DataFormLayoutType == DataFormLayoutType.Default) && sender is View view)
			{
				DataFormViewHelper.UpdateEditorBorderColor(view, DataFormInfo, dataFormItem);
			}
		}
	}
}
