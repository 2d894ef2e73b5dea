using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the editor of a <see cref="DataFormCustomItem"/> that has no registered editor: its view is the
	/// <see cref="DataFormCustomItem.EditorView"/> and its value the <see cref="DataFormCustomItem.EditorValue"/>, which is validated and
	/// committed when the form is.
	/// </summary>
	internal class DataFormCustomEditor : IDataFormEditor
	{
		/// <inheritdoc/>
		public View CreateEditorView(DataFormItem dataFormItem)
		{
			// If the item is not a custom item, or it has no EditorView, an empty ContentView is
			// used.
			return (dataFormItem as DataFormCustomItem)?.EditorView ?? new ContentView();
		}

		/// <inheritdoc/>
		public void CommitValue(DataFormItem dataFormItem, View view)
		{
			// The view is not read. The value committed is the one held in DataFormEditorValue.
			dataFormItem.SetValue(dataFormItem.DataFormEditorValue);
		}

		/// <inheritdoc/>
		public void UpdateReadyOnly(DataFormItem dataFormItem)
		{
			if (dataFormItem.DataFormEditorView is not null)
			{
				// Read-only is shown by disabling the view.
				dataFormItem.DataFormEditorView.IsEnabled = !DataFormViewHelper.GetItemReadOnly(dataFormItem);
			}
		}
	}
}
