namespace Syncfusion.Maui.ImageEditor
{
    using Syncfusion.Maui.Core.Internals;

    /// <summary>
    /// A custom view for defining the toolbar items displayed in the ImageEditor's toolbar.
    /// This view contains the basic editing options that will be performed on the image.
    /// </summary>
    public class ImageEditorToolbarGroupItem : BindableObject, IImageEditorToolbarItem
    {
        /// <summary>
        /// Identifies the <see cref="Name"/> bindable property.
        /// </summary>
        public static readonly BindableProperty NameProperty = BindableProperty.Create(
            nameof(Name),
            typeof(string),
            typeof(ImageEditorToolbarGroupItem),
            string.Empty,
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="IsVisible"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(
            nameof(IsVisible),
            typeof(bool),
            typeof(ImageEditorToolbarGroupItem),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnIsVisibleChanged);

        /// <summary>
        /// Identifies the <see cref="IsEnabled"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(
            nameof(IsEnabled),
            typeof(bool),
            typeof(ImageEditorToolbarGroupItem),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnIsEnableChanged);

        /// <summary>
        /// Identifies the <see cref="Items"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ItemsProperty = BindableProperty.Create(
            nameof(Items),
            typeof(List<ImageEditorToolbarItem>),
            typeof(ImageEditorToolbarGroupItem),
            defaultBindingMode: BindingMode.TwoWay,
            defaultValueCreator: (bindable) => new List<ImageEditorToolbarItem>());

        /// <summary>
        /// Identifies the <see cref="Alignment"/> bindable property.
        /// </summary>
        public static readonly BindableProperty AlignmentProperty = BindableProperty.Create(
            nameof(Alignment),
            typeof(ToolbarGroupItemAlignment),
            typeof(ImageEditorToolbarGroupItem),
            defaultBindingMode: BindingMode.TwoWay,
            defaultValueCreator: (bindable) => ToolbarGroupItemAlignment.Center);

        /// <summary>
        /// Gets or sets the name of the toolbar item.
        /// You can use this name when showing or hiding items in the editor.
        /// </summary>
        public string Name
        {
            // Defaults to an empty string.
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the toolbar item is visible or not.
        /// This property can be data-bound.
        /// </summary>
        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether any interaction (such as a click event) is enabled for the toolbar item or not.
        /// This property can be data-bound.
        /// </summary>
        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets the list of <see cref="ImageEditorToolbarItem"/> items inside the group item.
        /// </summary>
        public List<ImageEditorToolbarItem> Items
        {
            // Each group gets its own empty list. Adding to it raises no notification, and items
            // added after IsVisible, IsEnabled or the binding context changed do not receive those
            // values.
            get { return (List<ImageEditorToolbarItem>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating the alignment of the group item inside the toolbar.
        /// </summary>
        public ToolbarGroupItemAlignment Alignment
        {
            get { return (ToolbarGroupItemAlignment)GetValue(AlignmentProperty); }
            set { SetValue(AlignmentProperty, value); }
        }

        /// <inheritdoc/>
        protected override void OnBindingContextChanged()
        {
            // Gives every child the group's binding context, so bindings on child items resolve
            // against the same source as the group. Each child in turn passes it to its
            // sub-toolbars.
            base.OnBindingContextChanged();
            if (this.Items != null)
            {
                foreach (ImageEditorToolbarItem item in this.Items)
                {
                    item.BindingContext = this.BindingContext;
                }
            }
        }

        /// <summary>
        /// Handles changes when the IsVisible property is changed.
        /// </summary>
        /// <param name="bindable">The object on which the property is changed.</param>
        /// <param name="oldValue">The old value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        private static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Cascades the group's visibility to every child, overwriting any value set on a child
            // itself. A null or empty Items list makes this a no-op, though the group's own flag
            // still changes.
            if (bindable is ImageEditorToolbarGroupItem groupItem &&
               groupItem != null && groupItem.Items != null &&
               groupItem.Items.Count > 0 && newValue is bool visible)
            {
                foreach (ImageEditorToolbarItem item in groupItem.Items)
                {
                    // Each assignment runs the child's own changed handler, which updates its
                    // toolbar view when one exists.
                    item.IsVisible = visible;
                }
            }
        }

        /// <summary>
        /// Handles changes when the IsEnabled property is changed.
        /// </summary>
        /// <param name="bindable">The object on which the property is changed.</param>
        /// <param name="oldValue">The old value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        private static void OnIsEnableChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Same cascade as visibility: every child takes the group's enabled state, replacing
            // its own setting. Nothing happens for a null or empty list.
            if (bindable is ImageEditorToolbarGroupItem groupItem &&
               groupItem != null && groupItem.Items != null &&
               groupItem.Items.Count > 0 && newValue is bool isEnable)
            {
                foreach (ImageEditorToolbarItem item in groupItem.Items)
                {
                    // The child's handler applies this to the child's View when that is not null.
                    item.IsEnabled = isEnable;
                }
            }
        }
    }
}
