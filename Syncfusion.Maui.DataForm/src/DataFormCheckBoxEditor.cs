using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the check box editor: a <see cref="CheckBox"/>; a change is committed at once.
	/// </summary>
	internal class DataFormCheckBoxEditor : DataFormValueEditor<CheckBox>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormCheckBoxEditor"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormCheckBoxEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <inheritdoc/>
		internal override string ValuePropertyName => nameof(CheckBox.IsChecked);

		/// <inheritdoc/>
		internal override bool IsValueCommittedOnChange => true;

		/// <inheritdoc/>
		internal override CheckBox CreateView(DataFormItem dataFormItem)
		{
			return new CheckBox();
		}

		/// <inheritdoc/>
		internal override object? GetViewValue(CheckBox view)
		{
			// The value is a boxed bool.
			return view.IsChecked;
		}

		/// <inheritdoc/>
		internal override void SetViewValue(CheckBox view, object? value)
		{
			// Only a boxed true checks the box. Null and values of other types uncheck it.
			view.IsChecked = value is true;
		}

		/// <inheritdoc/>
		internal override void OnUpdateSettings(DataFormItem dataFormItem, CheckBox view)
		{
			// If the item has no Color, the box keeps the color of the view.
			if (dataFormItem is DataFormCheckBoxItem checkBoxItem && checkBoxItem.Color != null)
			{
				view.Color = checkBoxItem.Color;
			}
		}
	}
}
