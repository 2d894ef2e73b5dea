using System.Collections;
using Syncfusion.Maui.Inputs;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the combo box editor: a <see cref="SfComboBox"/> with the items of the list item; a picked item is committed at once.
	/// </summary>
	internal class DataFormComboBoxEditor : DataFormValueEditor<SfComboBox>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormComboBoxEditor"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormComboBoxEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <inheritdoc/>
		internal override string ValuePropertyName => nameof(SfComboBox.SelectedItem);

		/// <inheritdoc/>
		internal override bool IsValueCommittedOnChange => true;

		/// <summary>
		/// Gets or sets the list item.
		/// </summary>
		private DataFormListItem? ListItem { get; set; }

		/// <inheritdoc/>
		internal override SfComboBox CreateView(DataFormItem dataFormItem)
		{
			// The list item is remembered here and read by the other methods, so CreateView must
			// run first. For an item that is not a list item it is null, and the selected item
			// itself is used as the value.
			this.ListItem = dataFormItem as DataFormListItem;
			return new SfComboBox();
		}

		/// <inheritdoc/>
		internal override object? GetViewValue(SfComboBox view)
		{
			// With a list item, the helper maps the selected item to the value stored in the data
			// object.
			return this.ListItem == null ? view.SelectedItem : DataFormViewHelper.GetSelectedValue(this.ListItem, view.SelectedItem);
		}

		/// <inheritdoc/>
		internal override void SetViewValue(SfComboBox view, object? value)
		{
			// The lookup uses the items the view holds right now, so the items must be set before
			// the value is.
			view.SelectedItem = this.ListItem == null ? value : DataFormViewHelper.GetSelectedItem(this.ListItem, view.ItemsSource, value);
		}

		/// <inheritdoc/>
		internal override void OnUpdateSettings(DataFormItem dataFormItem, SfComboBox view)
		{
			if (this.ListItem != null)
			{
				view.DisplayMemberPath = this.ListItem.DisplayMemberPath;
				view.ItemsSource = this.ListItem.ItemsSource as IEnumerable;
			}
		}

		/// <summary>
		/// Gives the combo box the new items of the list item and shows the value of the data object among them.
		/// </summary>
		/// <param name="view">The combo box.</param>
		/// <param name="itemsSource">The items.</param>
		internal void RefreshItemSource(SfComboBox view, IEnumerable? itemsSource)
		{
			view.ItemsSource = itemsSource;
			// After the items are replaced, the view is refreshed so the value of the data object
			// is looked up among the new items.
			this.RefreshView(view);
		}
	}
}
