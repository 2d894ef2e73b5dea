using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Maui.Buttons;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the segment editor: a <see cref="SfSegmentedControl"/> with a segment per item of the list item; a picked segment is committed at once.
	/// </summary>
	internal class DataFormSegementEditor : DataFormValueEditor<SfSegmentedControl>
	{
		/// <summary>
		/// The items of the list item, in the order of the segments.
		/// </summary>
		private List<object> items = new List<object>();

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormSegementEditor"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormSegementEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <inheritdoc/>
		internal override string ValuePropertyName => nameof(SfSegmentedControl.SelectedIndex);

		/// <inheritdoc/>
		internal override bool IsValueCommittedOnChange => true;

		/// <summary>
		/// Gets or sets the list item.
		/// </summary>
		private DataFormListItem? ListItem { get; set; }

		/// <inheritdoc/>
		internal override SfSegmentedControl CreateView(DataFormItem dataFormItem)
		{
			// With a non-list item, ListItem is null, and raw items are shown and returned with no
			// display-text or value mapping.
			this.ListItem = dataFormItem as DataFormListItem;
			return new SfSegmentedControl();
		}

		/// <inheritdoc/>
		internal override object? GetViewValue(SfSegmentedControl view)
		{
			// A null or out-of-range SelectedIndex gives a null item. For example, index 2 with 2
			// items gives null.
			var item = view.SelectedIndex is int index && index >= 0 && index < this.items.Count ? this.items[index] : null;
			return this.ListItem == null ? item : DataFormViewHelper.GetSelectedValue(this.ListItem, item);
		}

		/// <inheritdoc/>
		internal override void SetViewValue(SfSegmentedControl view, object? value)
		{
			var item = this.ListItem == null ? value : DataFormViewHelper.GetSelectedItem(this.ListItem, this.items, value);
			// IndexOf takes the first item equal by Equals. A missing or null item gives -1, which
			// becomes a null SelectedIndex with no segment picked.
			var index = item == null ? -1 : this.items.IndexOf(item);
			view.SelectedIndex = index < 0 ? null : index;
		}

		/// <inheritdoc/>
		internal override void OnUpdateSettings(DataFormItem dataFormItem, SfSegmentedControl view)
		{
			this.SetItems(view, this.ListItem?.ItemsSource as IEnumerable);
		}

		/// <summary>
		/// Gives the segmented control a segment per new item of the list item and shows the value of the data object among them.
		/// </summary>
		/// <param name="view">The segmented control.</param>
		/// <param name="itemsSource">The items.</param>
		internal void RefreshItemSource(SfSegmentedControl view, IEnumerable? itemsSource)
		{
			this.SetItems(view, itemsSource);
			this.RefreshView(view);
		}

		private void SetItems(SfSegmentedControl view, IEnumerable? itemsSource)
		{
			// The items are copied into a list so indices stay fixed even if the source changes
			// later. The display texts keep the same order, so a segment index maps to the same
			// item either way.
			this.items = itemsSource?.Cast<object>().ToList() ?? new List<object>();
			view.ItemsSource = this.ListItem == null ? this.items : this.items.Select(item => DataFormViewHelper.GetDisplayText(this.ListItem, item)).ToList();
		}
	}
}
