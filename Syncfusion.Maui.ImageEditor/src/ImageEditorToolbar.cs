using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Represents the customized representation of ImageEditorToolbar to be displayed in toolbar.
    /// This class bindable properties for all toolbar properties of ImageEditorToolbar.
    /// </summary>
    public class ImageEditorToolbar : BindableObject
    {
        /// <summary>
        /// This is a plain field, not a bindable property, so Name neither binds nor raises change
        /// notifications.
        /// </summary>
        private string name;

        /// <summary>
        /// Identifies the <see cref="Orientaion"/> bindable property.
        /// </summary>
        public static readonly BindableProperty OrientaionProperty =
            BindableProperty.Create(
                nameof(Orientaion),
                typeof(ToolbarOrientation),
                typeof(ImageEditorToolbar),
                null,
                BindingMode.TwoWay,
                defaultValueCreator: bindable => ToolbarOrientation.Horizontal);

        /// <summary>
        /// Identifies the <see cref="Position"/> bindable property.
        /// </summary>
        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(
                nameof(Position),
                typeof(ToolbarPosition),
                typeof(ImageEditorToolbar),
                null,
                BindingMode.TwoWay,
                defaultValueCreator: bindable => ToolbarPosition.Start);

        /// <summary>
        /// Identifies the <see cref="Size"/> bindable property.
        /// </summary>
        public static readonly BindableProperty SizeProperty =
            BindableProperty.Create(
                nameof(Size),
                typeof(double),
                typeof(ImageEditorToolbar),
                null,
                BindingMode.TwoWay,
                defaultValueCreator: bindable => -1.0);

        /// <summary>
        /// Identifies the <see cref="IsVisible"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IsVisibleProperty =
            BindableProperty.Create(
                nameof(IsVisible),
                typeof(bool),
                typeof(ImageEditorToolbar),
                null,
                BindingMode.TwoWay,
                propertyChanged: OnIsVisibleChanged,
                defaultValueCreator: bindable => true);

        /// <summary>
        /// Identifies the <see cref="ToolbarItems"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ToolbarItemsProperty =
            BindableProperty.Create(
                nameof(ToolbarItems),
                typeof(List<IImageEditorToolbarItem>),
                typeof(ImageEditorToolbar),
                null,
                BindingMode.TwoWay,
                defaultValueCreator: bindable => new List<IImageEditorToolbarItem>());

        /// <summary>
        /// Gets or sets a value that indicates the toolbar orientation when its displayed in the image editor.
        /// </summary>
        /// <value>A value of <see cref="ToolbarOrientation"/> that determines the toolbar orientation when its displayed in the image editor. The default value is <see cref="ToolbarOrientation.Horizontal"/>.</value>
        public ToolbarOrientation Orientaion
        {
            get { return (ToolbarOrientation)GetValue(OrientaionProperty); }
            set { SetValue(OrientaionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the position of the toolbar relative to the image editor.
        /// </summary>
        /// <value>A <see cref="ToolbarPosition"/> value that specifies the alignment of the toolbar within the image editor. The default value is <see cref="ToolbarPosition.Start"/>.</value>
        public ToolbarPosition Position
        {
            get { return (ToolbarPosition)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the size of the toolbar when it is displayed in the image editor.
        /// </summary>
        /// <value>A <see cref="double"/> value that determines the size of the toolbar. The default value is <b>-1</b>. When the orientation is horizontal, the size refers to the height of the toolbar, and when the orientation is vertical, it  refers to the width of the toolbar.</value>
        public double Size
        {
            get { return (double)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the toolbar is visible in the image editor.
        /// </summary>
        /// <value><b>true</b> if the toolbar is visible within the image editor; otherwise, <b>false</b>. The default value is <b>true</b>.
        /// </value>
        /// <remarks>If value is set as true, then the view is displayed within the boundaries of the image editor. When set to false, the view become hidden, occupying no space.</remarks>
        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets an optional name that can be used to identify this tool bar instance.
        /// </summary>
        internal string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the collection of toolbaritems that is to be displayed on the toolbar.
        /// </summary>
        /// <value>A <see cref="IImageEditorToolbarItem"/> value that determines the toolbaritems to be displayed on the toolbar. The default value is an empty collection.</value>
        public List<IImageEditorToolbarItem> ToolbarItems
        {
            // Each toolbar gets its own empty list from the default creator, so adding items to
            // one toolbar never changes another. Adding to the list raises no change notification;
            // only replacing the whole list goes through SetValue.
            get { return (List<IImageEditorToolbarItem>)GetValue(ToolbarItemsProperty); }
            set { SetValue(ToolbarItemsProperty, value); }
        }

        /// <summary>
        /// May be null. OnIsVisibleChanged mirrors IsVisible onto it only while it is set.
        /// </summary>
        internal View ToolbarView { get; set; }

        /// <summary>
        /// Pushes the new context down to the items, so bindings declared on them resolve against
        /// the same source. Group items pass it to their own items, and items pass it to their
        /// sub-toolbars, so the context reaches the whole nested tree.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (ToolbarItems != null)
            {
                // When group items are present, only group items and plain ImageEditorToolbarItem
                // entries are updated. OfType skips any other IImageEditorToolbarItem.
                if (ToolbarItems.OfType<ImageEditorToolbarGroupItem>().Any())
                {
                    foreach (ImageEditorToolbarGroupItem item in ToolbarItems.OfType<ImageEditorToolbarGroupItem>())
                    {
                        item.BindingContext = BindingContext;
                    }

                    foreach (ImageEditorToolbarItem item in ToolbarItems.OfType<ImageEditorToolbarItem>())
                    {
                        item.BindingContext = BindingContext;
                    }
                }
                else
                {
                    // Without group items, the foreach casts every entry to
                    // ImageEditorToolbarItem.
                    foreach (ImageEditorToolbarItem item in ToolbarItems)
                    {
                        item.BindingContext = BindingContext;
                    }
                }
            }
        }

        /// <summary>
        /// If ToolbarView is null, the value is only stored. Nothing here applies it to a view
        /// assigned later.
        /// </summary>
        private static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ImageEditorToolbar toolbar && newValue is bool isVisible && toolbar.ToolbarView != null)
            {
                toolbar.ToolbarView.IsVisible = isVisible;
            }
        }
    }
}
