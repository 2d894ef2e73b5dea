namespace Syncfusion.Maui.DataForm
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;
    using Microsoft.Maui.Graphics.Text;
    using Syncfusion.Maui.Themes;
    using Brush = Microsoft.Maui.Controls.Brush;
    using Color = Microsoft.Maui.Graphics.Color;
    using SolidColorBrush = Microsoft.Maui.Controls.SolidColorBrush;
    using Thickness = Microsoft.Maui.Thickness;

    /// <summary>
    /// Represents the group item that has visualization capabilities as defined <see cref="DataGroupItem"/>.
    /// </summary>
    public class DataFormGroupItem : DataFormViewItem, IThemeElement
    {
        #region Constructors    

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormGroupItem"/> class.
        /// </summary>
        public DataFormGroupItem()
        {
            ThemeElement.InitializeThemeResources(this, "SfDataFormTheme");
            // The default style comes from defaultValueCreator, which does not run
            // OnHeaderTextStyleChanged, so the parent is set here. Without it the default style
            // would not inherit resources from this item.
            this.HeaderTextStyle.Parent = this;
            // Dynamic resources replace the defaultValueCreator colors whenever the theme
            // dictionary supplies these keys.
            this.SetDynamicResource(GroupHeaderIconColorProperty, "SfDataFormNormalGroupHeaderIconColor");
            this.SetDynamicResource(HoverGroupHeaderBackgroundProperty, "SfDataFormHoverGroupHeaderBackground");
            // This subscribes to the default header style's PropertyChanged for the same reason. A
            // style assigned later is wired by OnHeaderTextStyleChanged, which also unhooks this
            // one, so each style keeps a single handler.
            this.WireEvents();
            // ItemsProperty defaults to null, so each instance gets its own collection here. A
            // default instance on the property would be shared by every group.
            this.Items = new ObservableCollection<DataFormItem>();
            // The padding is 10 on the left and right and 0 on the top and bottom. ItemsPadding is
            // a separate property.
            this.Padding = new Thickness(10, 0);
            this.IsGroup = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the column count.
        /// Default value is 1.
        /// </summary>
        public int ColumnCount
        {
            get { return (int)GetValue(ColumnCountProperty); }
            set { SetValue(ColumnCountProperty, value); }
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        public ObservableCollection<DataFormItem> Items
        {
            get { return (ObservableCollection<DataFormItem>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// Default value is true.
        /// </summary>
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance allows expand collapse.
        /// Default value is true.
        /// </summary>
        public bool AllowExpandCollapse
        {
            get { return (bool)GetValue(AllowExpandCollapseProperty); }
            set { SetValue(AllowExpandCollapseProperty, value); }
        }

        /// <summary>
        /// Gets or sets the header text style.
        /// Default value is Font Size-22, Color-#1D1B20.
        /// </summary>
        public DataFormTextStyle HeaderTextStyle
        {
            get { return (DataFormTextStyle)GetValue(HeaderTextStyleProperty); }
            set { SetValue(HeaderTextStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the header background.
        /// Default value is #F3EDF7.
        /// </summary>
        public Brush HeaderBackground
        {
            get { return (Brush)GetValue(HeaderBackgroundProperty); }
            set { SetValue(HeaderBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the items padding.
        /// </summary>
        public Thickness ItemsPadding
        {
            get { return (Thickness)GetValue(ItemsPaddingProperty); }
            set { SetValue(ItemsPaddingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the header view.
        /// </summary>      
        internal View HeaderView
        {
            get { return (View)GetValue(HeaderViewProperty); }
            set { SetValue(HeaderViewProperty, value); }
        }

        /// <summary>
        /// Gets or sets the custom view.
        /// </summary>              
        internal View CustomView { get; set; }

        /// <summary>
        /// Gets or sets the GroupHeader Icon color.
        /// Default value is #49454F.
        /// </summary>
        internal Color GroupHeaderIconColor
        {
            get { return (Color)GetValue(GroupHeaderIconColorProperty); }
            set { SetValue(GroupHeaderIconColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Hover state GroupHeader background.
        /// Default value is #141C1B1F.
        /// </summary>
        internal Brush HoverGroupHeaderBackground
        {
            get { return (Brush)GetValue(HoverGroupHeaderBackgroundProperty); }
            set { SetValue(HoverGroupHeaderBackgroundProperty, value); }
        }

        #endregion

        #region Implementation

        void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
        {

        }

        void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
        {

        }

        /// <inheritdoc/>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Items and the header style are not visual children, so the binding context is pushed
            // to them by hand. This only reaches items present at the moment of the change. An
            // item added afterwards gets nothing from this loop.
            if (this.Items != null)
            {
                foreach (var item in Items)
                {
                    // SetInheritedBindingContext leaves alone any item whose BindingContext was
                    // set explicitly.
                    BindableObject.SetInheritedBindingContext(item, this.BindingContext);
                }


            }
            // The header style can be null after a null assignment, so it is checked before use.
            if (this.HeaderTextStyle != null)
            {
                BindableObject.SetInheritedBindingContext(this.HeaderTextStyle, this.BindingContext);
            }
        }

        /// <summary>
        /// Invoked when the HeaderTextStyle property has changed.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private static void OnHeaderTextStyleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not DataFormGroupItem dataFormGroupItem)
            {
                return;
            }

            // The old style is detached from both its parent and its handler. Without this, a
            // style that is no longer used would keep refreshing this group's header.
            if (oldValue is DataFormTextStyle oldTextStyle)
            {
                oldTextStyle.Parent = null;
                oldTextStyle.PropertyChanged -= dataFormGroupItem.OnHeaderTextStylePropertyChanged;
            }

            // A null new value is accepted and leaves the group with no header style attached.
            if (newValue is DataFormTextStyle newTextStyle)
            {
                newTextStyle.Parent = dataFormGroupItem;
                newTextStyle.PropertyChanged += dataFormGroupItem.OnHeaderTextStylePropertyChanged;
            }

            // DataFormInfo is null until the item belongs to a form, so style changes made before
            // then only update the style itself.
            dataFormGroupItem.DataFormInfo?.UpdateGroupHeaderChanged(dataFormGroupItem, nameof(HeaderTextStyle));
        }

        /// <summary>
        /// Invoked when the HeaderBackground property has changed.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private static void OnHeaderBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Nothing is refreshed before the item is attached to a form. The header picks up the
            // current background when it is built.
            if (bindable is not DataFormGroupItem dataFormGroupItem || dataFormGroupItem.DataFormInfo == null)
            {
                return;
            }

            dataFormGroupItem.DataFormInfo.UpdateGroupHeaderChanged(dataFormGroupItem, nameof(HeaderBackground));
        }
        /// <summary>
        /// PropertyChanged handler for the HeaderTextStyle property.
        /// </summary>
        /// <param name="sender">The header text style.</param>
        /// <param name="e">The property changed event args.</param>
        private void OnHeaderTextStylePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the style, whatever e.PropertyName says, is reported as a
            // HeaderTextStyle change, so the whole header text is refreshed.
            if (this.DataFormInfo == null)
            {
                return;
            }

            this.DataFormInfo.UpdateGroupHeaderChanged(this, nameof(HeaderTextStyle));
        }

        /// <summary>
        /// Wires the events.
        /// </summary>
        private void WireEvents()
        {
            // The null check covers the case where a style binding or setter has already produced
            // a null value.
            if (this.HeaderTextStyle != null)
            {
                this.HeaderTextStyle.PropertyChanged += this.OnHeaderTextStylePropertyChanged;
            }
        }
        #endregion

        #region Bindable Properties

        /// <summary>
        /// Identifies the <see cref="ColumnCount"/> bindable property.
        /// </summary>        
        public static readonly BindableProperty ColumnCountProperty =
            BindableProperty.Create(nameof(ColumnCount), typeof(int), typeof(DataFormGroupItem), 1, BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="Items"/> bindable property.
        /// </summary>        
        public static readonly BindableProperty ItemsProperty =
            BindableProperty.Create(nameof(Items), typeof(ObservableCollection<DataFormItem>), typeof(DataFormGroupItem), null, BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="IsExpanded"/> bindable property.
        /// </summary>        
        public static readonly BindableProperty IsExpandedProperty =
           BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(DataFormGroupItem), true, BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="AllowExpandCollapse"/> bindable property.
        /// </summary>        
        public static readonly BindableProperty AllowExpandCollapseProperty =
            BindableProperty.Create(nameof(AllowExpandCollapse), typeof(bool), typeof(DataFormGroupItem), true, BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="HeaderTextStyle"/> bindable property.
        /// </summary>        
        public static readonly BindableProperty HeaderTextStyleProperty =
           BindableProperty.Create(nameof(HeaderTextStyle), typeof(DataFormTextStyle), typeof(DataFormGroupItem), null, BindingMode.TwoWay, propertyChanged: OnHeaderTextStyleChanged, defaultValueCreator: (bindable) => DataFormViewHelper.GetDefaultGroupHeaderTextStyle());

        /// <summary>
        /// Identifies the <see cref="HeaderBackground"/> bindable property.
        /// </summary>        
        public static readonly BindableProperty HeaderBackgroundProperty =
            BindableProperty.Create(nameof(HeaderBackground), typeof(Brush), typeof(DataFormGroupItem), null, BindingMode.TwoWay, propertyChanged: OnHeaderBackgroundChanged, defaultValueCreator: (bindable) => new SolidColorBrush(Color.FromArgb("F3EDF7")));

        /// <summary>
        /// Identifies the <see cref="ItemsPadding"/> bindable property.
        /// </summary>        
        public static readonly BindableProperty ItemsPaddingProperty =
            BindableProperty.Create(nameof(ItemsPadding), typeof(Thickness), typeof(DataFormGroupItem), new Thickness(0), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="Name"/> bindable property.
        /// </summary>        
        public static readonly BindableProperty NameProperty =
           BindableProperty.Create(nameof(Name), typeof(string), typeof(DataFormGroupItem), string.Empty, BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="HeaderView"/> bindable property.
        /// </summary>        
        internal static readonly BindableProperty HeaderViewProperty =
            BindableProperty.Create(nameof(HeaderView), typeof(View), typeof(DataFormGroupItem), null, BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="GroupHeaderIconColor"/> bindable property.
        /// </summary>        
        internal static readonly BindableProperty GroupHeaderIconColorProperty =
            BindableProperty.Create(nameof(GroupHeaderIconColor), typeof(Color), typeof(DataFormGroupItem), null, BindingMode.TwoWay, defaultValueCreator: (bindable) => Color.FromArgb("49454F"));

        /// <summary>
        /// Identifies the <see cref="HoverGroupHeaderBackground"/> bindable property.
        /// </summary>        
        internal static readonly BindableProperty HoverGroupHeaderBackgroundProperty =
            BindableProperty.Create(nameof(HoverGroupHeaderBackground), typeof(Brush), typeof(DataFormGroupItem), null, BindingMode.TwoWay, defaultValueCreator: (bindable) => new SolidColorBrush(Color.FromArgb("141C1B1F")));
        #endregion
    }
}
