/*
 * Hosts the form's layout inside a scroll view and generates the form's items and editor views on
 * demand. The constructor ties the internal colors to theme keys, creates the scroll view and
 * calls InitiaizeDataForm, which builds the item manager and layout. The first measure pass
 * generates items when no views exist yet, then passes the viewport size to the layout so it can
 * add children. The explicit interface members forward to itemManager or dataFormLayout. The
 * scroll helpers compute target offsets from item positions and the viewport size, and each
 * Scrolled event sends the new vertical offset back to the layout.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Graphics;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// SfDataForm is a tool that allows the creation and customization of data entry editors.
    /// </summary>
    public partial class SfDataForm
    {

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfDataForm"/> class.
        /// </summary>
        public SfDataForm()
        {
            // The second argument is passed as false; its meaning is defined by LicenseHelper.
            LicenseHelper.ValidateLicense(this, false);
            Themes.ThemeElement.InitializeThemeResources(this, "SfDataFormTheme");
            // Dynamic resources keep these colors in step with the active theme; their change
            // callbacks reach the editors only once the form is loaded.
            SetDynamicResource(SfDataForm.EditorBorderColorProperty, "SfDataFormNormalEditorStroke");
            SetDynamicResource(SfDataForm.DisabledEditorBorderColorProperty, "SfDataFormDisabledEditorStroke");
            SetDynamicResource(SfDataForm.FocusedBorderColorProperty, "SfDataFormFocusedEditorStroke");
            SetDynamicResource(SfDataForm.HintlabelTextColorProperty, "SfDataFormNormalLabelTextColor");

            // The scroll view must exist before InitiaizeDataForm runs, because that method sets
            // its Content and subscribes to Scrolled.
            scrollView = new ScrollViewExt();
            scrollView.VerticalOptions = LayoutOptions.Start;
            InitiaizeDataForm();

            // These minimums double as MeasureContent's fallback size whenever a constraint is
            // infinite.
            this.MinimumHeightRequest = 300;
            this.MinimumWidthRequest = 300;
        }

        #endregion

        #region Internal Properties
        /// <summary>
        /// Stays null until the manager has generated views; callers must handle null.
        /// </summary>
        List<DataFormItemView>? IDataFormItemInfo.DataFormItemsView
        {
            get => itemManager?.DataFormItemsView;
        }

        List<DataFormItemTextInputLayout>? IDataFormItemInfo.TextInputLayoutsView
        {
            get => itemManager?.TextInputLayoutsView;
        }

        bool IDataFormInfo.IsAppliedTheme
        {
            get => IsAppliedTheme;
        }

        Color IDataFormInfo.DisabledEditorBorderColor
        {
            get => DisabledEditorBorderColor;
        }

        Color IDataFormInfo.EditorBorderColor
        {
            get => EditorBorderColor;
        }

        Color IDataFormInfo.FocusedBorderColor
        {
            get => FocusedBorderColor;
        }

        Color IDataFormInfo.HintlabelTextColor
        {
            get => HintlabelTextColor;
        }

        #endregion

        #region Methods
        /// <summary>
        /// The same args instance is returned so the caller can read whatever the handlers changed
        /// on it.
        /// </summary>
        GenerateDataFormItemEventArgs IDataFormItemInfo.RaiseGenerateDataFormItemEvent(GenerateDataFormItemEventArgs args)
        {
            GenerateDataFormItem?.Invoke(this, args);
            return args;
        }

        /// <summary>
        /// Lets callers skip building validation args when no handler is attached.
        /// </summary>
        bool IDataFormItemInfo.CanRaiseValidatePropertyEvent()
        {
            return ValidateProperty != null;
        }

        DataFormValidatePropertyEventArgs IDataFormItemInfo.RaiseValidatePropertyEvent(DataFormValidatePropertyEventArgs e)
        {
            ValidateProperty?.Invoke(this, e);
            return e;
        }

        void IDataFormInfo.UpdateLayout()
        {
            dataFormLayout?.UpdateLayout();
        }

        void IDataFormInfo.UpdateGroupHeaderChanged(DataFormGroupItem dataFormGroupItem, string propertyName)
        {
            itemManager?.UpdateGroupHeaderChanged(dataFormGroupItem, propertyName);
        }

        void IDataFormItemInfo.RemoveLayoutChildren(View itemView)
        {
            dataFormLayout?.RemoveLayoutChildren(itemView);
        }

        void IDataFormItemInfo.ExpandCollapseGroup(DataFormGroupItem groupItem)
        {
            if (itemManager == null)
            {
                return;
            }

            // The flag is flipped first and the branch follows the new value: a collapsed group
            // becomes expanded and ExpandGroup runs. With no manager, the flag is left untouched.
            groupItem.IsExpanded = !groupItem.IsExpanded;
            if (groupItem.IsExpanded)
            {
                itemManager.ExpandGroup(groupItem);
            }
            else
            {
                itemManager.CollapseGroup(groupItem);
            }
        }

        void IDataFormItemInfo.UpdateScrollOnKeyDown(IDataFormItemView nextEditorView)
        {
            if (this.dataFormLayout == null)
            {
                return;
            }

            // arrangeY is the top of the target item in content coordinates.
            var arrangeY = DataFormViewHelper.GetArrangeStartPosition(this, nextEditorView.DataFormItemBase.RowIndex);
            // If the item's top is above the visible area, it is scrolled to the top of the view
            // without animation.
            if (arrangeY < scrollView!.ScrollY)
            {
                scrollView.ScrollToAsync(scrollView.ScrollX, arrangeY, false);
            }
            else
            {
                var itemHeight = DataFormViewHelper.GetItemHeight(nextEditorView, this.dataFormLayout.ViewPortSize.Width);

                //code to scroll if item height is more than viewport height
                if (itemHeight >= this.dataFormLayout.ViewPortSize.Height)
                {
                    scrollView.ScrollToAsync(scrollView.ScrollX, arrangeY, false);
                    return;
                }

                // code to scroll to scroll position
                if (arrangeY + itemHeight > scrollView.ScrollY + this.dataFormLayout.ViewPortSize.Height)
                {
                    scrollView.ScrollToAsync(scrollView.ScrollX,
                        scrollView.ScrollY + ((arrangeY + itemHeight) - (scrollView.ScrollY + this.dataFormLayout.ViewPortSize.Height)), false);
                }
            }
        }

        ResourceDictionary Themes.IParentThemeElement.GetThemeDictionary()
        {
            return new SfDataFormStyles();
        }

        void Themes.IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // Recorded so that the form can report through IDataFormInfo that a control theme was
            // applied.
            IsAppliedTheme = true;
        }

        /// <summary>
        /// Common theme changes need no handling here.
        /// </summary>
        void Themes.IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>
        /// Scrolls the SfDataForm content view's vertical position to the entry field referenced by the name.
        /// </summary>
        /// <param name="fieldName">
        /// The field name referencing the SfDataForm item editor to scroll.
        /// </param>
        public void ScrollTo(string fieldName)
        {
            if (this.dataFormLayout == null || itemManager == null)
            {
                return;
            }

            // The item is looked up among the generated views first; a negative result falls back
            // to the manager's index of items that are not shown.
            var currentIndex = DataFormItemHelper.GetItemIndex(fieldName, itemManager.TextInputLayoutsView!, itemManager.DataFormItemsView!);
            if (currentIndex < 0)
            {
                currentIndex = this.itemManager.GetInvisibleItemIndex(fieldName);
            }

            ScrollToItem(currentIndex);
        }

        /// <inheritdoc/>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            // An unbounded constraint, such as height inside a vertical stack, becomes the minimum
            // request of 300.
            var availableWidth = double.IsFinite(widthConstraint) ? widthConstraint : this.MinimumWidthRequest;
            var availableHeight = double.IsFinite(heightConstraint) ? heightConstraint : this.MinimumHeightRequest;

            // Items are generated lazily on the first measure, when the manager has no views yet
            // for the current layout type.
            if (itemManager == null ||
                (itemManager.DataFormItemsView == null && itemManager.TextInputLayoutsView == null &&
                ((LayoutType == DataFormLayoutType.Default && (itemManager.DataFormItemsView == null || itemManager.DataFormItemsView.Count == 0)) ||
                (LayoutType == DataFormLayoutType.TextInputLayout && (itemManager.TextInputLayoutsView == null || itemManager.TextInputLayoutsView.Count == 0)))))
            {
                InitializeDataFormItems();
            }

            // The layout is repopulated when it has no children or the viewport size has changed,
            // so a resize lays the items out again.
            if(Items?.Count > 0 && this.dataFormLayout is not null && 
                    (this.dataFormLayout.Children.Count == 0 || this.dataFormLayout.ViewPortSize.Height != availableHeight
                        || this.dataFormLayout.ViewPortSize.Width != availableWidth))
            {
                this.dataFormLayout.ViewPortSize = new Size(availableWidth, availableHeight);
                this.dataFormLayout.AddLayoutChildren(false);
            }

            // Children are measured against the same size, and the form always reports the full
            // available size, whatever its content needs.
            foreach (var view in Children)
            {
                _ = view.Measure(availableWidth, availableHeight);
            }

            return new Size(availableWidth, availableHeight);
        }

        #endregion

        #region private Methods
        void InitiaizeDataForm()
        {
            // The manager is created before Items is assigned, so OnDataFormItemsChanged finds a
            // manager when that assignment fires it.
            itemManager = new DataFormItemsManager(this);
            dataFormLayout = new DataFormLayout(this);
            scrollView.Content = dataFormLayout;
            Items = new ObservableCollection<DataFormViewItem>();
            Add(scrollView);
            scrollView.Scrolled += OnScrollViewScrolled;
        }

        void InitializeDataFormItems()
        {
            if (itemManager == null)
            {
                return;
            }

            WireEvent();
            // Replacing Items raises OnDataFormItemsChanged, which returns early while
            // AutoGenerateItems is true.
            Items = itemManager.GenerateDataFormItems(this.DataObject);
            // The binding context is pushed to the items before their editor views are generated.
            SetItemsBindingContext();
            itemManager.GenerateEditorViews(Items);
        }

        void SetItemsBindingContext()
        {
            if (this.Items != null && this.Items.Count > 0)
            {
                foreach (var item in Items)
                {
                    BindableObject.SetInheritedBindingContext(item, this.BindingContext);
                }
            }
        }

        void WireEvent()
        {
            // The layout-settings handler is attached only while no item views exist; the style
            // handlers are attached on every call.
            if (itemManager != null && itemManager.DataFormItemsView == null)
            {
                if (DefaultLayoutSettings is not null)
                {
                    DefaultLayoutSettings.PropertyChanged += OnDefaultLayoutSettingsPropertyChanged;
                }
            }

            if (LabelTextStyle != null)
            {
                LabelTextStyle.PropertyChanged += OnLabelTextStylePropertyChanged;
            }

            if (EditorTextStyle != null)
            {
                EditorTextStyle.PropertyChanged += OnEditorTextStylePropertyChanged;
            }

            if (ValidMessageLabelTextStyle != null)
            {
                ValidMessageLabelTextStyle.PropertyChanged += OnValidMessageAndErrorLabelPropertyChanged;
            }

            if (ErrorLabelTextStyle != null)
            {
                ErrorLabelTextStyle.PropertyChanged += OnValidMessageAndErrorLabelPropertyChanged;
            }
        }

        void OnScrollViewScrolled(object? sender, ScrolledEventArgs e)
        {
            // Passes the vertical offset so the layout can react to the new scroll position.
            dataFormLayout?.UpdateScrollChange(e.ScrollY);
        }

        void OnDefaultLayoutSettingsPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            itemManager?.UpdateItemDefaultLayoutSetting();
        }

        /// <summary>
        /// The item is left in place when it is already visible. Example: itemY 900, viewport
        /// height 400, ScrollY 200. Since 900 − 400 = 500 exceeds 200, the view scrolls to 500,
        /// which brings the item's top to the bottom edge.
        /// </summary>
        void ScrollToItem(int currentIndex)
        {
            if (this.dataFormLayout == null)
            {
                return;
            }

            double itemYPosition = 0d, itemEndPosition = 0d;

            DataFormViewHelper.GetItemYPosition(this, this.dataFormLayout.ViewPortSize.Width, ref itemYPosition, ref itemEndPosition, currentIndex);

            if ((itemYPosition - this.dataFormLayout.ViewPortSize.Height) > scrollView!.ScrollY)
            {
                scrollView.ScrollToAsync(scrollView.ScrollX, itemYPosition - this.dataFormLayout.ViewPortSize.Height, false);
            }
            else if (scrollView.ScrollY > itemYPosition)
            {
                scrollView.ScrollToAsync(scrollView.ScrollX, itemEndPosition, false);
            }
        }
        #endregion
    }
}
