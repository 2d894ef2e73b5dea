namespace Syncfusion.Maui.DataForm
{
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;

    /// <summary>
    /// Represents the layout of the <see cref="SfDataForm"/>: the views of its visible items, one row below the other,
    /// each group as its header followed, while expanded, by the views of its items.
    /// </summary>
    internal class DataFormLayout : VerticalStackLayout
    {
        private readonly SfDataForm dataForm;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormLayout"/> class.
        /// </summary>
        /// <param name="dataForm">The data form the layout belongs to.</param>
        internal DataFormLayout(SfDataForm dataForm)
        {
            this.dataForm = dataForm;
        }

        /// <summary>
        /// Gets or sets the size of the visible part of the form.
        /// </summary>
        internal Size ViewPortSize { get; set; }

        /// <summary>
        /// Adds the views of the visible items as children, in row order.
        /// </summary>
        /// <param name="keepChildren">Whether the present children stay; otherwise the children are laid out anew.</param>
        internal void AddLayoutChildren(bool keepChildren)
        {
            // When keepChildren is true the present children stay in place. Only views not yet
            // among them are appended, after the existing ones.
            if (!keepChildren)
            {
                this.Clear();
            }

            foreach (var view in this.GetItemViews())
            {
                // A view already among the children is skipped, so repeated calls never add the
                // same view twice.
                if (!this.Contains(view))
                {
                    this.Add(view);
                }
            }
        }

        /// <summary>
        /// Lays out the children anew after the items, their visibility or the expanded groups changed.
        /// </summary>
        internal void UpdateLayout()
        {
            // The children are cleared first so views of hidden, removed or collapsed items do not
            // stay behind.
            this.AddLayoutChildren(false);
        }

        /// <summary>
        /// Removes the view of an item from the children.
        /// </summary>
        /// <param name="itemView">The view of the item.</param>
        internal void RemoveLayoutChildren(View itemView)
        {
            this.Remove(itemView);
        }

        /// <summary>
        /// Called when the form is scrolled. Every visible item has its view among the children, so nothing is to be added.
        /// </summary>
        /// <param name="scrollY">The vertical scroll position.</param>
        internal void UpdateScrollChange(double scrollY)
        {
        }

        private IEnumerable<View> GetItemViews()
        {
            IDataFormItemInfo dataFormInfo = this.dataForm;
            // Maps each item to its view. If an item has views in both collections, the text input
            // layout view wins because it is read second.
            var itemViews = new Dictionary<DataFormViewItem, View>();
            foreach (var itemView in (dataFormInfo.DataFormItemsView?.Cast<IDataFormItemView>() ?? Enumerable.Empty<IDataFormItemView>())
                .Concat(dataFormInfo.TextInputLayoutsView?.Cast<IDataFormItemView>() ?? Enumerable.Empty<IDataFormItemView>()))
            {
                itemViews[itemView.DataFormItemBase] = (View)itemView;
            }

            // A null item list yields no views. Hidden items are skipped, and the rest come in row
            // order, then column order within a row.
            foreach (var item in (this.dataForm.Items ?? Enumerable.Empty<DataFormViewItem>()).Where(i => i.IsVisible).OrderBy(i => i.RowIndex).ThenBy(i => i.ColumnIndex))
            {
                if (item is DataFormGroupItem groupItem)
                {
                    if (groupItem.HeaderView != null)
                    {
                        yield return groupItem.HeaderView;
                    }

                    // A collapsed group contributes only its header view, or nothing if it has no
                    // header.
                    if (!groupItem.IsExpanded)
                    {
                        continue;
                    }

                    foreach (var groupChild in groupItem.Items.Where(i => i.IsVisible).OrderBy(i => i.RowIndex).ThenBy(i => i.ColumnIndex))
                    {
                        // Items that have no view in either collection are skipped rather than
                        // failing.
                        if (itemViews.TryGetValue(groupChild, out var groupChildView))
                        {
                            yield return groupChildView;
                        }
                    }
                }
                else if (itemViews.TryGetValue(item, out var itemView))
                {
                    yield return itemView;
                }
            }
        }
    }
}
