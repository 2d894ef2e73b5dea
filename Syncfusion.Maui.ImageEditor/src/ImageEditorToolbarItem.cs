namespace Syncfusion.Maui.ImageEditor
{
    using Microsoft.Maui;
    using Microsoft.Maui.Controls.Shapes;
    using Microsoft.Maui.Graphics;
    using Syncfusion.Maui.Core.Internals;

    /// <summary>
    /// A custom view for defining the toolbar items displayed in the ImageEditor's toolbar.
    /// This view contains the basic editing options that will be performed on the image.
    /// </summary>
    public class ImageEditorToolbarItem : BindableObject, IImageEditorToolbarItem
    {
        /// <summary>
        /// Identifies the <see cref="IsVisible"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(
            nameof(IsVisible),
            typeof(bool),
            typeof(ImageEditorToolbarItem),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnIsVisibleChanged);

        /// <summary>
        /// Identifies the <see cref="IsEnabled"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(
            nameof(IsEnabled),
            typeof(bool),
            typeof(ImageEditorToolbarItem),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnIsEnabledChanged);

        /// <summary>
        /// Identifies the <see cref="ShowTooltip"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ShowTooltipProperty = BindableProperty.Create(
            nameof(ShowTooltip),
            typeof(bool),
            typeof(ImageEditorToolbarItem),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="Name"/> bindable property.
        /// </summary>
        public static readonly BindableProperty NameProperty = BindableProperty.Create(
            nameof(Name),
            typeof(string),
            typeof(ImageEditorToolbarItem),
            string.Empty,
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="View"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ViewProperty = BindableProperty.Create(
            nameof(View),
            typeof(View),
            typeof(ImageEditorToolbarItem),
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="SubToolbars"/> bindable property.
        /// </summary>
        public static readonly BindableProperty SubToolbarsProperty = BindableProperty.Create(
            nameof(SubToolbars),
            typeof(List<ImageEditorToolbar>),
            typeof(ImageEditorToolbarItem),
            defaultBindingMode: BindingMode.TwoWay,
            defaultValueCreator: (b) => new List<ImageEditorToolbar>());

        /// <summary>
        /// Identifies the <see cref="SubToolbarOverlay"/> bindable property.
        /// </summary>
        public static readonly BindableProperty SubToolbarOverlayProperty = BindableProperty.Create(
            nameof(SubToolbarOverlay),
            typeof(bool),
            typeof(ImageEditorToolbarItem),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="Text"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text),
            typeof(string),
            typeof(ImageEditorToolbarItem),
            string.Empty,
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets the name of the toolbar item.
        /// You can use this name when showing or hiding items in the editor.
        /// </summary>
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text to be shown for the toolbar item.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the toolbar item is visible or not.
        /// This property can be data-bound.
        /// </summary>
        public bool IsVisible
        {
            // Set directly, or by the owning group item, which overwrites this value whenever the
            // group's IsVisible changes.
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether any interaction (such as a click event) is enabled for the toolbar item or not.
        /// This property can be data-bound.
        /// </summary>
        public bool IsEnabled
        {
            // The owning group item overwrites this value whenever the group's IsEnabled changes.
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show or hide the tooltip in the toolbar item view.
        ///     If set to {True}, tooltip will be displayed.
        ///     If set to {False}, tooltip will not be displayed.
        /// This property can be data-bound.
        /// </summary>
        public bool ShowTooltip
        {
            get { return (bool)GetValue(ShowTooltipProperty); }
            set { SetValue(ShowTooltipProperty, value); }
        }

        /// <summary>
        /// Gets or sets the view of the toolbar item.
        /// </summary>
        public View View
        {
            // OnIsEnabledChanged writes to this view, while OnIsVisibleChanged writes to
            // ToolbarItem.View, so the two flags reach different views.
            get { return (View)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        /// <summary>
        /// Gets or sets the list of sub-toolbars associated with this toolbar item.
        /// </summary>
        public List<ImageEditorToolbar> SubToolbars
        {
            // Each item gets its own empty list. Only the sub-toolbars in the list when the
            // binding context changes receive it.
            get { return (List<ImageEditorToolbar>)GetValue(SubToolbarsProperty); }
            set { SetValue(SubToolbarsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to overlay on the ToolbarItem when the sub-toolbar is opened.
        /// </summary>
        public bool SubToolbarOverlay
        {
            get { return (bool)GetValue(SubToolbarOverlayProperty); }
            set { SetValue(SubToolbarOverlayProperty, value); }
        }

        /// <summary>
        /// This property will assign the content of the toolbarItem.
        /// </summary>
        internal SfToolbarItem ToolbarItem { get; set; } = null!;

        /// <summary>
        /// This property is used to set tint color of the image to toolbar item.
        /// </summary>
        internal Color Color { get; set; } = null!;

        /// <inheritdoc/>
        protected override void OnBindingContextChanged()
        {
            // Forwards the context to each sub-toolbar, which passes it on to its own items, so
            // the whole nested toolbar tree shares one binding source.
            base.OnBindingContextChanged();
            if (this.SubToolbars != null)
            {
                foreach (ImageEditorToolbar item in this.SubToolbars)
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
        private static void OnIsVisibleChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            // Acts on the view inside ToolbarItem, not on View. While ToolbarItem or its view is
            // null, the new value is only stored and is not applied here later.
            if (bindable is ImageEditorToolbarItem toolbarItem && newValue is bool visible && toolbarItem.ToolbarItem?.View != null)
            {
                // The null-forgiving operator only satisfies the compiler; the condition above has
                // already checked the view.
                toolbarItem.ToolbarItem.View!.IsVisible = visible;
            }
        }

        /// <summary>
        /// Handles changes when the IsEnabled property is changed.
        /// </summary>
        /// <param name="bindable">The object on which the property is changed.</param>
        /// <param name="oldValue">The old value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        private static void OnIsEnabledChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            // Enabled state goes to the item's own View, not the ToolbarItem view that visibility
            // uses. When View is null, the value is only stored.
            if (bindable is ImageEditorToolbarItem toolbarItem && newValue is bool isEnabled && toolbarItem.View != null)
            {
                toolbarItem.View!.IsEnabled = isEnabled;
            }
        }
    }
}
