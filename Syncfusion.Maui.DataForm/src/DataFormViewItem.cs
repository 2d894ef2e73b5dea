namespace Syncfusion.Maui.DataForm
{
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;

    /// <summary>
    /// Represents an item of the <see cref="SfDataForm"/>: an editor item (<see cref="DataFormItem"/>) or a group of them (<see cref="DataFormGroupItem"/>).
    /// </summary>
    public abstract class DataFormViewItem : Element
    {
        /// <summary>
        /// Identifies the <see cref="RowOrder"/> bindable property.
        /// </summary>
        public static readonly BindableProperty RowOrderProperty =
            BindableProperty.Create(nameof(RowOrder), typeof(int), typeof(DataFormViewItem), -1, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="IsVisible"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IsVisibleProperty =
            BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(DataFormViewItem), true, BindingMode.OneWay, propertyChanged: OnIsVisibleChanged);

        /// <summary>
        /// Identifies the <see cref="Padding"/> bindable property.
        /// </summary>
        public static readonly BindableProperty PaddingProperty =
            BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(DataFormViewItem), default(Thickness), BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the row the item is placed in; -1 keeps the order in which the items come.
        /// </summary>
        public int RowOrder
        {
            // RowOrder has no change callback, unlike IsVisible, so setting it does not trigger a
            // new layout by itself.
            get { return (int)this.GetValue(RowOrderProperty); }
            set { this.SetValue(RowOrderProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item is shown.
        /// </summary>
        public bool IsVisible
        {
            get { return (bool)this.GetValue(IsVisibleProperty); }
            set { this.SetValue(IsVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the space around the item.
        /// </summary>
        public Thickness Padding
        {
            // Padding has no change callback either; a new value is only seen by the next layout
            // pass.
            get { return (Thickness)this.GetValue(PaddingProperty); }
            set { this.SetValue(PaddingProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item is a group.
        /// </summary>
        internal bool IsGroup { get; set; }

        /// <summary>
        /// Gets or sets the row of the item in the form.
        /// </summary>
        internal int RowIndex { get; set; }

        /// <summary>
        /// Gets or sets the column of the item in its row.
        /// </summary>
        internal int ColumnIndex { get; set; }

        /// <summary>
        /// Gets or sets the data form the item belongs to.
        /// </summary>
        internal IDataFormInfo? DataFormInfo { get; set; }

        /// <summary>
        /// Asks the owning form to lay out again so that a hidden item gives up its row and a shown
        /// item gets one back. Nothing happens while DataFormInfo is null, which is the case until
        /// the item is attached to a form.
        /// </summary>
        private static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as DataFormViewItem)?.DataFormInfo?.UpdateLayout();
        }
    }
}
