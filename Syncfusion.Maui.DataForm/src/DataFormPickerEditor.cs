using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents <see cref="DataFormPickerEditor"/> class.
	/// </summary>
	internal class DataFormPickerEditor : DataFormEditor<Picker>
	{
		/// <summary>
		/// The data form item.
		/// </summary>
		private DataFormItem? dataFormItem;

		/// <summary>
		/// The display value pair.
		/// </summary>
		private Dictionary<string, object>? displayValuePair;

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormPickerEditor"/>.
		/// </summary>
		/// <param name="dataFormInfo">The instance of data form.</param>
		internal DataFormPickerEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <summary>
		/// Called when create view.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <returns>Returns view.</returns>
		internal override Picker OnCreateEditorView(DataFormItem dataFormItem)
		{
			// Kept so the event handlers, which receive only the view, can reach the item.
			this.dataFormItem = dataFormItem;
			return new Picker();
		}

		/// <summary>
		/// Called when initialize editor view.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		internal override void OnInitializeView(DataFormItem dataFormItem, Picker view)
		{
			// Order matters: settings fill ItemsSource before the value is selected. Events are
			// wired last, so the initial selection does not trigger validation or commit.
			this.OnUpdateSettings(dataFormItem, view);
			this.OnUpdateEditorView(dataFormItem, view);
			this.OnWireEvents(view);
			DataFormViewHelper.OnInitializeDataEditor(dataFormItem, view);
		}

		/// <summary>
		/// Called when commit value.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		internal override void OnCommitValue(DataFormItem dataFormItem, Picker view)
		{
			// Only picker items know the display/value paths needed to read the selection.
			if (dataFormItem is not DataFormPickerItem pickerItem)
			{
				return;
			}

			object? value = GetViewvalue(view, pickerItem);

			if (dataFormItem.Converter is not null && dataFormItem.PropertyInfo != null)
			{
				// ConvertBack targets the bound property's type and uses the current UI culture,
				// mirroring Convert in OnUpdateEditorView.
				value = dataFormItem.Converter.ConvertBack(value, dataFormItem.PropertyInfo.PropertyType, null, System.Globalization.CultureInfo.CurrentUICulture);
			}

			dataFormItem.SetValue(value);
		}

		/// <summary>
		/// Called unwired events.
		/// </summary>
		/// <param name="view">The view.</param>
		internal override void OnUnWireEvents(Picker view)
		{
			view.SelectedIndexChanged -= OnSelectedIndexChanged;
			view.Focused -= OnViewFocusChange;
			view.Unfocused -= OnViewUnFocused;
		}

		/// <summary>
		/// Called when validate.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		/// <returns>Returns true if validation success otherwise false.</returns>
		internal override bool OnValidateValue(DataFormItem dataFormItem, Picker view)
		{
			// A non-picker item always fails validation.
			if (dataFormItem is not DataFormPickerItem pickerItem)
			{
				return false;
			}

			object? value = GetViewvalue(view, pickerItem);

			return DataFormViewHelper.ValidateView(dataFormItem, value, DataFormInfo);
		}

		/// <summary>
		/// Called when update editor view.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		internal override void OnUpdateEditorView(DataFormItem dataFormItem, Picker view)
		{
			if (dataFormItem is not DataFormPickerItem pickerItem)
			{
				return;
			}

			var value = pickerItem.GetValue();
			if (dataFormItem.Converter is not null && dataFormItem.PropertyInfo != null)
			{
				value = dataFormItem.Converter.Convert(value, dataFormItem.PropertyInfo.PropertyType, null, System.Globalization.CultureInfo.CurrentUICulture);
			}

			// A null value leaves the picker's current selection unchanged.
			if (value is not null)
			{
				if (string.IsNullOrEmpty(pickerItem.SelectedValuePath))
				{
					// This is a reference comparison. It skips a redundant assignment, because
					// changing the selection raises SelectedIndexChanged and so may validate or
					// commit.
					if (view.SelectedItem == value)
					{
						return;
					}

					view.SelectedItem = value;
				}
				else
				{
					KeyValuePair<string, object>? displayItem = null;
					string? cellValue = value.ToString();

					// Matches by string form, so value 2 (or "2") selects key "Blue" in {"Red": 1,
					// "Blue": 2}. If several entries share the same string, the first one wins.
					// With no match, the current selection is left as it is.
					if (!string.IsNullOrEmpty(cellValue) && displayValuePair != null && displayValuePair.Any(v => v.Value !=null && v.Value.ToString() == cellValue))
					{
						displayItem = displayValuePair.FirstOrDefault(v => v.Value?.ToString() == cellValue);
					}

					if (!displayItem.HasValue || view.SelectedItem == displayItem.Value.Key)
					{
						return;
					}

					view.SelectedItem = displayItem.Value.Key;
				}
			}
		}

		/// <summary>
		/// Called when update editor readyonly.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		internal override void OnUpdateEditorReadyOnly(DataFormItem dataFormItem)
		{
			if (dataFormItem.DataFormEditorView is not null)
			{
				// A read-only item disables the picker instead of blocking the commit.
				dataFormItem.DataFormEditorView.IsEnabled = !DataFormViewHelper.GetItemReadOnly(dataFormItem);
			}
		}

		/// <summary>
		/// Called when update editor text style.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The instance of view.</param>
		/// <param name="propertyName">The instance of property name.</param>
		internal override void OnUpdateEditorTextStyle(DataFormItem dataFormItem, Picker view, string propertyName)
		{
			var editorTextStyle = DataFormViewHelper.GetEditorTextStyle(dataFormItem);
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

			else if (propertyName == "Empty")
			{
				view.TextColor = editorTextStyle.TextColor;
				view.FontSize = editorTextStyle.FontSize;
				view.FontFamily = editorTextStyle.FontFamily;
				view.FontAttributes = editorTextStyle.FontAttributes;
			}
		}

		/// <summary>
		/// Refresh the picker item source.
		/// </summary>
		/// <param name="view">The instance of <see cref="View"/>.</param>
		/// <param name="itemsSource">The instance of item source.</param>
		/// <param name="dataFormItem">The instance of data form item.</param>
		internal void RefreshItemSource(View view, IEnumerable? itemsSource, DataFormItem dataFormItem)
		{
			if (view is Picker picker)
			{
				if (itemsSource != null)
				{
					if (dataFormItem is DataFormPickerItem pickerItem)
					{
						if (!string.IsNullOrEmpty(pickerItem.DisplayMemberPath) || !string.IsNullOrEmpty(pickerItem.SelectedValuePath))
						{
							// Throws if the source is not an IList. The pair is replaced, so later
							// lookups use the new source. If it comes back null, the raw items are
							// shown.
							this.displayValuePair = DataFormViewHelper.GetPickerDisplayValuePair(pickerItem, (IList)itemsSource);
							if (displayValuePair != null)
							{
								itemsSource = displayValuePair.Keys.ToList();
							}
						}
					}

					// OfType drops null items, and ToList gives the picker a new list.
					picker.ItemsSource = itemsSource.OfType<object>().ToList();
				}
				else
				{
					picker.ItemsSource = null;
				}

				// The old selection may not exist in the new source, so it is always cleared.
				picker.SelectedItem = null;
			}
		}

		/// <summary>
		/// Update editor settings.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		private void OnUpdateSettings(DataFormItem dataFormItem, Picker view)
		{
			if (dataFormItem.DataFormInfo != null && dataFormItem.DataFormInfo.IsAppliedTheme)
			{
				// Uses a dynamic resource so a later theme change restyles the picker.
				view.SetDynamicResource(View.StyleProperty, "DataFormPickerEditor");
			}

			this.OnUpdateEditorReadyOnly(dataFormItem);

			var editorTextStyle = DataFormViewHelper.GetEditorTextStyle(dataFormItem);
			view.TextColor = editorTextStyle.TextColor;
			view.FontSize = editorTextStyle.FontSize;
			view.FontFamily = editorTextStyle.FontFamily;
			view.FontAttributes = editorTextStyle.FontAttributes;

			view.HeightRequest = DataFormViewHelper.GetEditorHeight(dataFormItem);

			if (dataFormItem is DataFormPickerItem pickerItem)
			{
				if (pickerItem.ItemsSource is not IList list)
				{
					return;
				}

				if (string.IsNullOrEmpty(pickerItem.DisplayMemberPath) && string.IsNullOrEmpty(pickerItem.SelectedValuePath))
				{
					// With no paths set, the items are shown and returned as they are.
					view.ItemsSource = list;
				}
				else
				{
					// The picker shows only the display keys; the pair turns a chosen key back
					// into its value.
					this.displayValuePair = DataFormViewHelper.GetPickerDisplayValuePair(pickerItem, list);
					if (displayValuePair == null)
					{
						return;
					}

					view.ItemsSource = displayValuePair.Keys.ToList();
				}
			}

			DataFormViewHelper.SetSemanticProperties(view, dataFormItem, "");
		}

		/// <summary>
		/// Wire events.
		/// </summary>
		/// <param name="view">The view.</param>
		private void OnWireEvents(Picker view)
		{
			view.SelectedIndexChanged += OnSelectedIndexChanged;
			view.Focused += OnViewFocusChange;
			view.Unfocused += OnViewUnFocused;
		}

		/// <summary>
		/// Get the view value.
		/// </summary>
		/// <param name="view">The instance of view.</param>
		/// <param name="pickerItem">The instance of item.</param>
		/// <returns>Returns the view value.</returns>
		private object? GetViewvalue(Picker view, DataFormPickerItem pickerItem)
		{
			object? value = null;
			// Maps the shown display key back to its value, e.g. pair {"Red": 1, "Blue": 2} with
			// "Blue" selected gives 2. A key missing from the pair leaves the value null. With no
			// pair, the raw selected item is used.
			if (!string.IsNullOrEmpty(pickerItem.SelectedValuePath) && displayValuePair != null && view.SelectedItem != null)
			{
				string? st = view.SelectedItem.ToString();
				if (!string.IsNullOrEmpty(st))
				{
					displayValuePair.TryGetValue(st, out value);
				}
			}
			else
			{
				value = view.SelectedItem;
			}

			return value;
		}

		/// <summary>
		/// Called when selected index changed.
		/// </summary>
		/// <param name="sender">The instance of sender.</param>
		/// <param name="e">The event args.</param>
		private void OnSelectedIndexChanged(object? sender, EventArgs e)
		{
			// When both modes are manual, a selection change does nothing until the owner
			// validates or commits explicitly.
			if (DataFormInfo.CommitMode == DataFormCommitMode.Manual && DataFormInfo.ValidationMode == DataFormValidationMode.Manual)
			{
				return;
			}

			if (sender is Picker view && dataFormItem is not null)
			{
				// Validation runs before commit, so the shown error reflects the same selection
				// that is being committed.
				if (DataFormInfo.ValidationMode != DataFormValidationMode.Manual)
				{
					this.OnValidateValue(dataFormItem, view);
				}

				if (DataFormInfo.CommitMode != DataFormCommitMode.Manual)
				{
					this.OnCommitValue(dataFormItem, view);
				}
			}
		}

		/// <summary>
		/// Called when view focus change
		/// </summary>
		/// <param name="sender">The instance of sender.</param>
		/// <param name="e">The event args.</param>
		private void OnViewFocusChange(object? sender, FocusEventArgs e)
		{
			// Border color changes only in the default layout; other layouts ignore focus.
			if (dataFormItem != null && (dataFormItem.DataFormLayoutType == DataFormLayoutType.Default) && sender is View view)
			{
				DataFormViewHelper.UpdateEditorBorderColor(view, DataFormInfo, dataFormItem);
			}
		}

		/// <summary>
		/// Called when view unfocused.
		/// </summary>
		/// <param name="sender">The instance of sender.</param>
		/// <param name="e">The event args.</param>
		private void OnViewUnFocused(object? sender, FocusEventArgs e)
		{
			if (dataFormItem != null && (dataFormItem.DataFormLayoutType == DataFormLayoutType.Default) && sender is View view)
			{
				DataFormViewHelper.UpdateEditorBorderColor(view, DataFormInfo, dataFormItem);
			}
		}
	}
}
