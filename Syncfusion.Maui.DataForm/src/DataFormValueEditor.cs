using System.ComponentModel;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the base of the editors whose view holds the value in one property: it shows the value of the
	/// data object in the view and validates and commits the value of the view as the modes of the form say,
	/// when the view loses focus (typed text) or as soon as the value changes (a choice).
	/// </summary>
	/// <typeparam name="T">The type of the view of the editor.</typeparam>
	internal abstract class DataFormValueEditor<T> : DataFormEditor<T> where T : View
	{
		/// <summary>
		/// The data form item.
		/// </summary>
		private DataFormItem? dataFormItem;

		/// <summary>
		/// Whether the view is being given the value of the data object.
		/// </summary>
		private bool isUpdatingView;

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormValueEditor{T}"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormValueEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <summary>
		/// Gets the name of the property of the view that holds the value.
		/// </summary>
		internal abstract string ValuePropertyName { get; }

		/// <summary>
		/// Gets a value indicating whether a new value is validated and committed as soon as it is chosen,
		/// rather than when the view loses focus.
		/// </summary>
		internal virtual bool IsValueCommittedOnChange => false;

		/// <summary>
		/// Creates the view.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <returns>The view.</returns>
		internal abstract T CreateView(DataFormItem dataFormItem);

		/// <summary>
		/// Gets the value of the view.
		/// </summary>
		/// <param name="view">The view.</param>
		/// <returns>The value.</returns>
		internal abstract object? GetViewValue(T view);

		/// <summary>
		/// Shows a value of the data object in the view.
		/// </summary>
		/// <param name="view">The view.</param>
		/// <param name="value">The value.</param>
		internal abstract void SetViewValue(T view, object? value);

		/// <summary>
		/// Applies the settings of the item to the view.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		internal virtual void OnUpdateSettings(DataFormItem dataFormItem, T view)
		{
		}

		/// <inheritdoc/>
		internal override View OnCreateEditorView(DataFormItem dataFormItem)
		{
			// Kept for the event handlers, which receive only the view. Until this runs they
			// ignore changes, and RefreshView does nothing.
			this.dataFormItem = dataFormItem;
			return this.CreateView(dataFormItem);
		}

		/// <inheritdoc/>
		internal override void OnInitializeView(DataFormItem dataFormItem, T view)
		{
			// Placeholder, keyboard and length limit apply only to InputView-based views. Other
			// views, such as TimePicker, skip them.
			if (view is InputView inputView)
			{
				// When the prompt is shown as helper text of the text input layout, it is not also
				// set as the placeholder, so it never appears twice.
				if (IsPlaceholderShown(dataFormItem))
				{
					inputView.Placeholder = dataFormItem.PlaceholderText;
				}

				if (dataFormItem is DataFormTextEditorItem textEditorItem)
				{
					inputView.Keyboard = textEditorItem.Keyboard;
					inputView.MaxLength = textEditorItem.MaxLength;
				}
			}

			this.OnUpdateSettings(dataFormItem, view);
			this.OnUpdateEditorView(dataFormItem, view);
			this.OnUpdateEditorReadyOnly(dataFormItem);
			this.OnUpdateEditorTextStyle(dataFormItem, view, "Empty");
			// Handlers are attached only after OnUpdateEditorView has shown the initial value. The
			// first value is therefore never validated or committed back.
			view.PropertyChanged += this.OnViewPropertyChanged;
			view.Unfocused += this.OnViewUnfocused;
			DataFormViewHelper.OnInitializeDataEditor(dataFormItem, view);
		}

		/// <inheritdoc/>
		internal override void OnCommitValue(DataFormItem dataFormItem, T view)
		{
			var value = this.GetViewValue(view);
			// ConvertBack runs only when both a converter and a property are present. It gets the
			// property type as target and the current UI culture.
			if (dataFormItem.Converter is not null && dataFormItem.PropertyInfo != null)
			{
				value = dataFormItem.Converter.ConvertBack(value, dataFormItem.PropertyInfo.PropertyType, null, CultureInfo.CurrentUICulture);
			}

			dataFormItem.SetValue(value);
		}

		/// <inheritdoc/>
		internal override bool OnValidateValue(DataFormItem dataFormItem, T view)
		{
			// ValidateView gets the raw view value and converts it to the property type itself.
			return DataFormViewHelper.ValidateView(dataFormItem, this.GetViewValue(view), this.DataFormInfo);
		}

		/// <inheritdoc/>
		internal override void OnUnWireEvents(T view)
		{
			// Must remove the same two handlers that OnInitializeView attached. Otherwise a
			// discarded view keeps calling into this editor.
			view.PropertyChanged -= this.OnViewPropertyChanged;
			view.Unfocused -= this.OnViewUnfocused;
		}

		/// <inheritdoc/>
		internal override void OnUpdateEditorView(DataFormItem dataFormItem, T view)
		{
			var value = dataFormItem.GetValue();
			if (dataFormItem.Converter is not null && dataFormItem.PropertyInfo != null)
			{
				value = dataFormItem.Converter.Convert(value, dataFormItem.PropertyInfo.PropertyType, null, CultureInfo.CurrentUICulture);
			}

			// While the flag is set, OnViewValueChanged ignores the PropertyChanged raised by
			// SetViewValue, so showing the data object's value never validates or commits it. The
			// finally block clears the flag even if SetViewValue throws.
			this.isUpdatingView = true;
			try
			{
				this.SetViewValue(view, value);
			}
			finally
			{
				this.isUpdatingView = false;
			}
		}

		/// <inheritdoc/>
		internal override void OnUpdateEditorReadyOnly(DataFormItem dataFormItem)
		{
			var isReadOnly = DataFormViewHelper.GetItemReadOnly(dataFormItem);
			// Only InputView has IsReadOnly. Other views are disabled instead. A null editor view
			// is left alone.
			if (dataFormItem.DataFormEditorView is InputView inputView)
			{
				inputView.IsReadOnly = isReadOnly;
			}
			else if (dataFormItem.DataFormEditorView is not null)
			{
				dataFormItem.DataFormEditorView.IsEnabled = !isReadOnly;
			}
		}

		/// <inheritdoc/>
		internal override void OnUpdateEditorTextStyle(DataFormItem dataFormItem, T view, string propertyName)
		{
			// Text style applies only to InputView. Other views keep their own fonts.
			if (view is not InputView inputView)
			{
				return;
			}

			var editorTextStyle = DataFormViewHelper.GetEditorTextStyle(dataFormItem);
			inputView.TextColor = editorTextStyle.TextColor;
			inputView.FontSize = editorTextStyle.FontSize;
			inputView.FontFamily = editorTextStyle.FontFamily;
			inputView.FontAttributes = editorTextStyle.FontAttributes;
			// A null PlaceholderColor leaves the view's placeholder color unchanged.
			if (dataFormItem.PlaceholderColor != null)
			{
				inputView.PlaceholderColor = dataFormItem.PlaceholderColor;
			}
		}

		/// <summary>
		/// Gets whether the prompt of an item is the placeholder of its editor, which it is unless the text input layout shows it as helper text.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <returns>Whether the placeholder is shown.</returns>
		internal static bool IsPlaceholderShown(DataFormItem dataFormItem)
		{
			// The default layout always uses the placeholder. The text input layout uses it only
			// when helper text is off, and helper text is on when no settings give a value.
			return DataFormViewHelper.GetLayoutType(dataFormItem) == DataFormLayoutType.Default || !DataFormViewHelper.GetShowHelperText(dataFormItem);
		}

		/// <summary>
		/// Shows the value of the data object in the view again, after the choices of the view changed.
		/// </summary>
		/// <param name="view">The view.</param>
		internal void RefreshView(T view)
		{
			// Does nothing before OnCreateEditorView has stored the item.
			if (this.dataFormItem != null)
			{
				this.OnUpdateEditorView(this.dataFormItem, view);
			}
		}

		/// <summary>
		/// Validates and commits a new value of the view as the modes of the form say.
		/// </summary>
		/// <param name="view">The view.</param>
		internal void OnViewValueChanged(T view)
		{
			// Skips changes made while the data object's value is being shown. A null item means
			// no view has been created through this editor yet.
			if (this.isUpdatingView || this.dataFormItem == null)
			{
				return;
			}

			// Editors that commit on change act in every mode except Manual, because a choice has
			// no typing phase. Text editors act here only in PropertyChanged mode and otherwise
			// wait for OnViewUnfocused. For example, in LostFocus mode a time picker validates at
			// once, while an entry validates when it loses focus.
			var validate = this.IsValueCommittedOnChange ? this.DataFormInfo.ValidationMode != DataFormValidationMode.Manual : this.DataFormInfo.ValidationMode == DataFormValidationMode.PropertyChanged;
			var commit = this.IsValueCommittedOnChange ? this.DataFormInfo.CommitMode != DataFormCommitMode.Manual : this.DataFormInfo.CommitMode == DataFormCommitMode.PropertyChanged;
			if (validate)
			{
				this.OnValidateValue(this.dataFormItem, view);
			}

			// The commit does not depend on the validation result.
			if (commit)
			{
				this.OnCommitValue(this.dataFormItem, view);
			}
		}

		/// <summary>
		/// Called when a property of the view changed.
		/// </summary>
		/// <param name="sender">The view.</param>
		/// <param name="e">The event args.</param>
		private void OnViewPropertyChanged(object? sender, PropertyChangedEventArgs e)
		{
			// Only the property named by ValuePropertyName counts. Other changes, such as focus or
			// size, are ignored.
			if (e.PropertyName == this.ValuePropertyName && sender is T view)
			{
				this.OnViewValueChanged(view);
			}
		}

		/// <summary>
		/// Called when the view lost focus: typed text is validated and committed now, if the modes of the form say so.
		/// </summary>
		/// <param name="sender">The view.</param>
		/// <param name="e">The event args.</param>
		private void OnViewUnfocused(object? sender, FocusEventArgs e)
		{
			// Editors that commit on change have already acted, so losing focus does nothing for
			// them.
			if (this.IsValueCommittedOnChange || sender is not T view || this.dataFormItem == null)
			{
				return;
			}

			// Each mode is checked on its own. With LostFocus validation and PropertyChanged
			// commit, the value is validated here but was already committed on change.
			if (this.DataFormInfo.ValidationMode == DataFormValidationMode.LostFocus)
			{
				this.OnValidateValue(this.dataFormItem, view);
			}

			if (this.DataFormInfo.CommitMode == DataFormCommitMode.LostFocus)
			{
				this.OnCommitValue(this.dataFormItem, view);
			}
		}
	}
}
