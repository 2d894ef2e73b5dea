using System.Collections;
using Syncfusion.Maui.Inputs;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the auto complete editor: a <see cref="SfAutocomplete"/> that suggests the items of the list item for the typed text.
	/// </summary>
	internal class DataFormAutoCompleteEditor : DataFormValueEditor<SfAutocomplete>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormAutoCompleteEditor"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormAutoCompleteEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <inheritdoc/>
		internal override string ValuePropertyName => nameof(SfAutocomplete.Text);

		/// <inheritdoc/>
		internal override SfAutocomplete CreateView(DataFormItem dataFormItem)
		{
			return new SfAutocomplete();
		}

		/// <inheritdoc/>
		internal override object? GetViewValue(SfAutocomplete view)
		{
			// The value is the typed text, not an item of the list.
			return view.Text;
		}

		/// <inheritdoc/>
		internal override void SetViewValue(SfAutocomplete view, object? value)
		{
			// A null value shows as empty text. Any other value shows its ToString.
			view.Text = value?.ToString() ?? string.Empty;
		}

		/// <inheritdoc/>
		internal override void OnUpdateSettings(DataFormItem dataFormItem, SfAutocomplete view)
		{
			// Only a DataFormListItem supplies suggestions. For any other item, or an ItemsSource
			// that is not IEnumerable, the suggestions become null.
			view.ItemsSource = (dataFormItem as DataFormListItem)?.ItemsSource as IEnumerable;
		}

		/// <summary>
		/// Gives the auto complete the new items of the list item.
		/// </summary>
		/// <param name="view">The auto complete.</param>
		/// <param name="itemsSource">The items.</param>
		internal void RefreshItemSource(SfAutocomplete view, IEnumerable? itemsSource)
		{
			// Only the suggestions change. The typed text is left as it is.
			view.ItemsSource = itemsSource;
		}
	}
}
