using Syncfusion.Maui.Inputs;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the masked text editor: a <see cref="SfMaskedEntry"/>.
	/// </summary>
	internal class DataFormMaskedTextEditor : DataFormValueEditor<SfMaskedEntry>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormMaskedTextEditor"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormMaskedTextEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <inheritdoc/>
		internal override string ValuePropertyName => nameof(SfMaskedEntry.Value);

		/// <inheritdoc/>
		internal override SfMaskedEntry CreateView(DataFormItem dataFormItem)
		{
			return new SfMaskedEntry();
		}

		/// <inheritdoc/>
		internal override object? GetViewValue(SfMaskedEntry view)
		{
			return view.Value;
		}

		/// <inheritdoc/>
		internal override void SetViewValue(SfMaskedEntry view, object? value)
		{
			// A null value stays null, and any other value is passed as its string form.
			view.Value = value?.ToString();
		}

		/// <inheritdoc/>
		internal override void OnUpdateSettings(DataFormItem dataFormItem, SfMaskedEntry view)
		{
			// The placeholder is set only when it is to be shown; otherwise the entry keeps its
			// current placeholder.
			if (IsPlaceholderShown(dataFormItem))
			{
				view.Placeholder = dataFormItem.PlaceholderText;
			}

			// Mask and prompt character are applied only to masked text items; other items leave
			// the entry's own settings.
			if (dataFormItem is DataFormMaskedTextItem maskedTextItem)
			{
				view.Mask = maskedTextItem.Mask;
				view.PromptChar = maskedTextItem.PromptChar;
			}
		}
	}
}
