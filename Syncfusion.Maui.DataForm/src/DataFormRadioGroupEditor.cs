using System.Collections;
using System.Linq;
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the radio group editor: a <see cref="VerticalStackLayout"/> with a <see cref="RadioButton"/> per item of the list item;
	/// a checked button is committed at once.
	/// </summary>
	internal class DataFormRadioGroupEditor : DataFormValueEditor<VerticalStackLayout>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormRadioGroupEditor"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormRadioGroupEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <inheritdoc/>
		internal override string ValuePropertyName => string.Empty;

		/// <inheritdoc/>
		internal override bool IsValueCommittedOnChange => true;

		/// <inheritdoc/>
		internal override VerticalStackLayout CreateView(DataFormItem dataFormItem)
		{
			// The layout starts empty. The buttons are added by OnUpdateSettings.
			return new VerticalStackLayout();
		}

		/// <inheritdoc/>
		internal override object? GetViewValue(VerticalStackLayout view)
		{
			// Returns the value of the first checked button, or null when none is checked.
			return view.OfType<RadioButton>().FirstOrDefault(radioButton => radioButton.IsChecked)?.Value;
		}

		/// <inheritdoc/>
		internal override void SetViewValue(VerticalStackLayout view, object? value)
		{
			foreach (var radioButton in view.OfType<RadioButton>())
			{
				// A match is by Equals or by equal ToString text, so an int 1 checks a button
				// whose Value is "1". A null value unchecks every button.
				radioButton.IsChecked = value != null && (Equals(radioButton.Value, value) || radioButton.Value?.ToString() == value.ToString());
			}
		}

		/// <inheritdoc/>
		internal override void OnUpdateSettings(DataFormItem dataFormItem, VerticalStackLayout view)
		{
			if (dataFormItem is DataFormListItem listItem)
			{
				// An ItemsSource that is null or not an IEnumerable gives no buttons.
				this.SetRadioButtons(view, listItem.ItemsSource as IEnumerable, listItem);
			}
		}

		/// <inheritdoc/>
		internal override void OnUnWireEvents(VerticalStackLayout view)
		{
			base.OnUnWireEvents(view);
			this.UnWireRadioButtons(view);
		}

		/// <summary>
		/// Makes a radio button per new item of the list item and checks the one of the value of the data object.
		/// </summary>
		/// <param name="view">The layout of the radio buttons.</param>
		/// <param name="itemsSource">The items.</param>
		/// <param name="listItem">The list item.</param>
		internal void RefreshItemSource(VerticalStackLayout view, IEnumerable? itemsSource, DataFormListItem listItem)
		{
			this.SetRadioButtons(view, itemsSource, listItem);
			this.RefreshView(view);
		}

		private void SetRadioButtons(VerticalStackLayout view, IEnumerable? itemsSource, DataFormListItem listItem)
		{
			// Handlers are removed before Clear, so removed buttons no longer call into this
			// editor.
			this.UnWireRadioButtons(view);
			view.Clear();
			foreach (var item in itemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
			{
				// The shared GroupName from FieldName makes the buttons one MAUI radio group, so
				// checking one unchecks the rest.
				var radioButton = new RadioButton
				{
					Content = DataFormViewHelper.GetDisplayText(listItem, item),
					Value = DataFormViewHelper.GetSelectedValue(listItem, item),
					GroupName = listItem.FieldName,
				};
				radioButton.CheckedChanged += this.OnRadioButtonCheckedChanged;
				view.Add(radioButton);
			}
		}

		private void UnWireRadioButtons(VerticalStackLayout view)
		{
			foreach (var radioButton in view.OfType<RadioButton>())
			{
				radioButton.CheckedChanged -= this.OnRadioButtonCheckedChanged;
			}
		}

		private void OnRadioButtonCheckedChanged(object? sender, CheckedChangedEventArgs e)
		{
			// A switch of choice raises CheckedChanged on both the unchecked and the checked
			// button. Only the checked one (e.Value true) reports, so one pick gives one change.
			if (e.Value && sender is RadioButton radioButton && radioButton.Parent is VerticalStackLayout view)
			{
				this.OnViewValueChanged(view);
			}
		}
	}
}
