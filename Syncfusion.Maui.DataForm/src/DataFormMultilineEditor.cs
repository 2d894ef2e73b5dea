using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the multi-line text editor: an <see cref="Editor"/>.
	/// </summary>
	internal class DataFormMultilineEditor : DataFormValueEditor<Editor>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormMultilineEditor"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormMultilineEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <inheritdoc/>
		internal override string ValuePropertyName => nameof(Editor.Text);

		/// <inheritdoc/>
		internal override Editor CreateView(DataFormItem dataFormItem)
		{
			return new Editor();
		}

		/// <inheritdoc/>
		internal override object? GetViewValue(Editor view)
		{
			return view.Text;
		}

		/// <inheritdoc/>
		internal override void SetViewValue(Editor view, object? value)
		{
			// A null value is shown as empty text, so the editor's text is never set to null.
			view.Text = value?.ToString() ?? string.Empty;
		}
	}
}
