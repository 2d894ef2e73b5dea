using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the text editor: an <see cref="Entry"/>.
	/// </summary>
	internal class DataFormTextEditor : DataFormValueEditor<Entry>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormTextEditor"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormTextEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <inheritdoc/>
		internal override string ValuePropertyName => nameof(Entry.Text);

		/// <inheritdoc/>
		internal override Entry CreateView(DataFormItem dataFormItem)
		{
			return new Entry();
		}

		/// <inheritdoc/>
		internal override object? GetViewValue(Entry view)
		{
			return view.Text;
		}

		/// <inheritdoc/>
		internal override void SetViewValue(Entry view, object? value)
		{
			// A null value shows as empty text. Other values go through ToString, so GetViewValue
			// gives back a string, not the original type.
			view.Text = value?.ToString() ?? string.Empty;
		}
	}
}
