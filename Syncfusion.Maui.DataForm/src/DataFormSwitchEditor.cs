using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the switch editor: a <see cref="Switch"/>; a change is committed at once.
	/// </summary>
	internal class DataFormSwitchEditor : DataFormValueEditor<Switch>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormSwitchEditor"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormSwitchEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <inheritdoc/>
		internal override string ValuePropertyName => nameof(Switch.IsToggled);

		/// <inheritdoc/>
		internal override bool IsValueCommittedOnChange => true;

		/// <inheritdoc/>
		internal override Switch CreateView(DataFormItem dataFormItem)
		{
			return new Switch();
		}

		/// <inheritdoc/>
		internal override object? GetViewValue(Switch view)
		{
			return view.IsToggled;
		}

		/// <inheritdoc/>
		internal override void SetViewValue(Switch view, object? value)
		{
			// Only a boxed true toggles the switch on. A null, false or any other value, including
			// the string "True", turns it off.
			view.IsToggled = value is true;
		}

		/// <inheritdoc/>
		internal override void OnUpdateSettings(DataFormItem dataFormItem, Switch view)
		{
			if (dataFormItem is not DataFormSwitchItem switchItem)
			{
				return;
			}

			// Colors are applied only when set. A null color on the item leaves the switch's
			// current color, rather than resetting it.
			if (switchItem.OnColor != null)
			{
				view.OnColor = switchItem.OnColor;
			}

			if (switchItem.ThumbColor != null)
			{
				view.ThumbColor = switchItem.ThumbColor;
			}
		}
	}
}
