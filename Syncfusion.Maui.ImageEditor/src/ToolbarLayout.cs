/*
 * Builds the image editor's toolbar area as a grid of SfToolbar views generated from an
 * ImageEditorToolbar descriptor tree, and reacts to taps, touches and key presses on them.
 * Construction walks the descriptors depth first, creating an icon or slider view per item and
 * registering maps from toolbar to descriptor and from item to descriptor, which every later
 * lookup by name or by item goes through. Taps and Enter presses funnel into HandleItemTapped,
 * which dispatches by item name to header, crop, shape, pen, text and effect handlers that call
 * IToolbarActions and move sub toolbars into grid rows or columns. The selected annotation, the
 * selected effect with its stored slider values, and the keyboard item are state shared by these
 * handlers, the slider handler and the IToolbarLayoutActions entry points. SetDependentInterfaces
 * has to be called before taps do anything, because HandleItemTapped returns at once while the
 * action interface is null.
 */
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Graphics.Internals;
namespace Syncfusion.Maui.ImageEditor
{
    internal class ToolbarLayout : Grid, IToolbarLayoutActions, IHeaderToolbarActions
    {
        #region Fields
        /// <summary>
        /// Root descriptor this layout was built from; its Orientaion and Position decide every
        /// row-versus-column and start-versus-end choice below, sub toolbars included.
        /// </summary>
        private ImageEditorToolbar imageEditorToolbar;
        /// <summary>
        /// Maps each created SfToolbar to the descriptor it came from, including logical toolbars
        /// that are shown through a custom layout. Entries are added with TryAdd, so for a shared
        /// toolbar such as ShapeProperty the first descriptor registered keeps the entry;
        /// GetToolbar searches these keys by Name.
        /// </summary>
        private Dictionary<SfToolbar, ImageEditorToolbar> toolbars;
        /// <summary>
        /// Maps each created SfToolbarItem back to its descriptor. Tooltips, keyboard navigation,
        /// enable and visibility state and lookups by name all go through it, so an item never
        /// added here is invisible to those paths.
        /// </summary>
        private Dictionary<SfToolbarItem, ImageEditorToolbarItem> toolbarItemsDictionary;
        /// <summary>
        /// Logical toolbars whose items are displayed through a ToolbarCustomLayout. Visibility
        /// changes and grid position reads for a key here are redirected to its layout value.
        /// </summary>
        private Dictionary<SfToolbar, ToolbarCustomLayout> customLayouts;
        /// <summary>
        /// Assigned only by SetDependentInterfaces; while it is null every tap handler returns
        /// without acting.
        /// </summary>
        private IToolbarActions toolbarActions;
        /// <summary>
        /// Header layout's actions, used to show or hide the tick (save) view and to receive reset
        /// and undo/redo enabling for items this layout does not contain.
        /// </summary>
        private IHeaderToolbarActions headerActions;
        /// <summary>
        /// Last tapped item that kept its selection. ResetSelectedToolbarItem clears it;
        /// HandleEnter passes it as the previous item, and SetAnnotationColor reads its name to
        /// choose text color or text background.
        /// </summary>
        private SfToolbarItem toolbarItem;
        /// <summary>
        /// Effect currently driven by the shared EffectsSlider; ResetLayout and Reset set it to
        /// None, which has no entry in effectValue.
        /// </summary>
        private ImageEffect selectedEffect;
        /// <summary>
        /// Last slider value for each effect, so reopening an effect puts the slider back where the
        /// user left it; LoadEffectValues replaces the whole dictionary with defaults.
        /// </summary>
        private Dictionary<ImageEffect, double> effectValue;
        /// <summary>
        /// Gate for OnSliderValueChanged: effect values reach toolbarActions only after ApplyEffect
        /// has started an effect, and stop once a save or reset clears the flag.
        /// </summary>
        private bool canApplyEffect;
        /// <summary>
        /// Annotation currently selected in the editor; annotation property changes from the
        /// toolbar are sent through it, so with none selected those changes are dropped.
        /// </summary>
        private IAnnotationView selectedShape;
        /// <summary>
        /// Settings of the selected annotation; its runtime type (shape or text) decides which
        /// toolbars, swatches and sliders are synced to it.
        /// </summary>
        private ImageEditorAnnotationSettings selectedAnnotationSettings;
        private IImageEditor imageEditorInfo;
        /// <summary>
        /// Icon under the pointer, cleared by RemoveHover so only one icon shows the hover state.
        /// </summary>
        private IconToolBarItem hoveredToolbarItem;
        /// <summary>
        /// Icon that last received a ripple effect, kept so the effect can be removed when another
        /// icon is touched.
        /// </summary>
        private IconToolBarItem rippleAppliedItem;
        /// <summary>
        /// Descriptor of the item highlighted for keyboard navigation; Tab moves it and Enter taps
        /// it.
        /// </summary>
        private ImageEditorToolbarItem keyboardItem;
        /// <summary>
        /// Whether this layout currently owns keyboard navigation; it is set false when Tab runs
        /// past the last item so focus returns to the editor.
        /// </summary>
        private bool hasKeyboardFocus;
        /// <summary>
        /// Spacing between stacked toolbars (row spacing when horizontal, column spacing when
        /// vertical), passed to ToolbarHelper.GetToolbarSize so reported sizes include the gaps.
        /// </summary>
        private double rowColumnSpacing;
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolbarLayout"/> class.
        /// </summary>
        /// <param name="imageEditor">The image editor.</param>
        /// <param name="imageEditorToolbar">The image editor toolbar.</param>
        internal ToolbarLayout(IImageEditor imageEditor, ImageEditorToolbar imageEditorToolbar)
        {
            // Starting with keyboard focus lets the first Tab press in SetKeyboardSelectedItem
            // select an item instead of returning false.
            this.hasKeyboardFocus = true;
            this.imageEditorInfo = imageEditor;
            this.imageEditorToolbar = imageEditorToolbar;
            toolbars = new Dictionary<SfToolbar, ImageEditorToolbar>();
            toolbarItemsDictionary = new Dictionary<SfToolbarItem, ImageEditorToolbarItem>();
            customLayouts = new Dictionary<SfToolbar, ToolbarCustomLayout>();
            // The stroke color paints the grid itself, so it shows wherever child toolbars leave
            // gaps, such as the spacing set at the end of the constructor;
            // UpdateToolbarSettingsChange repaints it on a Stroke change.
            Background = imageEditorInfo.ToolbarSettings.Stroke;
            FlowDirection = imageEditorInfo.IsRTL ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            // Toolbars and their items are created before the effect defaults are loaded and
            // before spacing is set; neither of those later steps reads the created views.
            CreateToolbars();
            LoadEffectValues();
            // The grid mirrors the descriptor's visibility only at construction.
            this.IsVisible = imageEditorToolbar.IsVisible;
            // A horizontal toolbar stacks its toolbars as rows, so the positive spacing goes
            // between rows; a vertical one stacks them as columns. rowColumnSpacing keeps
            // whichever value applies for GetToolbarSize.
            if (this.imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal)
            {
                VerticalOptions = LayoutOptions.Start;
                RowSpacing = 0.55;
                rowColumnSpacing = RowSpacing;
                ColumnSpacing = -1;
            }
            else
            {
                HorizontalOptions = LayoutOptions.Start;
                ColumnSpacing = 0.55;
                rowColumnSpacing = ColumnSpacing;
                RowSpacing = -2;
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Creates the toolbars.
        /// </summary>
        private void CreateToolbars()
        {
            // Icon and disabled colors are read once here and passed down through every creation
            // method.
            var iconColor = imageEditorInfo.ToolbarSettings.IconColor;
            var disabledColor = imageEditorInfo.ToolbarSettings.DisabledColor;
            // Any group item switches the whole root toolbar to group mode. In that mode no
            // toolbar is named MainToolbar, so SetMainToolbarVisibility does nothing and keyboard
            // navigation walks the groups instead.
            if (imageEditorToolbar.ToolbarItems.OfType<ImageEditorToolbarGroupItem>().Any())
            {
                var groupIItems = imageEditorToolbar.ToolbarItems.OfType<ImageEditorToolbarGroupItem>().ToList();
                CreateGroupToolbarItems(groupIItems, iconColor, disabledColor);
            }
            else
            {
                // Without groups every root item lives in one toolbar named MainToolbar.
                var toolbar = new SfToolbar();
                toolbar.ItemSpacing = 15;
                // SetMainToolbarVisibility finds the root toolbar again by this name.
                toolbar.Name = "MainToolbar";
                // Horizontal root toolbars center their items; vertical ones pack them from the
                // start.
                if (imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal)
                    toolbar.ItemAlignment = ToolbarItemAlignment.Center;
                else
                    toolbar.ItemAlignment = ToolbarItemAlignment.Start;
                toolbar.Orientation = ToolbarHelper.GetToolbarItemsOrientation(imageEditorToolbar.Orientaion);
                // Added with no row or column, so it sits in cell 0,0 until ShowToolbar shifts it.
                this.Add(toolbar);
                AddToolbarLayout(toolbar, imageEditorToolbar);
                CreateToolbarItems(imageEditorToolbar.ToolbarItems.OfType<ImageEditorToolbarItem>().ToList(), iconColor,
                                   disabledColor, toolbar);
                // Events are wired only after the items exist, because WireEvents skips toolbars
                // that contain a slider.
                WireEvents(toolbar);
            }
        }

        /// <summary>
        /// Creates the group toolbar items.
        /// </summary>
        /// <param name="groupIItems">The group I items.</param>
        /// <param name="iconColor">The icon color.</param>
        /// <param name="disabledColor">Color of the disabled.</param>
        private void CreateGroupToolbarItems(List<ImageEditorToolbarGroupItem> groupIItems, Color iconColor, Color disabledColor)
        {
            // Each group gets its own SfToolbar in a new column (horizontal) or row (vertical),
            // indexed by position: three groups in a horizontal toolbar occupy columns 0, 1 and 2
            // of row 0. Sub toolbars built from groups also land here and add definitions to the
            // same grid.
            for (int index = 0; index < groupIItems.Count; index++)
            {
                var item = groupIItems[index];
                var toolbar = new SfToolbar();
                if (imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal)
                {
                    ColumnDefinitions.Add(new ColumnDefinition());
                    this.Add(toolbar, index, 0);
                }
                else
                {
                    RowDefinitions.Add(new RowDefinition());
                    this.Add(toolbar, 0, index);
                }
                // Each group toolbar takes the alignment declared on its group item.
                toolbar.ItemAlignment = ToolbarHelper.GetToolbarAlignment(item.Alignment);

                toolbar.Orientation = ToolbarHelper.GetToolbarItemsOrientation(imageEditorToolbar.Orientaion);
                // Registering before the items are created matters only for the map; sizing and
                // background do not depend on the items.
                AddToolbarLayout(toolbar, imageEditorToolbar);
                CreateToolbarItems(item.Items, iconColor, disabledColor, toolbar);
                WireEvents(toolbar);
            }
        }

        /// <summary>
        /// Creates the toolbar items.
        /// </summary>
        /// <param name="toolbarItems">The toolbar items.</param>
        /// <param name="iconColor">The icon color.</param>
        /// <param name="disabledColor">Color of the disabled.</param>
        /// <param name="toolbar">The tool bar.</param>
        private void CreateToolbarItems(List<ImageEditorToolbarItem> toolbarItems, Color iconColor, Color disabledColor, SfToolbar toolbar)
        {
            // Depth first: each item's view is created and added, then its sub toolbars are built,
            // which recurse back into this method through CreateToolbarView for deeper levels.
            foreach (var editorToolbarItem in toolbarItems)
            {
                CreateToolbarItem(iconColor, disabledColor, toolbar, editorToolbarItem);

                // Items without sub toolbars need no further work.
                if (editorToolbarItem.SubToolbars == null || editorToolbarItem.SubToolbars.Count == 0)
                    continue;

                foreach (var subToolbar in editorToolbarItem.SubToolbars)
                {
                    // A sub toolbar with no item list is skipped and gets no view.
                    if (subToolbar.ToolbarItems == null)
                        continue;

                    // A sub toolbar made of groups is laid out like the root group mode, adding
                    // its group toolbars straight into this grid.
                    if (subToolbar.ToolbarItems.OfType<ImageEditorToolbarGroupItem>().Any())
                    {
                        var groupIItems = subToolbar.ToolbarItems.OfType<ImageEditorToolbarGroupItem>().ToList();
                        CreateGroupToolbarItems(groupIItems, iconColor, disabledColor);
                    }
                    else
                    {
                        SfToolbar subCoreToolbar = null;
                        // Sub toolbar views are named after the item that opens them, so
                        // GetToolbar("Text") returns the toolbar opened by the Text item. The
                        // cases below replace that name with a shared one.
                        var toolbarName = editorToolbarItem.Name;
                        // All shape items share one ShapeProperty toolbar and all effect items
                        // share one EffectsSlider toolbar. Only the first such item creates the
                        // view: Rectangle creates ShapeProperty, and Circle later finds it through
                        // GetToolbar.
                        switch (editorToolbarItem.Name)
                        {
                            case "Rectangle":
                            case "Circle":
                            case "Line":
                            case "Arrow":
                            case "DoubleArrow":
                            case "Dotted":
                            case "DottedArrow":
                            case "DottedDoubleArrow":
                            case "Polygon":
                            case "Polyline":
                                subCoreToolbar = GetToolbar("ShapeProperty");
                                toolbarName = "ShapeProperty";
                                break;
                            case "Brightness":
                            case "Contrast":
                            case "Hue":
                            case "Saturation":
                            case "Exposure":
                            case "Opacity":
                            case "Blur":
                            case "Sharpen":
                                subCoreToolbar = GetToolbar("EffectsSlider");
                                toolbarName = "EffectsSlider";
                                break;
                        }
                        // A null here means the name is not shared, or it is shared but the first
                        // occurrence, so a new hidden view is built.
                        if (subCoreToolbar == null)
                            subCoreToolbar = CreateToolbarView(iconColor, disabledColor, subToolbar, toolbarName);
                        else
                        {
                            // A second shared item only points its descriptor's ToolbarView at the
                            // existing toolbar; continue stops it from being added to the grid
                            // again.
                            AddToolbarLayout(subCoreToolbar, subToolbar);
                            continue;
                        }

                        AddToolbarLayout(subCoreToolbar, subToolbar);
                        // Separators decide whether the toolbar may be split into a custom layout.
                        bool hasSeparator = subToolbar.ToolbarItems.Any(i => i.Name == "Separator");

                        // Only these named toolbars are split at separators into a
                        // ToolbarCustomLayout; any other toolbar goes into the grid whole,
                        // separators included.
                        if (hasSeparator && (toolbarName == "Effects"
                            || toolbarName == "ShapeStrokeColor"
                            || toolbarName == "PenStrokeColor"
                            || toolbarName == "TextColor"
                            || toolbarName == "Text"))
                        {
                            CreateCustomToolbarLayout(subToolbar, subCoreToolbar);
                        }
                        else
                            this.Add(subCoreToolbar);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the custom toolbar layout.
        /// </summary>
        /// <param name="subToolbar">The sub toolbar.</param>
        /// <param name="subCoreToolbar">The sub core toolbar.</param>
        private void CreateCustomToolbarLayout(ImageEditorToolbar subToolbar, SfToolbar subCoreToolbar)
        {
            // Splits the sub toolbar's items into several SfToolbars at separators. With items A,
            // B, Sep, C, D, Sep, E the chunks are [A, B, Sep], [C, D] and [Sep, E]: the first
            // separator joins the first chunk because that chunk has fewer than three items, and
            // later separators start their chunk.
            List<SfToolbar> splitToolbars = new List<SfToolbar>();
            var newToolbar = new SfToolbar();
            // Each chunk keeps the spacing of the toolbar it was split from.
            newToolbar.ItemSpacing = subCoreToolbar.ItemSpacing;
            splitToolbars.Add(newToolbar);
            foreach (var item in subToolbar.ToolbarItems.OfType<ImageEditorToolbarItem>())
            {
                // Descriptors whose view was never created have no SfToolbarItem and are left out.
                if (item.ToolbarItem == null)
                    continue;

                if (item.Name == "Separator")
                {
                    var currentToolbar = new SfToolbar();
                    currentToolbar.ItemSpacing = subCoreToolbar.ItemSpacing;
                    // When the first chunk already holds three or more items, the separator opens
                    // the second chunk instead, giving [A, B, C] then [Sep, ...].
                    if (splitToolbars.Count == 1 && newToolbar.Items.Count < 3)
                    {
                        newToolbar.Items.Add(item.ToolbarItem);
                    }
                    else
                    {
                        currentToolbar.Items.Add(item.ToolbarItem);
                    }
                    // A new chunk starts after every separator, whichever chunk received the
                    // separator.
                    newToolbar = currentToolbar;
                    splitToolbars.Add(newToolbar);
                }
                else
                {
                    newToolbar.Items.Add(item.ToolbarItem);
                }
            }
            bool isHorizontal = imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal;
            var customLayout = new ToolbarCustomLayout(isHorizontal);
            // The layout starts as hidden as the logical toolbar, which CreateToolbarView created
            // invisible.
            customLayout.IsVisible = subCoreToolbar.IsVisible;
            // The logical toolbar is never added to the grid, but it stays the key in toolbars and
            // customLayouts and its Items still hold every item, so ShowToolbar finds a tapped
            // item through it and reads the layout's row.
            WireEvents(subCoreToolbar);
            foreach (var toolbar in splitToolbars)
            {
                // Chunks are centered and copy the alignment and orientation of the logical
                // toolbar; in a vertical layout they are also pinned to the top.
                toolbar.HorizontalOptions = LayoutOptions.Center;
                toolbar.ItemAlignment = subCoreToolbar.ItemAlignment;
                toolbar.Orientation = subCoreToolbar.Orientation;
                WireEvents(toolbar);
                customLayout.Add(toolbar);
                if (!isHorizontal)
                    toolbar.VerticalOptions = LayoutOptions.Start;
            }
            // Cross-axis size for the whole layout, computed from the sub toolbar descriptor:
            // height when horizontal, width when vertical.
            var size = ToolbarHelper.GetToolbarSize(subToolbar, isHorizontal, false, 0);
            if (imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal)
            {
                customLayout.HeightRequest = size;
            }
            else
            {
                customLayout.WidthRequest = size;
            }
            // The descriptor now points at the layout, so hiding the descriptor's ToolbarView (as
            // HideSubToolbar does) hides the layout.
            subToolbar.ToolbarView = customLayout;
            customLayout.Background = imageEditorInfo.ToolbarSettings.Background;
            // Keyed by the logical toolbar so SetToolbarVisibility and ShowToolbar can redirect to
            // this layout.
            customLayouts.TryAdd(subCoreToolbar, customLayout);
            this.Add(customLayout);
        }

        /// <summary>
        /// Creates the toolbar items.
        /// </summary>
        /// <param name="iconColor">The icon color.</param>
        /// <param name="disabledColor">Color of the disabled.</param>
        /// <param name="subToolbar">The sub toolbar.</param>
        /// <param name="toolbarName">Name of the toolbar.</param>
        /// <returns></returns>
        private SfToolbar CreateToolbarView(Color iconColor, Color disabledColor, ImageEditorToolbar subToolbar,
            string toolbarName)
        {
            // Builds a hidden toolbar for one sub toolbar descriptor, named after its parent item
            // or the shared name chosen by the caller.
            var toolbar = new SfToolbar();
            toolbar.Name = toolbarName;
            toolbar.ItemSpacing = 10;
            // Passing the descriptor hides it as well as the view, so descriptor and view start
            // out in agreement.
            SetToolbarViewVisibility(toolbar, subToolbar, false);
            if (imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal)
                toolbar.ItemAlignment = ToolbarItemAlignment.Center;
            else
                toolbar.ItemAlignment = ToolbarItemAlignment.Start;

            toolbar.Orientation = ToolbarHelper.GetToolbarItemsOrientation(imageEditorToolbar.Orientaion);
            // Recursion point: the sub toolbar's own items and their sub toolbars are created
            // here.
            CreateToolbarItems(subToolbar.ToolbarItems.OfType<ImageEditorToolbarItem>().ToList(), iconColor,
                               disabledColor, toolbar);
            // Slider toolbars get no tap handlers because WireEvents checks the items just
            // created.
            WireEvents(toolbar);
            return toolbar;
        }

        /// <summary>
        /// Creates the toolbar item.
        /// </summary>
        /// <param name="iconColor">The icon color.</param>
        /// <param name="disabledColor">The disabled color.</param>
        /// <param name="toolbar">The toolbar.</param>
        /// <param name="editorToolbarItem">The editor toolbar item.</param>
        private void CreateToolbarItem(Color iconColor, Color disabledColor, SfToolbar toolbar, ImageEditorToolbarItem editorToolbarItem)
        {
            // Wraps the descriptor's view in an SfToolbarItem and links both ways: the
            // descriptor's ToolbarItem and the item-to-descriptor map.
            var item = new SfToolbarItem();
            // A View already set on the descriptor is used as given; only missing views are
            // generated.
            if (editorToolbarItem.View == null)
            {
                // Slider names get a slider view; every other name gets an icon.
                bool isHorizontal = imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal;
                switch (editorToolbarItem.Name)
                {
                    case "EffectsSlider":
                    case "ShapeStrokeThicknessSlider":
                    case "PenStrokeThicknessSlider":
                    case "ShapeStrokeOpacitySlider":
                    case "PenStrokeOpacitySlider":
                    case "TextColorOpacitySlider":
                    case "TextBackgroundOpacitySlider":
                        CreateSliderToolbarItem(toolbar, editorToolbarItem, isHorizontal);
                        break;
                    default:
                        CreateIconToolbarItem(iconColor, disabledColor, editorToolbarItem, isHorizontal);
                        break;
                }
            }
            // If no view could be produced, the descriptor gets no SfToolbarItem and stays out of
            // the toolbar and the maps.
            if (editorToolbarItem.View == null)
                return;
            editorToolbarItem.ToolbarItem = item;
            item.View = editorToolbarItem.View;
            item.Name = editorToolbarItem.Name;
            // The view copies the descriptor's enabled and visible flags only here; later changes
            // go through SetToolbarItemEnableState and SetToolbarItemVisibility.
            editorToolbarItem.View.IsEnabled = editorToolbarItem.IsEnabled;
            editorToolbarItem.View.IsVisible = editorToolbarItem.IsVisible;
            toolbar.Items.Add(item);
            // TryAdd keeps the first descriptor if the same item were registered twice.
            toolbarItemsDictionary.TryAdd(item, editorToolbarItem);
        }

        /// <summary>
        /// Creates the icon toolbar item.
        /// </summary>
        /// <param name="iconColor">The icon color.</param>
        /// <param name="disabledColor">The disabled color.</param>
        /// <param name="editorToolbarItem">The editor toolbar item.</param>
        private void CreateIconToolbarItem(Color iconColor, Color disabledColor, ImageEditorToolbarItem editorToolbarItem, bool isHorizontal)
        {
            // Color swatches and opacity icons draw a filled color rather than a vector path, so
            // no path data is looked up for them and path stays null.
            PathF path = null;
            if (editorToolbarItem.Name != "Color" && editorToolbarItem.Name != "PenStrokeOpacity" && editorToolbarItem.Name != "ShapeStrokeOpacity"
                && editorToolbarItem.Name != "TextColorOpacity" && editorToolbarItem.Name != "TextBackgroundOpacity")
                    path = PathBuilder.Build(ToolbarHelper.GetPathData(editorToolbarItem.Name));
            string toolbarText = editorToolbarItem.Text;
            var textStyle = imageEditorInfo.ToolbarSettings.TextStyle;
            // Disabled descriptors are drawn in the disabled color from the start.
            var color = editorToolbarItem.IsEnabled ? iconColor : disabledColor;
            var iconToolbarItem = new IconToolBarItem(path, color, textStyle.TextColor, editorToolbarItem.Name, textStyle, toolbarText);

            // A labelled icon is as wide as its measured text plus 5, but never narrower than the
            // configured icon width: text 40 wide with icons 30 wide gives 45, text 20 wide gives
            // 30.
            if (!string.IsNullOrEmpty(toolbarText) && textStyle != null)
            {
                var padding = 5;
                var fontSize = (float)ImageHelper.GetTextFontSize(textStyle.FontSize, true);
                var newTextStyle = ImageHelper.GetTextStyle(textStyle, fontSize);
                var textWidth = TextMeasurer.CreateTextMeasurer().MeasureText(toolbarText, newTextStyle).Width + padding;
                iconToolbarItem.WidthRequest = textWidth < imageEditorInfo.ToolbarSettings.IconSize.Width
                                                   ? imageEditorInfo.ToolbarSettings.IconSize.Width
                                                   : textWidth;
            }
            else
                iconToolbarItem.WidthRequest = imageEditorInfo.ToolbarSettings.IconSize.Width;
            iconToolbarItem.HeightRequest = imageEditorInfo.ToolbarSettings.IconSize.Height;
            // Separators take dedicated thin sizes; a vertical toolbar swaps width and height so
            // the line runs across the toolbar.
            if (editorToolbarItem.Name == "Separator")
            {
                iconToolbarItem.IsSeparator = true;
                if (imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal)
                {
                    iconToolbarItem.WidthRequest = ToolbarHelper.GetSeparatorWidth();
                    iconToolbarItem.HeightRequest = ToolbarHelper.GetSeparatorHeight(imageEditorInfo.ToolbarSettings.IconSize.Height);
                    iconToolbarItem.IconColor = imageEditorInfo.ToolbarSettings.SeparatorIconColor;
                }
                else
                {
                    iconToolbarItem.HeightRequest = ToolbarHelper.GetSeparatorWidth();
                    iconToolbarItem.WidthRequest = ToolbarHelper.GetSeparatorHeight(imageEditorInfo.ToolbarSettings.IconSize.Height);
                }
            }

            // A descriptor Color marks the icon as a swatch. IsColorIcon keeps settings refreshes
            // from recoloring it and lets ChangeStrokeColor and SetAnnotationColor treat it as a
            // selectable color.
            if (editorToolbarItem.Color != null)
            {
                iconToolbarItem.IconColor = editorToolbarItem.Color;
                iconToolbarItem.IsColorIcon = true;
            }
            switch (editorToolbarItem.Name)
            {
                // Fill and stroke toggles start in the default annotation color;
                // ChangeFillRectColor later paints them with the selected annotation's color.
                case "ShapeFill":
                case "ShapeStroke":
                    iconToolbarItem.IconColor = ImageHelper.GetAnnotationDefaultColor();
                    if(editorToolbarItem.Name == "ShapeStroke")
                        iconToolbarItem.IsShapeStroke = true;
                    break;
                case "PenStrokeOpacity":
                case "ShapeStrokeOpacity":
                case "TextColorOpacity":
                case "TextBackgroundOpacity":
                    // Opacity icons are transparent swatches; SetAnnotationColor skips Transparent
                    // swatches and ChangeStrokeColor skips names containing Opacity, so they never
                    // become the selected color.
                    iconToolbarItem.IconColor = Colors.Transparent;
                    iconToolbarItem.IsColorIcon = true;
                    break;
            }
            editorToolbarItem.View = iconToolbarItem;
        }

        /// <summary>
        /// Creates the slider toolbar item.
        /// </summary>
        /// <param name="toolbar">The tool bar.</param>
        /// <param name="editorToolbarItem">The editor toolbar item.</param>
        private void CreateSliderToolbarItem(SfToolbar toolbar, ImageEditorToolbarItem editorToolbarItem, bool isHorizontal)
        {
            SliderToolBarItem sliderToolbarItem = null;
            // Only one effect slider exists: if the EffectsSlider toolbar already holds one, the
            // method returns before creating another.
            if (editorToolbarItem.Name == "EffectsSlider")
            {
                var effectSliderToolbar = GetToolbar("EffectsSlider");
                var view = effectSliderToolbar?.Items.FirstOrDefault(i => i.View is SliderToolBarItem)?.View;
                if (view is SliderToolBarItem valueSlider)
                {
                    editorToolbarItem.View = sliderToolbarItem;
                    return;
                }
                sliderToolbarItem = new SliderToolBarItem(isHorizontal, imageEditorToolbar.Position, imageEditorInfo.ToolbarSettings.TextStyle.TextColor, imageEditorInfo.IsRTL);
                // The effect slider runs from -1 to 1 starting at 0; ApplyEffect raises the
                // minimum to 0 for Blur, Opacity and Sharpen. Deferred updating is enabled for
                // this slider only.
                sliderToolbarItem.Slider.Minimum = -1;
                sliderToolbarItem.Slider.Maximum = 1;
                sliderToolbarItem.Slider.Value = 0;
                sliderToolbarItem.Slider.EnableDeferredUpdate = true;
                sliderToolbarItem.Slider.DeferredUpdateDelay = 100;
            }
            else if (editorToolbarItem.Name == "ShapeStrokeThicknessSlider" || editorToolbarItem.Name == "PenStrokeThicknessSlider")
            {
                // Stroke thickness runs from 0.1 to 20 starting at 3; OnStrokeThicknessTapped
                // lowers the maximum to 10 for polygons and polylines.
                sliderToolbarItem = new SliderToolBarItem(isHorizontal, imageEditorToolbar.Position, imageEditorInfo.ToolbarSettings.TextStyle.TextColor, imageEditorInfo.IsRTL);
                sliderToolbarItem.Text = SfImageEditorResources.GetLocalizedString("Stroke");
                sliderToolbarItem.Slider.Minimum = 0.1;
                sliderToolbarItem.Slider.Maximum = 20;
                sliderToolbarItem.Slider.Value = 3;
            }
            else
            {
                // Every other slider name is an opacity slider running from 0 to 1 starting fully
                // opaque.
                sliderToolbarItem = new SliderToolBarItem(isHorizontal, imageEditorToolbar.Position, imageEditorInfo.ToolbarSettings.TextStyle.TextColor, imageEditorInfo.IsRTL);
                sliderToolbarItem.Text = SfImageEditorResources.GetLocalizedString("Opacity");
                sliderToolbarItem.Slider.Minimum = 0;
                sliderToolbarItem.Slider.Maximum = 1;
                sliderToolbarItem.Slider.Value = 1;
            }

            // One handler serves every slider; OnSliderValueChanged tells them apart by the
            // toolbar that owns the sender.
            sliderToolbarItem.Slider.ValueChanged += OnSliderValueChanged;
            // In a horizontal layout the hosting toolbar's height is fixed and the slider gets a
            // fixed width; in a vertical one the two axes swap. The slider is made 0.5 smaller
            // than the toolbar on the cross axis.
            double size = ToolbarHelper.GetToolbarSize(imageEditorToolbar, isHorizontal, true, 0);
            double sliderSize = ToolbarHelper.GetSliderWidth();
            if (isHorizontal)
            {
                toolbar.HeightRequest = size;
                sliderToolbarItem.HeightRequest = size - 0.5;
                sliderToolbarItem.WidthRequest = sliderSize;
            }
            else
            {
                toolbar.WidthRequest = size;
                sliderToolbarItem.WidthRequest = size - 0.5;
                sliderToolbarItem.Slider.WidthRequest = size - 0.5;
                sliderToolbarItem.HeightRequest = sliderSize;
            }
            editorToolbarItem.View = sliderToolbarItem;
        }

        /// <summary>
        /// Adds the toolbar layout.
        /// </summary>
        /// <param name="toolbar">The tool bar.</param>
        /// <param name="imageEditorToolbar">The image editor toolbar.</param>
        private void AddToolbarLayout(SfToolbar toolbar, ImageEditorToolbar imageEditorToolbar)
        {
            // Toolbars hosting sliders are left alone because CreateSliderToolbarItem already
            // sized them; every other toolbar gets a fixed cross-axis size. The parameter shadows
            // the field, so size comes from the passed descriptor while orientation is read from
            // the root through this.
            if (toolbar.Name != "EffectsSlider" && toolbar.Name != "ShapeStrokeThickness" && toolbar.Name != "PenStrokeThickness"
                 && toolbar.Name != "PenStrokeOpacity" && toolbar.Name != "ShapeStrokeOpacity"
                && toolbar.Name != "TextColorOpacity"
                && toolbar.Name != "TextBackgroundOpacity")
            {
                var size = ToolbarHelper.GetToolbarSize(imageEditorToolbar, true, false, 0);
                if (this.imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal)
                {
                    toolbar.HeightRequest = size;
                }
                else
                {
                    toolbar.WidthRequest = size;
                }
            }
            // Color toolbars pack their swatches with no gap.
            if (toolbar.Name == "ShapeStrokeColor" || toolbar.Name == "PenStrokeColor"
                || toolbar.Name == "TextColor" || toolbar.Name == "TextBackground")
            {
                toolbar.ItemSpacing = 0;
            }
            
            toolbar.Background = imageEditorInfo.ToolbarSettings.Background;
            // Binds the descriptor to this view; for shared toolbars several descriptors end up
            // pointing at the same view.
            imageEditorToolbar.ToolbarView = toolbar;
            // The first descriptor registered for a toolbar keeps the map entry.
            toolbars.TryAdd(toolbar, imageEditorToolbar);
        }

        /// <summary>
        /// Wires the events.
        /// </summary>
        /// <param name="toolbar">The tool bar.</param>
        private void WireEvents(SfToolbar toolbar)
        {
            // Toolbars containing a slider receive no tap, touch or long-press handlers, so slider
            // interaction never goes through HandleItemTapped.
            if (toolbar.Items != null && toolbar.Items.Any(i => i.View is SliderToolBarItem))
                return;
            toolbar.Tapped += OnToolbarItemTapped;
            toolbar.Touch += OnToolbarItemTouch;
            toolbar.LongPressed += OnToolbarItemLongPressed;
        }

        /// <summary>
        /// Gets the effect value.
        /// </summary>
        /// <returns></returns>
        private double GetEffectValue()
        {
            // With no dictionary, or for None or any effect without an entry, the value is 0
            // through GetValueOrDefault.
            if (effectValue == null)
                return 0;
            return effectValue.GetValueOrDefault(selectedEffect);
        }

        /// <summary>
        /// Loads the effect values.
        /// </summary>
        private void LoadEffectValues()
        {
            // The dictionary is replaced rather than cleared, which discards every stored effect
            // value. All effects start at 0 except Opacity at 1.
            effectValue = new Dictionary<ImageEffect, double>()
            {
                { ImageEffect.Brightness, 0 },
                { ImageEffect.Blur, 0 },
                { ImageEffect.Opacity, 1},
                { ImageEffect.Contrast, 0 },
                { ImageEffect.Saturation, 0 },
                { ImageEffect.Hue, 0 },
                { ImageEffect.Exposure, 0 },
                { ImageEffect.Sharpen, 0}
            };
        }
        #endregion
        #region Event
        /// <summary>
        /// Handles the item tapped event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnToolbarItemTapped(object sender, ToolbarTappedEventArgs e)
        {
            // Touch taps and keyboard Enter (through HandleEnter) share HandleItemTapped.
            HandleItemTapped(e.NewToolbarItem, e.PreviousToolbarItem);
        }

        private void HandleItemTapped(SfToolbarItem tappedItem, SfToolbarItem previousItem)
        {
            // Taps do nothing until SetDependentInterfaces has supplied the action interface.
            if (toolbarActions == null)
                return;
            // applySelection tells SetIconSelection whether the tapped icon ends up highlighted;
            // setSelectedToolbarItem false leaves toolbarItem and icon selection untouched, as
            // swatches, fill/stroke toggles, bold/italic and opacity icons need.
            bool applySelection = false;
            bool setSelectedToolbarItem = true;
            if (tappedItem != null)
            {
                var eventArgs = new ToolbarItemSelectedEventArgs()
                {
                    ToolbarItem = GetImageToolbarItem(tappedItem)
                };
                // A true result from RaiseToolbarItemSelectedEvent ends handling before any
                // action, selection change or keyboard bookkeeping.
                if (imageEditorInfo.RaiseToolbarItemSelectedEvent(eventArgs))
                    return;
                // Null-conditional chain: an unmapped item or one without sub toolbars gives
                // false.
                var hasSubToolbar = GetImageToolbarItem(tappedItem)?.SubToolbars?.Count > 0;
                // Dispatch is purely by item name; a custom item whose name matches one of these
                // cases gets the built-in behavior.
                switch (tappedItem.Name)
                {
                    case "Browse":
                    case "Undo":
                    case "Redo":
                    case "ZoomOut":
                    case "ZoomIn":
                    case "Reset":
                    case "Save":
                    case "SaveEdit":
                        OnHeaderToolbarItemTapped(tappedItem, hasSubToolbar, ref applySelection);
                        break;
                    case "Crop":
                    case "custom":
                    case "original":
                    case "ellipse":
                    case "circle":
                    case "square":
                    case "3:1":
                    case "3:2":
                    case "4:3":
                    case "5:4":
                    case "7:5":
                    case "16:9":
                    case "Rotate":
                    case "FlipHorizontal":
                    case "FlipVertical":
                        OnCropToolbarItemTapped(tappedItem, hasSubToolbar, ref applySelection);
                        break;
                    case "Shape":
                    case "Rectangle":
                    case "Circle":
                    case "Arrow":
                    case "Line":
                    case "Dotted":
                    case "DoubleArrow":
                    case "DottedArrow":
                    case "DottedDoubleArrow":
                    case "Polygon":
                    case "Polyline":
                    case "ShapeStrokeThickness":
                    case "ShapeStrokeColor":
                    case "ShapeFill":
                    case "ShapeStroke":
                        OnShapeToolbarItemTapped(tappedItem, hasSubToolbar, ref applySelection,
                                                 ref setSelectedToolbarItem);
                        break;
                    case "Pen":
                    case "PenStrokeThickness":
                    case "PenStrokeColor":
                        OnPenToolbarItemTapped(tappedItem, hasSubToolbar, ref applySelection);
                        break;
                    // Effects first returns to the main toolbar, clearing other open sub toolbars
                    // and the grid definitions, then opens the effects row; a second tap closes
                    // it.
                    case "Effects":
                        if (hasSubToolbar)
                        {
                            if (!ToolbarHelper.IsIconSelected(tappedItem))
                            {
                                SetMainToolbarVisibility();
                                ShowToolbar(tappedItem);
                                applySelection = true;
                            }
                            else
                            {
                                HideToolbar(tappedItem);
                                ResetSelectedToolbarItem();
                            }
                        }
                        break;
                    case "Blur":
                    case "Contrast":
                    case "Sharpen":
                    case "Brightness":
                    case "Saturation":
                    case "Hue":
                    case "Opacity":
                    case "Exposure":
                        // ApplyEffect returns true only when the effect slider is opened or
                        // switched, so the icon highlight follows the slider.
                        applySelection = ApplyEffect(tappedItem);
                        break;
                    case "Text":
                    case "AddText":
                    case "FontFamily":
                    case "TextAlignment":
                    case "FontAttributes":
                    case "TextColor":
                    case "TextBackground":
                    case "Start":
                    case "Center":
                    case "End":
                    case "DefaultText":
                    case "Handlee":
                    case "Pinyon Script":
                    case "Kaushan Script":
                    case "Boogaloo":
                    case "Bold":
                    case "Italic":
                        OnTextToolbarItemTapped(tappedItem, hasSubToolbar, ref applySelection,
                                                ref setSelectedToolbarItem);
                        break;
                    // Back abandons the pending edit, returns to the main toolbar and hides the
                    // tick view, clearing the unsaved flag in between.
                    case "Back":
                        toolbarActions.CancelEdit();
                        SetMainToolbarVisibility();
                        toolbarActions.HasUnsavedEdits = false;
                        headerActions?.ShowTickView(false);
                        break;
                    // Delete resets the text color and background swatches before deleting, so the
                    // Text toolbar shows no stale colors afterward.
                    case "Delete":
                        headerActions?.ShowTickView(false);
                        SetTextIconRectColor("TextColor");
                        SetTextIconRectColor("TextBackground");
                        toolbarActions.DeleteAnnotaion();
                        SetMainToolbarVisibility();
                        break;
                    // A Color item with sub toolbars opens them; a plain swatch applies its color
                    // and keeps the current selection.
                    case "Color":
                        if (hasSubToolbar)
                        {
                            ShowSubToolbar(tappedItem, out applySelection);
                        }
                        else
                        {
                            SetAnnotationColor(tappedItem);
                            setSelectedToolbarItem = false;
                        }
                        break;
                    // Opacity icons toggle their own IsSelected inside OnOpacityIconTapped, so the
                    // shared selection logic is skipped.
                    case "ShapeStrokeOpacity":
                    case "PenStrokeOpacity":
                    case "TextColorOpacity":
                    case "TextBackgroundOpacity":
                        OnOpacityIconTapped(tappedItem);
                        setSelectedToolbarItem = false;
                        break;
                    // Any other name, custom items included, only toggles its sub toolbars if it
                    // has any.
                    default:
                        if (hasSubToolbar)
                        {
                            if (!ToolbarHelper.IsIconSelected(tappedItem))
                            {
                                ShowToolbar(tappedItem);
                                applySelection = true;
                            }
                            else
                            {
                                HideToolbar(tappedItem);
                                ResetSelectedToolbarItem();
                            }
                        }
                        break;
                }
                // Keyboard state is rebuilt around the tapped item: editor keyboard focus is
                // released, and recording the descriptor as keyboardItem makes the next Tab
                // continue from it.
                ClearKeyboardSelection();
                keyboardItem = toolbarItemsDictionary[tappedItem];
                imageEditorInfo.SetFocus();
                // Items that manage their own selection stop here so the previously selected
                // toolbar item stays selected.
                if (!setSelectedToolbarItem)
                    return;
                toolbarItem = tappedItem;
                // SetIconSelection takes the previous item too, so the earlier highlight can be
                // handled along with the new one.
                ToolbarHelper.SetIconSelection(tappedItem, previousItem, true, applySelection);
            }
        }

        /// <summary>
        /// Sets the color of the text icon rect
        /// </summary>
        /// <param name="toolbarName">The name of the toolbar</param>
        private void SetTextIconRectColor(string toolbarName)
        {
            // Clears the swatch drawn on the Text toolbar's TextColor or TextBackground item by
            // setting it transparent.
            var selectedToolbar = GetToolbar("Text");
            if (selectedToolbar == null)
                return;
            var toolbarItem = selectedToolbar.Items.FirstOrDefault(i => i.Name == toolbarName);
            if (toolbarItem?.View is IconToolBarItem icon)
            {
                icon.SetSelectedColor(Colors.Transparent);
            }
        }

        /// <summary>
        /// Called when [header toolbar item tapped].
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param>
        /// <param name="hasSubToolbar">if set to <c>true</c> [has sub toolbar].</param>
        /// <param name="applySelection">if set to <c>true</c> [apply selection].</param>
        private void OnHeaderToolbarItemTapped(SfToolbarItem toolbarItem, bool hasSubToolbar, ref bool applySelection)
        {
            if (toolbarActions == null)
                return;
            // A header item with sub toolbars only toggles them; the actions below run only for
            // plain items.
            if (hasSubToolbar)
            {
                ShowSubToolbar(toolbarItem, out applySelection);
            }
            else
            {
                switch (toolbarItem.Name)
                {
                    case "Browse":
                        toolbarActions.ShowImagePicker();
                        break;
                    case "Undo":
                        toolbarActions.Undo();
                        break;
                    case "Redo":
                        toolbarActions.Redo();
                        break;
                    case "ZoomOut":
                        // Zoom steps by 0.5 from the current level: at 2.0, ZoomOut asks for 1.5
                        // and ZoomIn for 2.5. EnableDisableZoomIcons disables the icons at the
                        // limits.
                        toolbarActions.ZoomTo(toolbarActions.GetCurrentZoomLevel() - 0.5);
                        break;
                    case "ZoomIn":
                        toolbarActions.ZoomTo(toolbarActions.GetCurrentZoomLevel() + 0.5);
                        break;
                    case "Reset":
                        toolbarActions.Reset();
                        break;
                    case "Save":
                        toolbarActions.Save();
                        break;
                    case "SaveEdit":
                        toolbarActions.SaveEdit();
                        break;
                }
            }
        }

        /// <summary>
        /// Called when [crop toolbar item tapped].
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param>
        /// <param name="hasSubToolbar">if set to <c>true</c> [has sub toolbar].</param>
        /// <param name="applySelection">if set to <c>true</c> [apply selection].</param>
        private void OnCropToolbarItemTapped(SfToolbarItem toolbarItem, bool hasSubToolbar, ref bool applySelection)
        {
            if (toolbarActions == null)
                return;
            switch (toolbarItem.Name)
            {
                // Crop toggles: the first tap returns to the main toolbar and opens the crop sub
                // toolbars; a second tap hides the tick view and closes them.
                case "Crop":
                    if (!ToolbarHelper.IsIconSelected(toolbarItem))
                    {
                        if (hasSubToolbar)
                        {
                            SetMainToolbarVisibility();
                            ShowToolbar(toolbarItem);
                        }
                        applySelection = true;
                    }
                    else
                    {
                        if (hasSubToolbar)
                        {
                            headerActions?.ShowTickView(false);
                            HideToolbar(toolbarItem);
                        }
                        ResetSelectedToolbarItem();
                    }
                    // The editor is remeasured after either branch because GetToolbarSize reports
                    // a larger size while the Crop toolbar is visible.
                    imageEditorInfo.InvalidateMeasure();
                    break;
                case "custom":
                case "original":
                case "ellipse":
                case "circle":
                case "square":
                    // Shape crops map the item name to a crop type through
                    // ToolbarHelper.GetCropType and show the tick view so the crop can be
                    // confirmed.
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        headerActions?.ShowTickView(true);
                        toolbarActions.Crop(ToolbarHelper.GetCropType(toolbarItem.Name));
                        applySelection = true;
                    }
                    break;
                case "3:1":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        headerActions?.ShowTickView(true);
                        // Ratio items pass width and height as a Point; 16:9 becomes Point(16, 9).
                        toolbarActions.Crop(null, null, new Point(3, 1), false);
                        applySelection = true;
                    }
                    break;
                case "3:2":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        headerActions?.ShowTickView(true);
                        toolbarActions.Crop(null, null, new Point(3, 2), false);
                        applySelection = true;
                    }
                    break;
                case "4:3":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        headerActions?.ShowTickView(true);
                        toolbarActions.Crop(null, null, new Point(4, 3), false);
                        applySelection = true;
                    }
                    break;
                case "5:4":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        headerActions?.ShowTickView(true);
                        toolbarActions.Crop(null, null, new Point(5, 4), false);
                        applySelection = true;
                    }
                    break;
                case "7:5":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        headerActions?.ShowTickView(true);
                        toolbarActions.Crop(null, null, new Point(7, 5), false);
                        applySelection = true;
                    }
                    break;
                case "16:9":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        headerActions?.ShowTickView(true);
                        toolbarActions.Crop(null, null, new Point(16, 9), false);
                        applySelection = true;
                    }
                    break;
                case "Rotate":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        // Rotate and flip apply at once and leave applySelection false, so their
                        // icons are not highlighted.
                        toolbarActions.RotateImage();
                    }
                    break;
                case "FlipHorizontal":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        toolbarActions.FlipImage(ImageFlipDirection.Horizontal);
                    }
                    break;
                case "FlipVertical":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        toolbarActions.FlipImage(ImageFlipDirection.Vertical);
                    }
                    break;
            }
        }

        /// <summary>
        /// Called when [shape tool bar item tapped].
        /// </summary>
        /// <param name="toolbarItem">The tool bar item.</param>
        /// <param name="hasSubToolbar">if set to <c>true</c> [has sub tool bar].</param>
        /// <param name="applySelection">if set to <c>true</c> [apply selection].</param>
        private void OnShapeToolbarItemTapped(SfToolbarItem toolbarItem, bool hasSubToolbar, ref bool applySelection, ref bool setSelectedToolbarItem)
        {
            if (toolbarActions == null)
                return;
            switch (toolbarItem.Name)
            {
                // A second tap on Shape returns to the main toolbar instead of hiding only its sub
                // toolbars.
                case "Shape":
                    if (hasSubToolbar)
                    {
                        if (!ToolbarHelper.IsIconSelected(toolbarItem))
                        {
                            ShowToolbar(toolbarItem);
                            applySelection = true;
                        }
                        else
                        {
                            SetMainToolbarVisibility();
                        }
                    }
                    break;
                case "Rectangle":
                case "Circle":
                case "Arrow":
                case "Line":
                case "Dotted":
                case "DoubleArrow":
                case "DottedArrow":
                case "DottedDoubleArrow":
                case "Polygon":
                case "Polyline":
                    // The item name is turned into an AnnotationShape, so shape items must be
                    // named like the enum members.
                    toolbarActions.AddShape(ToolbarHelper.GetAnnotationShape(toolbarItem.Name), null);
                    break;
                case "ShapeStrokeThickness":
                    if (hasSubToolbar)
                    {
                        if (!ToolbarHelper.IsIconSelected(toolbarItem))
                        {
                            // Sibling sub toolbars under ShapeProperty are hidden first, then the
                            // slider is synced to the selected shape before it is shown.
                            HideSubToolbars("ShapeProperty", toolbarItem.Name);
                            OnStrokeThicknessTapped(toolbarItem.Name);
                            ShowToolbar(toolbarItem);
                            applySelection = true;
                        }
                        else
                        {
                            HideToolbar(toolbarItem);
                            ResetSelectedToolbarItem();
                        }
                    }
                    break;
                case "ShapeStrokeColor":
                    if (hasSubToolbar)
                    {
                        if (!ToolbarHelper.IsIconSelected(toolbarItem))
                        {
                            HideSubToolbars("ShapeProperty", toolbarItem.Name);
                            ShowToolbar(toolbarItem);
                            applySelection = true;
                        }
                        else
                        {
                            HideToolbar(toolbarItem);
                            ResetSelectedToolbarItem();
                        }
                    }
                    break;
                case "ShapeFill":
                case "ShapeStroke":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        // IsFilled becomes true for ShapeFill and false for ShapeStroke;
                        // ChangeFillRectSelection then flips the two toggles and enables stroke
                        // thickness only for stroke mode.
                        UpdateSelectedAnnotationProperty(ImageEditorShapeSettings.IsFilledProperty.PropertyName, toolbarItem.Name == "ShapeFill");
                        ChangeFillRectSelection(toolbarItem.Name == "ShapeFill");
                        setSelectedToolbarItem = false;
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Called when [text toolbar item tapped].
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param>
        /// <param name="hasSubToolbar">if set to <c>true</c> [has sub toolbar].</param>
        /// <param name="applySelection">if set to <c>true</c> [apply selection].</param>
        /// <param name="setSelectedToolbarItem">if set to <c>true</c> [set selected toolbar item].</param>
        private void OnTextToolbarItemTapped(SfToolbarItem toolbarItem, bool hasSubToolbar, ref bool applySelection, ref bool setSelectedToolbarItem)
        {
            if (toolbarActions == null)
                return;
            switch (toolbarItem.Name)
            {
                case "Text":
                    if (hasSubToolbar)
                    {
                        if (!ToolbarHelper.IsIconSelected(toolbarItem))
                        {
                            // Opening the Text toolbar disables Delete because no text annotation
                            // is selected yet; UpdateSelectedAnnotation enables it when one is.
                            // applySelection stays false here.
                            SetMainToolbarVisibility();
                            ShowToolbar(toolbarItem);
                            EnableDeleteButton(false);
                        }
                        else
                        {
                            HideToolbar(toolbarItem);
                            ResetSelectedToolbarItem();
                        }
                    }
                    break;
                case "AddText":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        // Adds a text annotation starting from an empty string.
                        toolbarActions.AddText(string.Empty);
                    }
                    break;
                case "FontFamily":
                case "TextAlignment":
                case "FontAttributes":
                case "TextColor":
                    if (hasSubToolbar)
                    {
                        if (!ToolbarHelper.IsIconSelected(toolbarItem))
                        {
                            // Other text sub toolbars are closed only when this one is being
                            // opened.
                            HideSubToolbars("Text", toolbarItem.Name);
                            ShowToolbar(toolbarItem);
                            applySelection = true;
                        }
                        else
                        {
                            HideToolbar(toolbarItem);
                            ResetSelectedToolbarItem();
                        }
                    }
                    break;
                case "TextBackground":
                    if (hasSubToolbar)
                    {
                        // Unlike its siblings, TextBackground closes the other text sub toolbars
                        // before checking its own state, so they close on both taps.
                        HideSubToolbars("Text", toolbarItem.Name);
                        if (!ToolbarHelper.IsIconSelected(toolbarItem))
                        {
                            ShowToolbar(toolbarItem);
                            applySelection = true;
                        }
                        else
                        {
                            HideToolbar(toolbarItem);
                            ResetSelectedToolbarItem();
                        }
                    }
                    break;
                case "Start":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        // Alignment items map to Microsoft.Maui.TextAlignment values and the
                        // matching icon is highlighted alone.
                        UpdateSelectedAnnotationProperty(ImageEditorTextSettings.TextAlignmentProperty.PropertyName, Microsoft.Maui.TextAlignment.Start);
                        SetTextAlignmentSelection(toolbarItem.Name);
                    }
                    break;
                case "Center":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        UpdateSelectedAnnotationProperty(ImageEditorTextSettings.TextAlignmentProperty.PropertyName, Microsoft.Maui.TextAlignment.Center);
                        SetTextAlignmentSelection(toolbarItem.Name);
                    }
                    break;
                case "End":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        UpdateSelectedAnnotationProperty(ImageEditorTextSettings.TextAlignmentProperty.PropertyName, Microsoft.Maui.TextAlignment.End);
                        SetTextAlignmentSelection(toolbarItem.Name);
                    }
                    break;
                case "DefaultText":
                case "Handlee":
                case "Pinyon Script":
                case "Kaushan Script":
                case "Boogaloo":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        // The item name itself becomes the font family, so "Handlee" sets
                        // FontFamily "Handlee"; DefaultText is what FontFamilySelection highlights
                        // for an empty family.
                        UpdateSelectedAnnotationProperty(ImageEditorTextStyle.FontFamilyProperty.PropertyName, toolbarItem.Name);
                        FontFamilySelection(toolbarItem.Name);
                    }
                    break;
                case "Bold":
                case "Italic":
                    if (hasSubToolbar)
                    {
                        ShowSubToolbar(toolbarItem, out applySelection);
                    }
                    else
                    {
                        // Bold and Italic toggle independently and keep the current toolbar
                        // selection.
                        OnTextFontAttributeTapped(toolbarItem);
                        setSelectedToolbarItem = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Called when [pen tool bar item tapped].
        /// </summary>
        /// <param name="toolbarItem">The tool bar item.</param>
        /// <param name="hasSubToolbar">if set to <c>true</c> [has sub tool bar].</param>
        /// <param name="applySelection">if set to <c>true</c> [apply selection].</param>
        private void OnPenToolbarItemTapped(SfToolbarItem toolbarItem, bool hasSubToolbar, ref bool applySelection)
        {
            if (toolbarActions == null)
                return;
            switch (toolbarItem.Name)
            {
                case "Pen":
                    // Pen starts a pen drawing straight away.
                    toolbarActions.AddShape(AnnotationShape.Pen, null);
                    break;
                case "PenStrokeThickness":
                    if (hasSubToolbar)
                    {
                        if (!ToolbarHelper.IsIconSelected(toolbarItem))
                        {
                            // As with shapes, the other Pen sub toolbars close and the thickness
                            // slider is synced before opening.
                            HideSubToolbars("Pen", toolbarItem.Name);
                            OnStrokeThicknessTapped(toolbarItem.Name);
                            ShowToolbar(toolbarItem);
                            applySelection = true;
                        }
                        else
                        {
                            HideToolbar(toolbarItem);
                            ResetSelectedToolbarItem();
                        }
                    }
                    break;
                case "PenStrokeColor":
                    if (hasSubToolbar)
                    {
                        if (!ToolbarHelper.IsIconSelected(toolbarItem))
                        {
                            HideSubToolbars("Pen", toolbarItem.Name);
                            ShowToolbar(toolbarItem);
                            applySelection = true;
                        }
                        else
                        {
                            HideToolbar(toolbarItem);
                            ResetSelectedToolbarItem();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the sub toolbar.
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param>
        /// <param name="applySelection">The apply selection.</param>
        private void ShowSubToolbar(SfToolbarItem toolbarItem, out bool applySelection)
        {
            // Shared toggle: an unselected item opens its sub toolbars and reports applySelection
            // true; a selected one closes them, clears the tracked selection and reports false.
            if (!ToolbarHelper.IsIconSelected(toolbarItem))
            {
                ShowToolbar(toolbarItem);
                applySelection = true;
            }
            else
            {
                HideToolbar(toolbarItem);
                ResetSelectedToolbarItem();
                applySelection = false;
            }
        }

        /// <summary>
        /// Called when [opacity icon tapped].
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param>
        private void OnOpacityIconTapped(SfToolbarItem toolbarItem)
        {
            // Non-icon views are ignored.
            if (toolbarItem.View == null || toolbarItem.View is not IconToolBarItem colorIcon)
                return;
            // The icon's own IsSelected is the open/closed state of its slider toolbar.
            if (colorIcon.IsSelected)
            {
                colorIcon.IsSelected = false;
                HideToolbar(toolbarItem);
            }
            else
            {
                colorIcon.IsSelected = true;
                ShowToolbar(toolbarItem);
                // Without a selected annotation the slider opens at its last value.
                if (selectedAnnotationSettings == null)
                    return;
                var toolbar = GetToolbar(toolbarItem.Name);
                var sliderView = ToolbarHelper.GetSliderToolbar(toolbar);
                if (sliderView != null)
                {
                    // Text color opacity lives in the alpha of TextStyle.TextColor; every other
                    // opacity reads the settings' Opacity.
                    if (toolbarItem.Name == "TextColorOpacity")
                    {
                        var opacity = ((ImageEditorTextSettings)selectedAnnotationSettings).TextStyle.TextColor.Alpha;
                        sliderView.Slider.Value = opacity;
                    }
                    else
                    {
                        sliderView.Slider.Value = selectedAnnotationSettings.Opacity;
                    }
                }
            }
        }

        /// <summary>
        /// Called when [text font attribute tapped].
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param>
        private void OnTextFontAttributeTapped(SfToolbarItem toolbarItem)
        {
            // Rebuilds the combined font attributes from the Bold and Italic icons after flipping
            // the tapped one.
            var toolbar = GetToolbar("FontAttributes");
            if (toolbar == null)
                return;
            FontAttributes? attributes = null;
            foreach (var item in toolbar.Items)
            {
                if (item.View == null || item.View is not IconToolBarItem icon)
                    continue;
                if (item.Name == "Bold")
                {
                    // Only the tapped icon flips; the other keeps its state and still counts
                    // toward the result.
                    icon.IsSelected = item.Name == toolbarItem.Name ? !icon.IsSelected : icon.IsSelected;

                    if (icon.IsSelected)
                        attributes = FontAttributes.Bold;
                }
                else if (item.Name == "Italic")
                {
                    icon.IsSelected = item.Name == toolbarItem.Name ? !icon.IsSelected : icon.IsSelected;

                    // Italic combines with Bold: Bold on and Italic tapped gives Bold | Italic.
                    if (icon.IsSelected)
                        attributes = attributes == null ? FontAttributes.Italic
                                         : attributes.Value | FontAttributes.Italic;
                }
            }
            // With neither icon selected the annotation receives FontAttributes.None.
            UpdateSelectedAnnotationProperty(ImageEditorTextStyle.FontAttributesProperty.PropertyName, attributes != null ? attributes.Value : FontAttributes.None);
        }

        /// <summary>
        /// Called when [stroke thickness tapped].
        /// </summary>
        /// <param name="toolbarName">Name of the toolbar.</param>
        private void OnStrokeThicknessTapped(string toolbarName)
        {
            // Only shape settings carry a stroke thickness; text settings leave the slider
            // untouched.
            if (selectedAnnotationSettings is not ImageEditorShapeSettings shapeEditorSettings)
                return;
            var toolbar = GetToolbar(toolbarName);
            var sliderView = ToolbarHelper.GetSliderToolbar(toolbar);
            if (sliderView != null)
            {
                // The slider starts at the annotation's thickness, and its maximum becomes 10 for
                // polygons and polylines and 20 otherwise.
                sliderView.Slider.Value = shapeEditorSettings.StrokeThickness;
                bool isPolyLineOrPolygon = selectedShape != null && (selectedShape.AnnotationShape == AnnotationShape.Polygon
                || selectedShape.AnnotationShape == AnnotationShape.Polyline);
                if (isPolyLineOrPolygon)
                {
                    sliderView.Slider.Maximum = 10;
                }
                else
                {
                    sliderView.Slider.Maximum = 20;
                }
            }

        }

        /// <summary>
        /// Applies the effect.
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param>
        /// <returns></returns>
        private bool ApplyEffect(SfToolbarItem toolbarItem)
        {
            // Every effect item drives the single shared EffectsSlider; without that toolbar or
            // its slider nothing happens and no selection is applied.
            var toolbar = GetToolbar("EffectsSlider");
            var sliderView = ToolbarHelper.GetSliderToolbar(toolbar);
            if (toolbar == null || sliderView == null)
                return false;

            var newEffect = ToolbarHelper.GetEffect(toolbarItem.Name);
            // Touching an effect counts as an unsaved edit and shows the tick view, even when the
            // tap only closes the slider.
            headerActions?.ShowTickView(true);
            if (toolbarActions != null)
                toolbarActions.HasUnsavedEdits = true;
            // Tapping the active effect again while its slider shows closes the slider and clears
            // the selection.
            if (selectedEffect == newEffect && toolbar.IsVisible)
            {
                SetToolbarVisibility(toolbar, false);
                ResetSelectedToolbarItem();
                return false;
            }
            else
            {
                // Switching effects relabels the slider and restores the stored value for the new
                // effect.
                selectedEffect = newEffect;
                sliderView.Text = SfImageEditorResources.GetLocalizedString(toolbarItem.Name);
                sliderView.Slider.Value = GetEffectValue();
                // canApplyEffect is raised only after the slider has been set back to the stored
                // value.
                toolbarActions?.StartEffect();
                canApplyEffect = true;
                // Blur, Opacity and Sharpen run from 0 to 1; the other effects keep the -1 to 1
                // range.
                switch (selectedEffect)
                {
                    case ImageEffect.Blur:
                    case ImageEffect.Opacity:
                    case ImageEffect.Sharpen:
                        sliderView.Slider.Minimum = 0;
                        break;
                    default:
                        sliderView.Slider.Minimum = -1;
                        break;
                }

                // The slider row is shown only if it is hidden, so switching between effects does
                // not reposition it.
                if (!toolbar.IsVisible)
                    ShowToolbar(toolbarItem);
            }
            return true;
        }

        /// <summary>
        /// Resets the selected toolbar item.
        /// </summary>
        private void ResetSelectedToolbarItem()
        {
            // Clears the highlight of the tracked item before forgetting it.
            if (toolbarItem != null && toolbarItem.View is IconToolBarItem icon)
            {
                icon.IsSelected = false;
            }
            toolbarItem = default;
        }
        #region Annotation Support

        /// <summary>
        /// Shows the filled toolbar.
        /// </summary>
        private void ShowFilledToolbar()
        {
            // Fill and stroke toggles apply only to Rectangle, Circle and Polygon; they are hidden
            // for every other shape and when no shape is selected.
            if(this.selectedShape != null && (this.selectedShape.AnnotationShape == AnnotationShape.Rectangle ||
                this.selectedShape.AnnotationShape == AnnotationShape.Circle || this.selectedShape.AnnotationShape == AnnotationShape.Polygon))
            {
                this.EnableFilledItem(true);
            }
            else
            {
                this.EnableFilledItem(false);
            }
        }

        /// <summary>
        /// Enables the filled item.
        /// </summary>
        /// <param name="isVisible">if set to <c>true</c> [is visible].</param>
        private void EnableFilledItem(bool isVisible)
        {
            var strokeToolbar = this.GetToolbar("ShapeStrokeColor");
            if (strokeToolbar == null)
                return;

            SfToolbarItem shapeFillIcon = strokeToolbar.Items.FirstOrDefault(x => x.Name == "ShapeFill");
            SfToolbarItem shapeStrokeIcon = strokeToolbar.Items.FirstOrDefault(x => x.Name == "ShapeStroke");
            SfToolbarItem separatorIcon = strokeToolbar.Items.FirstOrDefault(x => x.Name == "Separator");
            // Visibility changes only when the fill, stroke and separator items all exist with
            // views.
            if (shapeFillIcon?.View != null && shapeStrokeIcon?.View != null && separatorIcon?.View != null)
            {
                this.SetToolbarItemVisibility(shapeFillIcon, isVisible);
                this.SetToolbarItemVisibility(shapeStrokeIcon, isVisible);
                this.SetToolbarItemVisibility(separatorIcon, isVisible);
            }
        }

        /// <summary>
        /// Changes the fill rect color.
        /// </summary>
        /// <param name="fillColor">Color of the fill.</param>
        private void ChangeFillRectColor(Color fillColor)
        {
            var strokeToolbar = this.GetToolbar("ShapeStrokeColor");
            if (strokeToolbar == null)
                return;
            var shapeFill = strokeToolbar.Items.FirstOrDefault(x => x.Name == "ShapeFill");
            // Fill and stroke toggles both take the annotation color; if the fill toggle is
            // missing, the stroke toggle is not updated either.
            if (shapeFill == null || shapeFill.View == null || shapeFill.View is not IconToolBarItem shapeFillIcon)
                return;
            shapeFillIcon.IconColor = fillColor;

            var shapeStroke = strokeToolbar.Items.FirstOrDefault(x => x.Name == "ShapeStroke");
            if (shapeStroke == null || shapeStroke.View == null || shapeStroke.View is not IconToolBarItem shapeStrokeIcon)
                return;
            shapeStrokeIcon.IconColor = fillColor;

        }

        /// <summary>
        /// Updates the icon rectangle color
        /// </summary>
        /// <param name="color">color of the icon</param>
        /// <param name="toolbarName">name of the icon</param>
        private void UpdateTextIconRectColor(Color color, string toolbarName = null)
        {
            // Paints the chosen color, alpha included, into the Text toolbar item named
            // toolbarName; a null name matches no item.
            var selectedToolbar = GetToolbar("Text");
            if (selectedToolbar == null)
                return;
            var toolbarItem = selectedToolbar.Items.FirstOrDefault(i => i.Name == toolbarName);
            if (toolbarItem?.View is IconToolBarItem icon)
            {
                icon.SetSelectedColor(color);
            }
        }

        /// <summary>
        /// Changes the fill rect selection.
        /// </summary>
        /// <param name="fillSelected">if set to <c>true</c> [fill selected].</param>
        private void ChangeFillRectSelection(bool fillSelected, Color color = null)
        {
            var strokeToolbar = this.GetToolbar("ShapeStrokeColor");
            if (strokeToolbar == null)
                return;
            var shapeFill = strokeToolbar.Items.FirstOrDefault(x => x.Name == "ShapeFill");
            if (shapeFill?.View is IconToolBarItem shapeFillIcon)
            {
                // Exactly one of fill and stroke is highlighted; stroke thickness is enabled only
                // in stroke mode.
                shapeFillIcon.IsSelected = fillSelected;
            }
            var shapeStroke = strokeToolbar.Items.FirstOrDefault(x => x.Name == "ShapeStroke");
            if (shapeStroke?.View is IconToolBarItem shapeStrokeIcon)
            {
                shapeStrokeIcon.IsSelected = !fillSelected;
            }
            EnableStrokeThicknessItem(!fillSelected);

            // With a color given, the matching swatch in ShapeStrokeColor is also highlighted.
            if (color == null)
                return;
            ChangeStrokeColor(color, "ShapeStrokeColor");
        }

        /// <summary>
        /// Changes the color of the stroke.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <param name="toolBarName">Name of the tool bar.</param>
        private void ChangeStrokeColor(Color color, string toolBarName)
        {
            var toolbar = this.GetToolbar(toolBarName);
            if (toolbar == null)
                return;

            // Alpha is forced to 1 because swatches are opaque: a text color red at 0.5 alpha
            // still matches the red swatch.
            color = ImageHelper.GetColorWithAlpha(color, 1);
            foreach (var item in toolbar.Items)
            {
                // Only color swatches take part, and opacity icons are skipped by name.
                if (item.View is not IconToolBarItem icon || !icon.IsColorIcon || item.Name.Contains("Opacity"))
                    continue;
                // Swatches are compared with Equals, so only an exact color match becomes
                // selected; all others are cleared.
                if (icon.IconColor.Equals(color))
                {
                    icon.IsSelected = true;
                    continue;
                }
                icon.IsSelected = false;
            }
            // The Text toolbar's own TextColor or TextBackground item then shows the real color,
            // alpha included, when a text annotation is selected.
            var textToolbar = this.GetToolbar("Text");
            if (textToolbar == null)
                return;
            var textToolbarItem = textToolbar.Items.FirstOrDefault(i => i.Name == toolBarName);
            if(textToolbarItem != null && textToolbarItem.View is IconToolBarItem textToolbarIcon && selectedAnnotationSettings is ImageEditorTextSettings textSettings)
            {
                Color setColor = null;
                if(toolBarName == "TextColor")
                {
                    setColor = textSettings.TextStyle.TextColor;
                }
                else
                {
                    // The background swatch shows the background brush's color with the
                    // annotation's Opacity as alpha.
                    setColor = ImageHelper.GetColorWithAlpha(ImageHelper.BrushToColorConverter(textSettings.Background), textSettings.Opacity);
                }
                textToolbarIcon.SetSelectedColor(setColor);
            }
        }

        /// <summary>
        /// Fonts the family selection.
        /// </summary>
        /// <param name="fontFamily">The font family.</param>
        private void FontFamilySelection(string fontFamily)
        {
            var toolbar = this.GetToolbar("FontFamily");
            if (toolbar == null)
                return;

            foreach (var item in toolbar.Items)
            {
                if (item.View == null || item.View is not IconToolBarItem icon)
                    continue;
                // An empty or null family highlights DefaultText; otherwise only the icon whose
                // name equals the family is selected.
                if (item.Name == fontFamily || (string.IsNullOrEmpty(fontFamily) && item.Name == "DefaultText"))
                {
                    icon.IsSelected = true;
                }
                else
                {
                    icon.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Sets the color of the text alignment.
        /// </summary>
        /// <param name="textAlign">The text align.</param>
        private void SetTextAlignmentSelection(string textAlign)
        {
            var toolbar = GetToolbar("TextAlignment");
            if (toolbar == null)
                return;

            foreach (var item in toolbar.Items)
            {
                if (item.View == null || item.View is not IconToolBarItem icon)
                    continue;
                // Alignment names must match TextAlignment.ToString(), such as "Start", "Center"
                // or "End", to be highlighted.
                if (item.Name == textAlign)
                {
                    icon.IsSelected = true;
                }
                else
                {
                    icon.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Fonts the attributes selection.
        /// </summary>
        /// <param name="fontAttributes">The font attributes.</param>
        private void FontAttributesSelection(FontAttributes? fontAttributes = null)
        {
            var toolbar = GetToolbar("FontAttributes");
            if (toolbar == null)
                return;

            foreach (var item in toolbar.Items)
            {
                if (item.View == null || item.View is not IconToolBarItem icon)
                    continue;
                if (item.Name == "Bold")
                {
                    // A null value clears both icons; Bold | Italic selects both.
                    icon.IsSelected = fontAttributes.HasValue && fontAttributes.Value.HasFlag(FontAttributes.Bold);
                }
                else if (item.Name == "Italic")
                {
                    icon.IsSelected = fontAttributes.HasValue && fontAttributes.Value.HasFlag(FontAttributes.Italic);
                }
            }
        }

        /// <summary>
        /// Enables the stroke thickness item.
        /// </summary>
        /// <param name="isEnable">if set to <c>true</c> [is enable].</param>
        private void EnableStrokeThicknessItem(bool isEnable)
        {
            // Disabled while a shape is filled, since ChangeFillRectSelection passes false in fill
            // mode.
            var strokeThickness = this.GetToolbarItem("ShapeStrokeThickness");
            if (strokeThickness != null)
            {
                SetToolbarItemEnableState(strokeThickness, isEnable);
            }
        }

        /// <summary>
        /// Sets the annotation color.
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param>
        private void SetAnnotationColor(SfToolbarItem toolbarItem)
        {
            // Applies a swatch color to the selected annotation and highlights the matching
            // swatch; a descriptor without a Color does nothing.
            var editorItem = GetImageToolbarItem(toolbarItem);
            var color = editorItem?.Color;
            if (editorItem == null || color == null)
                return;

            SfToolbar colorToolbar = null;
            var name = string.Empty;

            if (this.selectedAnnotationSettings is ImageEditorShapeSettings)
            {
                // Pen annotations use the pen color toolbar; every other shape uses
                // ShapeStrokeColor and also recolors the fill/stroke toggles.
                if (this.selectedShape?.AnnotationShape != AnnotationShape.Pen)
                {
                    colorToolbar = this.GetToolbar("ShapeStrokeColor");
                }
                else
                {
                    colorToolbar = this.GetToolbar("PenStrokeColor");
                }
                name = ImageEditorShapeSettings.ColorProperty.PropertyName;
                ChangeFillRectColor(color);
            }
            else if (this.selectedAnnotationSettings is ImageEditorTextSettings textSetting)
            {
                // For text the tracked toolbar item decides the target, so the swatch works only
                // after TextColor or TextBackground has been opened.
                if (this.toolbarItem == null)
                    return;
                colorToolbar = this.GetToolbar(this.toolbarItem.Name);
                double opacity;
                // The existing alpha is kept: background takes the annotation's Opacity, text
                // color keeps its current TextColor alpha.
                if (this.toolbarItem?.Name == "TextBackground")
                {
                    name = ImageEditorTextSettings.BackgroundProperty.PropertyName;
                    opacity = textSetting.Opacity;
                }
                else
                {
                    name = ImageEditorTextStyle.TextColorProperty.PropertyName;
                    opacity = textSetting.TextStyle.TextColor.Alpha;
                }

                // Picking opaque red while text alpha is 0.4 sets red at alpha 0.4.
                color = ImageHelper.GetColorWithAlpha(color, opacity);
                UpdateTextIconRectColor(color, this.toolbarItem?.Name);
            }


            // With neither shape nor text settings the property name is empty when it is sent.
            this.UpdateSelectedAnnotationProperty(name, color);
            // Matching runs on the opaque color, because swatch colors carry alpha 1.
            color = ImageHelper.GetColorWithAlpha(color, 1);
            if (colorToolbar == null)
                return;
            foreach (var item in colorToolbar.Items)
            {
                // Transparent opacity icons are never matched.
                if (item.View is not IconToolBarItem icon || !icon.IsColorIcon || icon.IconColor == Colors.Transparent)
                    continue;
                icon.IsSelected = icon.IconColor.Equals(color);
            }
        }

        /// <summary>
        /// Updates the selected annotation property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value.</param>
        private void UpdateSelectedAnnotationProperty(string propertyName, object value)
        {
            // Changes go through the selected annotation view; with no annotation selected they
            // are dropped.
            this.selectedShape?.UpdateAnnotationSettingsChange(propertyName, value);
        }

        /// <summary>
        /// Called when [slider value changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnSliderValueChanged(object sender, Syncfusion.Maui.Sliders.SliderValueChangedEventArgs e)
        {
            // The sender is identified by which named toolbar's slider it is; each branch below
            // handles one family of sliders.
            if (ToolbarHelper.GetSliderToolbar(GetToolbar("ShapeStrokeThickness"), sender as Syncfusion.Maui.Sliders.SfSlider) != null
                 || ToolbarHelper.GetSliderToolbar(GetToolbar("PenStrokeThickness"), sender as Syncfusion.Maui.Sliders.SfSlider) != null)
            {
                this.UpdateSelectedAnnotationProperty(ImageEditorShapeSettings.StrokeThicknessProperty.PropertyName, e.NewValue);
            }
            else if (ToolbarHelper.GetSliderToolbar(GetToolbar("EffectsSlider"), sender as Syncfusion.Maui.Sliders.SfSlider) != null)
            {
                // Effect values reach the editor only once ApplyEffect has started an effect; the
                // value is stored either way.
                if (canApplyEffect)
                {
                    toolbarActions?.ApplyEffect(selectedEffect, e.NewValue);
                }
                if (effectValue != null)
                {
                    // Only effects already in the dictionary are stored, so None never gains an
                    // entry.
                    if (effectValue.ContainsKey(selectedEffect))
                    {
                        effectValue[selectedEffect] = e.NewValue;
                    }
                }
            }
            else if (ToolbarHelper.GetSliderToolbar(GetToolbar("ShapeStrokeOpacity"), sender as Syncfusion.Maui.Sliders.SfSlider) != null
                     || ToolbarHelper.GetSliderToolbar(GetToolbar("PenStrokeOpacity"), sender as Syncfusion.Maui.Sliders.SfSlider) != null)
            {
                this.UpdateSelectedAnnotationProperty(ImageEditorAnnotationSettings.OpacityProperty.PropertyName, e.NewValue);
            }
            else if (ToolbarHelper.GetSliderToolbar(GetToolbar("TextColorOpacity"), sender as Syncfusion.Maui.Sliders.SfSlider) != null)
            {
                // Text color opacity rewrites the alpha of TextStyle.TextColor and repaints the
                // TextColor swatch on the Text toolbar.
                if (this.selectedAnnotationSettings is ImageEditorTextSettings textSettings)
                {
                    Color color = ImageHelper.GetColorWithAlpha(textSettings.TextStyle.TextColor, e.NewValue);
                    this.UpdateSelectedAnnotationProperty(ImageEditorTextStyle.TextColorProperty.PropertyName, color);
                    var toolBar = GetToolbar("Text");
                    if (toolBar == null)
                        return;
                    var textColorItem = toolBar.Items.FirstOrDefault(i => i.Name == "TextColor");
                    if (textColorItem?.View is IconToolBarItem icon)
                    {
                        icon.SetSelectedColor(color);
                    }
                }
            }
            else if (ToolbarHelper.GetSliderToolbar(GetToolbar("TextBackgroundOpacity"), sender as Syncfusion.Maui.Sliders.SfSlider) != null)
            {
                // Background opacity is the annotation's Opacity; the swatch combines the
                // background brush color with the new value.
                this.UpdateSelectedAnnotationProperty(ImageEditorAnnotationSettings.OpacityProperty.PropertyName, e.NewValue);
                var toolBar = GetToolbar("Text");
                if (toolBar == null)
                    return;
                var textBackgroundItem = toolBar.Items.FirstOrDefault(i => i.Name == "TextBackground");
                if (textBackgroundItem?.View is IconToolBarItem icon && selectedAnnotationSettings is ImageEditorTextSettings textSettings)
                {
                    Color color = ImageHelper.GetColorWithAlpha(ImageHelper.BrushToColorConverter(textSettings.Background), e.NewValue);
                    icon.SetSelectedColor(color);
                }
            }
        }
        #endregion
        #endregion
        #region Private Methods
        /// <summary>
        /// Hides all toolbar.
        /// </summary>
        private void HideAllToolbar()
        {
            // Hides every registered toolbar, then clears grid definitions, effect state and
            // selection through ResetLayout.
            foreach (var toolbar in toolbars.Keys)
            {
                SetToolbarVisibility(toolbar, false);
            }
            ResetLayout();
        }

        /// <summary>
        /// Sets the main toolbar visibility.
        /// </summary>
        private void SetMainToolbarVisibility()
        {
            // Only the non-group layout has a MainToolbar, so in group mode this returns without
            // changing anything.
            if (!toolbars.Keys.Any(i => i.Name == "MainToolbar"))
                return;
            foreach (var toolbar in toolbars.Keys)
            {
                if (toolbar.Name == "MainToolbar")
                {
                    // The main toolbar's icons and all nested sub toolbar icons are unselected
                    // before it is shown again; every other toolbar is hidden.
                    ResetItemSelection(toolbar);
                    SetToolbarVisibility(toolbar, true);
                }
                else
                    SetToolbarVisibility(toolbar, false);
            }
            ResetLayout();
        }

        /// <summary>
        /// Resets the layout.
        /// </summary>
        private void ResetLayout()
        {
            // Clearing definitions drops the rows or columns ShowToolbar built;
            // CreateGroupToolbarItems' definitions are cleared too. The effect is set to None and
            // the stored effect values return to defaults.
            RowDefinitions.Clear();
            ColumnDefinitions.Clear();
            selectedEffect = ImageEffect.None;
            this.LoadEffectValues();
            this.ResetSelectedToolbarItem();
        }

        /// <summary>
        /// Sets the toolbar visibility.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="isVisible">if set to <c>true</c> [is visible].</param>
        private void SetToolbarVisibility(string name, bool isVisible = true)
        {
            // A name with no registered toolbar is ignored.
            var toolbar = this.GetToolbar(name);
            if (toolbar != null)
                SetToolbarVisibility(toolbar, isVisible);
        }

        /// <summary>
        /// Hides the sub toolbars.
        /// </summary>
        /// <param name="toolbarName">The toolbar name.</param>
        /// <param name="currentToolbar">The current toolbar.</param>
        private void HideSubToolbars(string toolbarName, string currentToolbar)
        {
            // Closes every sub toolbar opened from items of the named toolbar except the one named
            // currentToolbar.
            var toolbar = GetToolbar(toolbarName);
            if (toolbar == null)
                return;
            foreach (var item in toolbar.Items)
            {
                var editorItem = GetImageToolbarItem(item);
                // Items without sub toolbars have nothing to close.
                if (editorItem?.SubToolbars == null || editorItem.SubToolbars.Count <= 0)
                    continue;
                this.HideSubToolbar(currentToolbar, editorItem);
            }
        }

        /// <summary>
        /// Hides the sub toolbar.
        /// </summary>
        /// <param name="currentToolbar">The current toolbar.</param>
        /// <param name="toolbarItem">The toolbar item.</param>
        private void HideSubToolbar(string currentToolbar, ImageEditorToolbarItem toolbarItem)
        {
            foreach (var subtoolbar in toolbarItem.SubToolbars)
            {
                // The sub toolbar named currentToolbar stays visible; all others close.
                if (subtoolbar.Name != currentToolbar)
                    SetToolbarVisibility(subtoolbar.ToolbarView, false);

                if (subtoolbar.ToolbarItems != null && subtoolbar.ToolbarItems.Count > 0)
                {
                    var toolbarItems = subtoolbar.ToolbarItems.OfType<ImageEditorToolbarItem>();
                    foreach (var subtoolbarItem in toolbarItems)
                    {
                        // Nested levels close the same way, and opacity icons are unselected so
                        // their sliders read as closed.
                        HideSubToolbar(currentToolbar, subtoolbarItem);
                        if(subtoolbarItem.Name.Contains("Opacity") && subtoolbarItem.View is IconToolBarItem icon)
                        {
                            icon.IsSelected = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows the toolbar.
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param>
        private void ShowToolbar(SfToolbarItem toolbarItem)
        {
            // The tapped item is located by searching each registered toolbar's Items, which still
            // finds items shown in a split custom layout.
            var toolbar = toolbars.Keys.FirstOrDefault(t => t.Items.Contains(toolbarItem));
            int row, column;
            // For a split toolbar the grid position is read from its custom layout, because the
            // logical toolbar itself is not in the grid.
            if (toolbar != null && customLayouts.ContainsKey(toolbar))
            {
                row = Grid.GetRow(customLayouts[toolbar]);
                column = Grid.GetColumn(customLayouts[toolbar]);
            }
            else
            {
                row = Grid.GetRow(toolbar);
                column = Grid.GetColumn(toolbar);
            }
            var editorItem = GetImageToolbarItem(toolbarItem);
            if (toolbar == null || editorItem == null)
                return;
            // Only visible children count when deciding whether the stored row or column is still
            // valid.
            List<IView> childern = Children.Where(c => ((View)c).IsVisible).ToList();
            if (imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal)
            {
                // A row beyond the number of visible children is treated as row 0: a toolbar left
                // at row 3 with two visible children restarts at 0.
                if (row > 0 && !(childern.Count > row))
                {
                    row = 0;
                }
            }
            else
            {
                if (column > 0 && !(childern.Count > column))
                {
                    column = 0;
                }
            }
            // By default sub toolbars go in the next row or column after their parent; an overlay
            // hides the parent and reuses its slot.
            var defaultDefinition = row;
            var defaultColumn = column;
            if (editorItem.SubToolbarOverlay)
            {
                this.SetToolbarVisibility(toolbar, false);
            }
            else
            {
                defaultDefinition++;
                defaultColumn++;
            }
            if (imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal)
            {
                // Horizontal sub toolbars span every column, at least one.
                var columnCount = Math.Max(1, ColumnDefinitions.Count);

                // At Start, sub toolbars stack after the parent: a parent in row 0 with two sub
                // toolbars puts them in rows 1 and 2.
                if (imageEditorToolbar.Position == ToolbarPosition.Start)
                {
                    foreach (var subtoolbar in editorItem.SubToolbars)
                    {
                        Grid.SetRow(subtoolbar.ToolbarView, defaultDefinition);
                        Grid.SetColumn(subtoolbar.ToolbarView, 0);
                        Grid.SetColumnSpan(subtoolbar.ToolbarView, columnCount);
                        defaultDefinition++;
                    }
                }
                else
                {
                    // At End, each sub toolbar goes in row 0 and the already visible children move
                    // down by the number of sub toolbars: one sub toolbar moves a main toolbar
                    // from row 0 to row 1.
                    defaultDefinition = 0;
                    foreach (var subtoolbar in editorItem.SubToolbars)
                    {
                        Grid.SetRow(subtoolbar.ToolbarView, 0);
                        Grid.SetColumn(subtoolbar.ToolbarView, 0);
                        Grid.SetColumnSpan(subtoolbar.ToolbarView, columnCount);
                        defaultDefinition++;
                    }
                    // The sub toolbars are not visible yet, so they are not shifted with the
                    // others.
                    childern = Children.Where(c => ((View)c).IsVisible).ToList();
                    foreach (var child in childern)
                    {
                        Grid.SetRow((BindableObject)child, Grid.GetRow((BindableObject)child) + defaultDefinition);
                    }
                }
            }
            else
            {
                // Vertical layouts mirror the horizontal logic with columns, each sub toolbar
                // spanning every row.
                var rowCount = Math.Max(1, RowDefinitions.Count);

                if (imageEditorToolbar.Position == ToolbarPosition.Start)
                {
                    foreach (var subtoolbar in editorItem.SubToolbars)
                    {
                        Grid.SetRow(subtoolbar.ToolbarView, 0);
                        Grid.SetColumn(subtoolbar.ToolbarView, defaultColumn);
                        Grid.SetRowSpan(subtoolbar.ToolbarView, rowCount);
                        defaultColumn++;
                    }
                }
                else
                {
                    defaultColumn = 0;
                    foreach (var subtoolbar in editorItem.SubToolbars)
                    {
                        Grid.SetRow(subtoolbar.ToolbarView, 0);
                        Grid.SetColumn(subtoolbar.ToolbarView, defaultColumn);
                        Grid.SetRowSpan(subtoolbar.ToolbarView, rowCount);
                        defaultColumn++;
                    }
                    childern = Children.Where(c => ((View)c).IsVisible).ToList();
                    foreach (var child in childern)
                    {
                        Grid.SetColumn((BindableObject)child, Grid.GetColumn((BindableObject)child) + defaultColumn);
                    }
                }
            }
            // Sub toolbars become visible only after placement, which the End-position shift
            // relies on.
            foreach (var subtoolbar in editorItem.SubToolbars)
            {
                this.SetToolbarVisibility(subtoolbar.ToolbarView, true);
            }
            // Row (or column) definitions are rebuilt to match the number of visible children, one
            // per child, whenever the counts differ.
            var childernCount = Children.Where(c => ((View)c).IsVisible).Count();

            if (imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal)
            {
                if (childernCount != RowDefinitions.Count)
                {
                    RowDefinitions.Clear();
                    for (var i = 0; i < childernCount; i++)
                    {
                        RowDefinitions.Add(new RowDefinition());
                    }
                }
            }
            else
            {
                if (childernCount != ColumnDefinitions.Count)
                {
                    ColumnDefinitions.Clear();
                    for (var i = 0; i < childernCount; i++)
                    {
                        ColumnDefinitions.Add(new ColumnDefinition());
                    }
                }
            }
        }

        /// <summary>
        /// Sets the toolbar visibility.
        /// </summary>
        /// <param name="toobar">The `SfToolbar`.</param>
        private void SetToolbarVisibility(View toobar, bool isVisible)
        {
            // Redirects logical toolbars to their custom layout and keeps the toolbar's descriptor
            // in step; other views simply change IsVisible.
            if (toobar == null)
                return;
            // A split toolbar hides or shows its layout, and the logical toolbar's own flag
            // follows so descriptor state matches.
            if (customLayouts != null && toobar is SfToolbar core && customLayouts.ContainsKey(core))
            {
                customLayouts.TryGetValue(core, out var customLayout);
                if (customLayout != null)
                {
                    customLayout.IsVisible = isVisible;
                    this.SetToolbarViewVisibility(core, null, isVisible);
                }
            }
            else
            {
                if (toobar is SfToolbar sfToolbar)
                    SetToolbarViewVisibility(sfToolbar, null, isVisible);
                else
                    toobar.IsVisible = isVisible;
            }
        }

        /// <summary>
        /// Hides the toolbar.
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param>
        private void HideToolbar(SfToolbarItem toolbarItem)
        {
            // Reverses ShowToolbar: closes the item's sub toolbars and any nested ones, restores
            // an overlaid parent and pulls rows or columns back.
            var toolbar = toolbars.Keys.FirstOrDefault(t => t.Items.Contains(toolbarItem));
            var row = Grid.GetRow(toolbar);
            var column = Grid.GetColumn(toolbar);
            var editorItem = GetImageToolbarItem(toolbarItem);
            if (toolbar == null || editorItem == null)
                return;
            var defaultRow = row;
            var defaultColumn = column;
            // An overlay had hidden the parent, so the parent is shown again here.
            if (editorItem.SubToolbarOverlay)
            {
                this.SetToolbarVisibility(toolbar, true);
            }
            else
            {
                defaultRow--;
                defaultColumn--;
            }

            // Each sub toolbar closes together with everything opened beneath it; the empty name
            // keeps none open.
            foreach (var subtoolbar in editorItem.SubToolbars)
            {
                this.SetToolbarVisibility(subtoolbar.ToolbarView, false);
                if (subtoolbar.ToolbarItems != null && subtoolbar.ToolbarItems.Count > 0)
                {
                    var toolbarItems = subtoolbar.ToolbarItems.OfType<ImageEditorToolbarItem>();
                    foreach (var subtoolbarItem in toolbarItems)
                    {
                        this.HideSubToolbar(string.Empty, subtoolbarItem);
                    }
                }
            }
            var childern = Children.Where(c => ((View)c).IsVisible).ToList();
            // At End the visible children move back up or left by the number of sub toolbars,
            // clamped at 0: a main toolbar at row 1 after one sub toolbar returns to row 0.
            if (imageEditorToolbar.Position == ToolbarPosition.End)
            {
                foreach (var child in childern)
                {
                    if (imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal)
                    {
                        Grid.SetRow((BindableObject)child, Math.Max(0, Grid.GetRow((BindableObject)child) - editorItem.SubToolbars.Count));
                    }
                    else
                    {
                        Grid.SetColumn((BindableObject)child, Math.Max(0, Grid.GetColumn((BindableObject)child) - editorItem.SubToolbars.Count));
                    }
                }
            }

            // Definitions are rebuilt to one per remaining visible child.
            if (imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal)
            {
                if (childern.Count != RowDefinitions.Count)
                {
                    RowDefinitions.Clear();
                    for (var i = 0; i < childern.Count; i++)
                    {
                        RowDefinitions.Add(new RowDefinition());
                    }
                }
            }
            else
            {
                if (childern.Count != ColumnDefinitions.Count)
                {
                    ColumnDefinitions.Clear();
                    for (var i = 0; i < childern.Count; i++)
                    {
                        ColumnDefinitions.Add(new ColumnDefinition());
                    }
                }
            }

            // The parent item's icon is unselected by name.
            var item = GetToolbarItem(editorItem.Name);
            if (item?.View is IconToolBarItem iconToolBarItem)
            {
                iconToolBarItem.IsSelected = false;
            }
        }

        private void OnToolbarItemLongPressed(object sender, ToolbarLongPressEventArgs e)
        {
            // Long press shows the same tooltip as hover, for items with a view.
            if (e.ToolbarItem?.View == null)
                return;
            ShowTooltip(e.ToolbarItem, e.ToolbarItem.Name);
        }

        #region Tooltip

        /// <summary>
        /// Removes the hover.
        /// </summary>
        private void RemoveHover()
        {
            // Hover, tooltip and the keyboard highlight are all cleared together, so pointer and
            // keyboard never show highlights at once.
            imageEditorInfo.HideTooltip();
            if (hoveredToolbarItem != null)
            {
                hoveredToolbarItem.IsHovered = false;
                hoveredToolbarItem = null;
            }
            ToolbarHelper.SetIconKeyboardState(keyboardItem, false);
        }

        /// <summary>
        /// Removes the ripple effect.
        /// </summary>
        private void RemoveRippleEffect()
        {
            if (rippleAppliedItem != null)
            {
                rippleAppliedItem.RemoveEffect();
                rippleAppliedItem = null;
            }
        }

        /// <summary>
        /// Called when [item touch].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnToolbarItemTouch(object sender, ToolbarTouchEventArgs e)
        {
            // Any touch first clears hover and keyboard highlight.
            RemoveHover();

            if (e.ToolbarItem != null && e.ToolbarItem.View is IconToolBarItem icon)
            {
                // Only one ripple is kept: a different icon's ripple is removed before a new one
                // starts.
                if (rippleAppliedItem != null && icon != rippleAppliedItem)
                {
                    rippleAppliedItem.RemoveEffect();
                }

                // Disabled icons get neither ripple nor hover, but still show a tooltip on enter
                // or press.
                if (icon.IsEnabled)
                {
                    rippleAppliedItem = icon.ApplyEffect(e);
                }
                if (e.PointerAction == PointerActions.Entered || e.PointerAction == PointerActions.Pressed)
                {
                    if (icon.IsEnabled)
                    {
                        icon.IsHovered = true;
                        hoveredToolbarItem = icon;
                    }
                    ShowTooltip(e.ToolbarItem, e.ToolbarItem.Name);
                }
                else if (e.PointerAction == PointerActions.Exited)
                {
                    icon.IsHovered = false;
                }
            }
            else if (e.ToolbarItem != null && e.ToolbarItem.View != null
                && (e.PointerAction == PointerActions.Entered || e.PointerAction == PointerActions.Pressed))
            {
                ShowTooltip(e.ToolbarItem, e.ToolbarItem.Name);
            }
            else
            {
                // Touches without an item clear the ripple.
                RemoveRippleEffect();
            }
        }

        /// <summary>
        /// Shows the tooltip.
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param>
        /// <param name="name">The name.</param>
        private void ShowTooltip(SfToolbarItem toolbarItem, string name)
        {
            var editorToolbarItem = GetImageToolbarItem(toolbarItem);
            // Tooltips appear only for mapped items whose descriptor has ShowTooltip set and which
            // have a view.
            if (editorToolbarItem == null || !editorToolbarItem.ShowTooltip || toolbarItem.View == null)
                return;
            var view = toolbarItem.View;
            double xPosition = 0, yPosition = 0;

            // The icon position is accumulated up the parent chain into layout coordinates.
            this.GetIconPosition(view, ref xPosition, ref yPosition);

            // Without helper text the item name is shown.
            string text = ToolbarHelper.GetTooltipText(name);
            if (string.IsNullOrEmpty(text))
                text = name;
            var isHorizontal = imageEditorToolbar.Orientaion == ToolbarOrientation.Horizontal;
            TooltipPosition position;

            Rect rect;
            // At Start the tooltip points away from the edge: below horizontal toolbars (with the
            // rectangle 10 taller than the icon) and to the right of vertical ones. At End it goes
            // above or to the left.
            if (imageEditorToolbar.Position == ToolbarPosition.Start)
            {
                rect = new Rect()
                {
                    X = xPosition,
                    Y = yPosition,
                    Width = view.Width,
                    Height = isHorizontal ? view.Height * 0.8 : view.Height
                };
                rect.Height = isHorizontal ? view.Height + 10 : view.Height;
                position = isHorizontal ? TooltipPosition.Bottom : TooltipPosition.Right;
            }
            else
            {
                rect = new Rect()
                {
                    X = xPosition,
                    Y = yPosition,
                    Width = view.Width,
                    Height = view.Height
                };
                position = isHorizontal ? TooltipPosition.Top : TooltipPosition.Left;
            }

            // When the icon's grandparent is a ScrollView, its scroll offset along the toolbar
            // axis is subtracted so the tooltip follows the scrolled icon.
            var scrollView = view.Parent.Parent as ScrollView;
            if (scrollView != null)
            {
                if (isHorizontal)
                {
                    rect.X -= scrollView.ScrollX;
                }
                else
                {
                    rect.Y -= scrollView.ScrollY;
                }
            }
            imageEditorInfo.ShowTooltip(text, rect, position);
        }

        /// <summary>
        /// Gets the views position.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="xPosition">The x position.</param>
        /// <param name="yPosition">The y position.</param>
        private void GetIconPosition(View view, ref double xPosition, ref double yPosition)
        {
            // Adds each view's X and Y and walks up to the ToolbarLayout, whose own offset is
            // included, or to a view with no parent. An icon at X 40 inside a toolbar at X 100
            // gives 140 plus the layout's X.
            xPosition += view.X;
            yPosition += view.Y;
            if (view is ToolbarLayout || view?.Parent == null)
                return;
            if (view.Parent is View parentView)
            {
                this.GetIconPosition(parentView, ref xPosition, ref yPosition);
            }
        }
        #endregion
        #region Header Support

        /// <summary>
        /// Enables the delete button.
        /// </summary>
        /// <param name="isEnable">The is enable.</param>
        private void EnableDeleteButton(bool isEnable)
        {
            // Delete lives on the Text toolbar; its enabled state follows whether a text
            // annotation is selected.
            var toolbar = GetToolbar("Text");
            if (toolbar == null)
                return;
            var deleteToolbarItem = toolbar.Items.FirstOrDefault(i => i.Name == "Delete");
            SetToolbarItemEnableState(deleteToolbarItem, isEnable);
        }
        #endregion
        #region Helper Methods

        /// <summary>
        /// Gets the toolbar.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private SfToolbar GetToolbar(string name)
        {
            // First registered toolbar with this Name, or null; sub toolbars are named after the
            // item that opens them.
            return toolbars.Keys.FirstOrDefault(c => c.Name == name);
        }

        /// <summary>
        /// Gets the image toolbar item.
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param>
        /// <returns></returns>
        private ImageEditorToolbarItem GetImageToolbarItem(SfToolbarItem toolbarItem, string name = null)
        {
            // A given item wins over the name; the name is used only when the item is null.
            if (toolbarItem != null)
            {
                toolbarItemsDictionary.TryGetValue(toolbarItem, out ImageEditorToolbarItem editorToolbar);
                return editorToolbar;
            }
            if (!string.IsNullOrEmpty(name))
            {
                toolbarItem = GetToolbarItem(name);
                if (toolbarItem != null)
                {
                    return this.GetImageToolbarItem(toolbarItem);
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the toolbar item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private SfToolbarItem GetToolbarItem(string name)
        {
            // First registered item with this name, or null.
            return toolbarItemsDictionary.Keys.FirstOrDefault(i => i.Name == name);
        }

        /// <summary>
        /// Sets the header icons visibility.
        /// </summary>
        /// <param name="isTickVisible">The is tick visible.</param>
        private void SetHeaderIconsVisibility(bool isTickVisible)
        {
            // Applies only to layouts containing SaveEdit. Showing the tick hides every item
            // except SaveEdit; hiding it restores all items and hides SaveEdit.
            var saveEditItem = this.GetToolbarItem("SaveEdit");
            if (saveEditItem == null)
                return;
            // Restoring goes through SetToolbarItemVisibility, so items whose descriptor is
            // invisible stay hidden.
            foreach (var toolbar in toolbars.Keys)
            {
                foreach (var item in toolbar.Items)
                {
                    if (item.View != null)
                    {
                        if (isTickVisible)
                        {
                            SetToolbarItemVisibility(item, false);
                        }
                        else
                        {
                            SetToolbarItemVisibility(item, true);
                        }
                    }
                }
            }

            if (saveEditItem.View != null)
            {
                if (isTickVisible)
                {
                    // SaveEdit's descriptor is forced visible when the tick is shown; otherwise
                    // SetToolbarItemVisibility would keep it hidden.
                    var editorItem = GetImageToolbarItem(saveEditItem);
                    if (editorItem != null && !editorItem.IsVisible)
                        editorItem.IsVisible = true;
                }
                this.SetToolbarItemVisibility(saveEditItem, isTickVisible);
            }
        }

        /// <summary>
        /// Resets the annotation selection.
        /// </summary>
        private void ResetAnnotationSelection()
        {
            // Unselects icons on the toolbar that belongs to the previous annotation: Pen,
            // ShapeProperty or Text.
            if (this.selectedShape == null)
                return;
            SfToolbar toolbar;
            if (this.selectedShape?.AnnotationShape == AnnotationShape.Pen)
            {
                toolbar = GetToolbar("Pen");
            }
            else if (this.selectedAnnotationSettings is ImageEditorShapeSettings)
            {
                toolbar = GetToolbar("ShapeProperty");
            }
            else
            {
                toolbar = GetToolbar("Text");
            }
            if (toolbar == null)
                return;
            this.ResetItemSelection(toolbar);
        }

        /// <summary>
        /// Resets the item selection.
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        private void ResetItemSelection(SfToolbar toolbar)
        {
            // Clears every icon on the toolbar and, recursively, on every sub toolbar reachable
            // from its items.
            foreach (var item in toolbar.Items)
            {
                if (item.View is IconToolBarItem icon)
                {
                    icon.IsSelected = false;
                }
                var editorToolbarItem = this.GetImageToolbarItem(item);
                if (editorToolbarItem?.SubToolbars != null && editorToolbarItem.SubToolbars.Count > 0)
                {
                    this.UnSelectSubToolbarItems(editorToolbarItem);
                }
            }
        }

        /// <summary>
        /// Unselects the sub toolbar items.
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param>
        private void UnSelectSubToolbarItems(ImageEditorToolbarItem toolbarItem)
        {
            // Walks all nested sub toolbars below the item and unselects their icons.
            foreach (var subtoolbar in toolbarItem.SubToolbars)
            {
                var toolbarItems = subtoolbar.ToolbarItems.OfType<ImageEditorToolbarItem>();
                foreach (var subtoolbarItem in toolbarItems)
                {
                    if (subtoolbarItem.View is IconToolBarItem icon)
                    {
                        icon.IsSelected = false;
                    }
                    if (subtoolbarItem.SubToolbars != null && subtoolbarItem.SubToolbars.Count > 0)
                    {
                        UnSelectSubToolbarItems(subtoolbarItem);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the state of the toolbar item enable.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="enable">The enable.</param>
        private void SetToolbarItemEnableState(SfToolbarItem item, bool enable)
        {
            // The icon state and the descriptor's IsEnabled change together, because keyboard
            // navigation reads the descriptor's flag.
            ToolbarHelper.ChangeToolbarIconState(item, enable, imageEditorInfo.ToolbarSettings);
            var imageToolbarItem = GetImageToolbarItem(item);
            if (imageToolbarItem != null)
                imageToolbarItem.IsEnabled = enable;
        }

        /// <summary>
        /// Sets the toolbar item visibility.
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param>
        /// <param name="isVisible">if set to <c>true</c> [is visible].</param>
        private void SetToolbarItemVisibility(SfToolbarItem toolbarItem, bool isVisible)
        {
            // A hidden descriptor keeps the view hidden whatever isVisible asks.
            var imageToolbarItem = this.GetImageToolbarItem(toolbarItem);
            if (toolbarItem.View != null && imageToolbarItem != null)
                toolbarItem.View.IsVisible = imageToolbarItem.IsVisible ? isVisible : false;
        }

        /// <summary>
        /// Sets the toolbar view visibility.
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        /// <param name="editorToolbar">The editor toolbar.</param>
        /// <param name="isVisible">if set to <c>true</c> [is visible].</param>
        private void SetToolbarViewVisibility(SfToolbar toolbar, ImageEditorToolbar editorToolbar, bool isVisible)
        {
            // The descriptor is looked up when not passed; the root descriptor, whose ToolbarView
            // is this layout, keeps its own visibility.
            toolbar.IsVisible = isVisible;
            if (editorToolbar == null && toolbars.ContainsKey(toolbar))
                editorToolbar = toolbars[toolbar];
            if (editorToolbar != null && editorToolbar.ToolbarView is not ToolbarLayout)
                editorToolbar.IsVisible = isVisible;
        }

        /// <summary>
        /// Gets the keyboard item from group.
        /// </summary>
        /// <returns></returns>
        private ImageEditorToolbarItem GetKeyboardItemFromGroup(bool isShiftKeyPressed)
        {
            // Group-mode keyboard walk: groups and their items in order, both reversed while Shift
            // is held.
            var items = imageEditorToolbar.ToolbarItems.OfType<ImageEditorToolbarGroupItem>();
            if (isShiftKeyPressed)
                items = items.Reverse();
            var isNextItem = false;
            ImageEditorToolbarItem selectedItem = null;
            foreach (var group in items)
            {
                // GetRange copies the list, so reversing it leaves the group's item order
                // untouched.
                var groupItems = group.Items.GetRange(0, group.Items.Count);
                if (isShiftKeyPressed)
                    groupItems.Reverse();
                foreach (var item in groupItems)
                {
                    // Separators and items with hidden or disabled views are skipped.
                    if (item.Name == "Separator" || (item.View != null && (!item.View.IsVisible || !item.View.IsEnabled)))
                        continue;
                    // With nothing highlighted, the first eligible item is chosen.
                    if (keyboardItem == null)
                    {
                        selectedItem = item;
                        break;
                    }
                    // The current item is passed over, and the next eligible one, possibly in a
                    // later group, is returned.
                    if (keyboardItem == item)
                    {
                        isNextItem = true;
                        continue;
                    }

                    if (isNextItem)
                    {
                        selectedItem = item;
                        break;
                    }
                }
                // Null when the current item was the last eligible one, which hands focus back to
                // the editor.
                if (selectedItem != null)
                    break;
            }
            return selectedItem;
        }

        /// <summary>
        /// Gets the footer keyboard item.
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        /// <param name="currentSelectedItem">The current selected item.</param>
        /// <param name="isShiftkeyPressed">if set to <c>true</c> [is shiftkey pressed].</param>
        /// <returns></returns>
        private ImageEditorToolbarItem GetFooterKeyboardItem(IView toolbar, ref ImageEditorToolbarItem currentSelectedItem, bool isShiftkeyPressed)
        {
            // Returns the next keyboard item inside one visible toolbar, or null to let the caller
            // try the next toolbar.
            var isNextItem = false;
            ImageEditorToolbarItem selectedItem = null;
            // With no current item (cleared by an earlier toolbar in the caller's loop), the first
            // or last eligible item here is returned.
            if (currentSelectedItem == null)
            {
                selectedItem = GetFirstOrLastItem(toolbar, isShiftkeyPressed, selectedItem);
            }
            else
            {
                // The toolbar owning the highlighted item is found by comparing views.
                var currentToolbar = this.toolbars.FirstOrDefault(t => t.Key.Items.Any(i => i.View == this.keyboardItem?.View));
                var presentToolbar = toolbar as SfToolbar;
                // Any toolbar other than the owner returns null so the caller moves on; a custom
                // layout is matched through its logical toolbar.
                if (presentToolbar != null)
                {
                    if (currentToolbar.Key != presentToolbar)
                        return null;
                }
                else
                {
                    ToolbarCustomLayout customLayout = toolbar as ToolbarCustomLayout;
                    if (customLayout != null)
                    {
                        if (currentToolbar.Key != this.customLayouts.FirstOrDefault(v => v.Value == customLayout).Key)
                            return null;
                    }
                }
                var presentToolbarValue = currentToolbar.Value;
                if (presentToolbarValue != null)
                {
                    // The owner's items are copied before reversing for Shift.
                    var indexItemList = presentToolbarValue.ToolbarItems.GetRange(0, presentToolbarValue.ToolbarItems.Count).ToList();
                    if (isShiftkeyPressed)
                        indexItemList.Reverse();
                    foreach (ImageEditorToolbarItem item in indexItemList)
                    {
                        if (item.Name == "Separator" || (item.View != null && (!item.View.IsVisible || !item.View.IsEnabled)))
                            continue;
                        // Finding the current item clears the caller's reference through ref; if
                        // it was the last eligible item here, the caller's next toolbar starts
                        // from its first item.
                        if (currentSelectedItem == item)
                        {
                            currentSelectedItem = null;
                            isNextItem = true;
                            continue;
                        }
                        if (isNextItem)
                        {
                            selectedItem = item;
                            break;
                        }
                    }
                }
            }
            return selectedItem;
        }

        /// <summary>
        /// Gets the first or last item.
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        /// <param name="isShiftkeyPressed">if set to <c>true</c> [is shiftkey pressed].</param>
        /// <param name="currentItem">The current item.</param>
        /// <returns></returns>
        private ImageEditorToolbarItem GetFirstOrLastItem(IView toolbar, bool isShiftkeyPressed, ImageEditorToolbarItem currentItem)
        {
            // Picks the first eligible descriptor, or the last with Shift, from a plain toolbar or
            // from the logical toolbar behind a custom layout; currentItem is returned unchanged
            // when none qualifies.
            var sfToolbar = toolbar as SfToolbar;
            if (sfToolbar != null)
            {
                if (toolbars.ContainsKey(sfToolbar))
                {
                    var imageToolbar = toolbars[sfToolbar];
                    var nextItem = isShiftkeyPressed ? imageToolbar.ToolbarItems.LastOrDefault(i => i is ImageEditorToolbarItem && i.IsVisible && i.IsEnabled)
                                    : imageToolbar.ToolbarItems.FirstOrDefault(i => i is ImageEditorToolbarItem && i.IsVisible && i.IsEnabled);
                    var editorToolbarItem = nextItem as ImageEditorToolbarItem;
                    if (editorToolbarItem != null)
                        currentItem = editorToolbarItem;
                }
            }
            else
            {
                ToolbarCustomLayout customLayout = toolbar as ToolbarCustomLayout;
                if (customLayout != null)
                {
                    if (customLayouts.ContainsValue(customLayout))
                    {
                        var sfCoretoolbar = this.customLayouts.FirstOrDefault(v => v.Value == customLayout).Key;
                        if (sfCoretoolbar != null)
                        {
                            if (toolbars.ContainsKey(sfCoretoolbar))
                            {
                                var imageToolbar = toolbars[sfCoretoolbar];
                                var nextItem = isShiftkeyPressed ? imageToolbar.ToolbarItems.LastOrDefault(i => i is ImageEditorToolbarItem && i.IsVisible && i.IsEnabled)
                                                : imageToolbar.ToolbarItems.FirstOrDefault(i => i is ImageEditorToolbarItem && i.IsVisible && i.IsEnabled);
                                var editorToolbarItem = nextItem as ImageEditorToolbarItem;
                                if (editorToolbarItem != null)
                                    currentItem = editorToolbarItem;
                            }
                        }
                    }
                }
            }
            return currentItem;
        }

        /// <summary>
        /// Gets the visible toolbars.
        /// </summary>
        /// <returns></returns>
        private List<View> GetVisibleToolbars(bool isShiftKeyPressed)
        {
            // Visible children in the order ToolbarHelper.ChangeVisibleChildrenOrder gives for the
            // orientation and Shift state.
            var toolbarsView = this.Children.Where(c => ((View)c).IsVisible).ToList().OfType<View>();
            return ToolbarHelper.ChangeVisibleChildrenOrder(toolbarsView.ToList(), isShiftKeyPressed, imageEditorToolbar.Orientaion);
        }

        /// <summary>
        /// Checks the state of the selected keyboard item.
        /// </summary>
        private void CheckSelectedKeyboardItemState()
        {
            // Forgets the keyboard item when its toolbar, or the custom layout showing it, has
            // been hidden, so navigation restarts from the first visible item.
            var keyboardItemToolbar = this.toolbars.FirstOrDefault(t => t.Key.Items.Any(i => i.View == this.keyboardItem?.View));
            if (keyboardItemToolbar.Key != null)
            {
                if (customLayouts.ContainsKey(keyboardItemToolbar.Key))
                {
                    var keyboardItemCustomLayout = customLayouts[keyboardItemToolbar.Key];
                    if (!keyboardItemCustomLayout.IsVisible)
                    {
                        ToolbarHelper.SetIconKeyboardState(keyboardItem, false);
                        keyboardItem = null;
                    }
                }
                else
                {
                    if (!keyboardItemToolbar.Key.IsVisible)
                    {
                        ToolbarHelper.SetIconKeyboardState(keyboardItem, false);
                        keyboardItem = null;
                    }
                }
            }
        }
        /// <summary>
        /// Clears the keyboard selection.
        /// </summary>
        private void ClearKeyboardSelection()
        {
            // A tap takes focus back from the editor while this layout keeps keyboard navigation.
            imageEditorInfo.SetKeyboardFocus(false);
            hasKeyboardFocus = true;
        }
        #endregion
        #endregion
        #region ToolbarLayout Action
        /// <summary>
        /// The tick view is the SaveEdit item shown alone; see SetHeaderIconsVisibility.
        /// </summary>
        void IHeaderToolbarActions.ShowTickView(bool isShow)
        {
            this.SetHeaderIconsVisibility(isShow);
        }

        /// <summary>
        /// The named item may be absent here; callers use ContainsToolbarItem to choose this layout
        /// or the header.
        /// </summary>
        void IHeaderToolbarActions.EnableUndoRedo(bool isEnable, string name)
        {
            var item = this.GetToolbarItem(name);
            this.SetToolbarItemEnableState(item, isEnable);
        }

        void IHeaderToolbarActions.EnableReset(bool isEnable)
        {
            var item = this.GetToolbarItem("Reset");
            this.SetToolbarItemEnableState(item, isEnable);
        }

        /// <summary>
        /// Updates zoom and reset icons after a zoom change; nothing happens without actions or
        /// either zoom item.
        /// </summary>
        void IHeaderToolbarActions.EnableDisableZoomIcons()
        {
            if (this.toolbarActions == null)
                return;
            var zoomLevel = this.toolbarActions.GetCurrentZoomLevel();
            var zoomOut = this.GetToolbarItem("ZoomOut");
            var zoomIn = this.GetToolbarItem("ZoomIn");
            if (zoomOut == null || zoomIn == null)
                return;
            // ZoomOut is enabled only above level 1 and ZoomIn only below MaximumZoomLevel: at 1
            // ZoomOut is disabled, at the maximum ZoomIn is.
            this.SetToolbarItemEnableState(zoomOut, zoomLevel > 1);
            this.SetToolbarItemEnableState(zoomIn, zoomLevel < imageEditorInfo.MaximumZoomLevel);
            // Zooming past the editor's ZoomLevel enables Reset; otherwise Reset follows
            // GetUndoStackStatus.
            if (zoomLevel > imageEditorInfo.ZoomLevel)
            {
                ((IHeaderToolbarActions)this).EnableReset(true);
            }
            else
            {
                var status = this.toolbarActions.GetUndoStackStatus();
                ((IHeaderToolbarActions)this).EnableReset(status);
            }
        }

        /// <summary>
        /// Enables this layout's Reset item if it has one, otherwise forwards to the header layout.
        /// </summary>
        void IToolbarLayoutActions.EnableReset(bool isEnable)
        {
            if (((IToolbarLayoutActions)this).ContainsToolbarItem("Reset"))
            {
                ((IHeaderToolbarActions)this).EnableReset(isEnable);
            }
            else
            {
                this.headerActions?.EnableReset(isEnable);
            }
        }

        /// <summary>
        /// Same routing as EnableReset, for the named undo or redo item.
        /// </summary>
        void IToolbarLayoutActions.EnableUndoRedo(bool isEnable, string name)
        {
            if (((IToolbarLayoutActions)this).ContainsToolbarItem(name))
            {
                ((IHeaderToolbarActions)this).EnableUndoRedo(isEnable, name);
            }
            else
            {
                this.headerActions?.EnableUndoRedo(isEnable, name);
            }
        }

        /// <summary>
        /// Size reported to the editor for this toolbar area; while the Crop sub toolbar is visible
        /// the crop sub toolbars are included.
        /// </summary>
        double IToolbarLayoutActions.GetToolbarSize()
        {
            var toolbar = this.GetToolbar("Crop");
            if (toolbar != null && toolbar.IsVisible)
            {
                var editorToolbarItem = this.GetImageToolbarItem(null, "Crop");
                if (editorToolbarItem != null && editorToolbarItem.SubToolbars != null)
                {
                    double size = 0;
                    foreach (var editorToolbar in editorToolbarItem.SubToolbars)
                    {
                        size += ToolbarHelper.GetToolbarSize(editorToolbar, false, false, rowColumnSpacing);
                    }
                    // Non-overlay crop rows add to the main size; an overlay replaces it. With a
                    // main size of 50 and two crop rows of 50 each, that gives 150 or 100.
                    return editorToolbarItem.SubToolbarOverlay ? size : ToolbarHelper.GetToolbarSize(this.imageEditorToolbar, false, false, rowColumnSpacing) + size;
                }
            }
            return ToolbarHelper.GetToolbarSize(this.imageEditorToolbar, false, false, rowColumnSpacing);
        }

        /// <summary>
        /// After a save, unsaved flags, effect application, the tick view and the selection are
        /// cleared; flips and rotations also return to the main toolbar.
        /// </summary>
        void IToolbarLayoutActions.SaveEditActions(ToolbarAction? editorAction)
        {
            if (this.toolbarActions != null)
            {
                this.toolbarActions.HasUnsavedDrawnAnnotations = false;
                toolbarActions.HasUnsavedEdits = false;
            }
            canApplyEffect = false;
            this.headerActions?.ShowTickView(false);
            this.ResetSelectedToolbarItem();
            if (editorAction == ToolbarAction.Flip || editorAction == ToolbarAction.Rotate)
            {
                this.SetMainToolbarVisibility();
            }
        }

        /// <summary>
        /// Full reset: main toolbar, no tick, effect state and stored values back to defaults, and
        /// no selection, hover or ripple.
        /// </summary>
        void IToolbarLayoutActions.Reset()
        {
            this.SetMainToolbarVisibility();
            this.headerActions?.ShowTickView(false);
            this.selectedEffect = ImageEffect.None;
            this.canApplyEffect = false;
            this.LoadEffectValues();
            this.ResetSelectedToolbarItem();
            this.RemoveHover();
            this.RemoveRippleEffect();
        }

        /// <summary>
        /// Canceling flip or rotate changes nothing here; other cancels hide the tick, clear the
        /// selection and clear the editor selection.
        /// </summary>
        void IToolbarLayoutActions.CancelEditActions(ToolbarAction? editorAction)
        {
            if (editorAction == ToolbarAction.Flip || editorAction == ToolbarAction.Rotate)
                return;
            this.headerActions?.ShowTickView(false);
            this.ResetSelectedToolbarItem();
            this.toolbarActions?.ClearSelection();
        }

        /// <summary>
        /// True when an item with this name was created in this layout.
        /// </summary>
        bool IToolbarLayoutActions.ContainsToolbarItem(string name)
        {
            return this.toolbarItemsDictionary?.Keys.Any(i => i.Name == name) ?? false;
        }

        void IToolbarLayoutActions.UpdateSelectedAnnotation(IAnnotationView selectedShape, ImageEditorAnnotationSettings annotationSettings)
        {
            // Must run before selectedShape is replaced, because it picks the toolbar to clear
            // from the previous annotation.
            this.ResetAnnotationSelection();
            this.selectedShape = selectedShape;
            this.selectedAnnotationSettings = annotationSettings;
            this.ResetSelectedToolbarItem();
            // Deselection hides the tick view, clears the text swatches and returns to the main
            // toolbar.
            if (annotationSettings == null)
            {
                this.headerActions?.ShowTickView(false);
                this.SetTextIconRectColor("TextColor");
                this.SetTextIconRectColor("TextBackground");
                this.SetMainToolbarVisibility();
            }
            else
            {
                if (this.toolbarActions != null)
                {
                    this.toolbarActions.HasUnsavedEdits = true;
                }
                this.headerActions?.ShowTickView(true);
                // A selection marks unsaved edits, shows the tick and hides every toolbar, which
                // also resets grid definitions and effect state, before the matching toolbar is
                // shown.
                this.HideAllToolbar();

                if (annotationSettings is ImageEditorShapeSettings shapeSettings)
                {
                    if (selectedShape != null && selectedShape.AnnotationShape != AnnotationShape.Pen)
                    {
                        // The item is found by the shape enum's name, so AnnotationShape.Rectangle
                        // opens the Rectangle item's ShapeProperty sub toolbar.
                        var item = GetToolbarItem(selectedShape.AnnotationShape.ToString());
                        if (item != null)
                        {
                            this.ShowToolbar(item);
                        }
                        // Fill/stroke toggles, swatch highlight, toggle colors and toggle
                        // visibility are synced to the shape.
                        this.ChangeFillRectSelection(shapeSettings.IsFilled, shapeSettings.Color);
                        this.ChangeFillRectColor(shapeSettings.Color);
                        this.ShowFilledToolbar();
                    }
                    else
                    {
                        // Pen annotations show the Pen toolbar and highlight their stroke color.
                        this.SetToolbarVisibility("Pen");
                        this.ChangeStrokeColor(shapeSettings.Color, "PenStrokeColor");
                    }
                }
                else if (annotationSettings is ImageEditorTextSettings textSettings)
                {
                    // Text annotations show the Text toolbar and sync font family, alignment,
                    // attributes and both color swatches.
                    SetToolbarVisibility("Text");
                    this.FontFamilySelection(textSettings.TextStyle.FontFamily);
                    this.SetTextAlignmentSelection(textSettings.TextAlignment.ToString());
                    this.FontAttributesSelection(textSettings.TextStyle.FontAttributes);
                    this.ChangeStrokeColor(textSettings.TextStyle.TextColor, "TextColor");
                    this.ChangeStrokeColor(ImageHelper.BrushToColorConverter(textSettings.Background), "TextBackground");
                    // Delete is enabled now that a text annotation exists.
                    this.EnableDeleteButton(true);
                }
            }
        }

        /// <summary>
        /// Must be called before interaction; until then taps do nothing and the header is not
        /// updated.
        /// </summary>
        void IToolbarLayoutActions.SetDependentInterfaces(IToolbarActions toolbarActions, IHeaderToolbarActions headerToolbarActions)
        {
            this.toolbarActions = toolbarActions;
            this.headerActions = headerToolbarActions;
        }

        ImageEditorToolbar IToolbarLayoutActions.GetImageEditorToolbar()
        {
            return imageEditorToolbar;
        }

        void IToolbarLayoutActions.EnableDisableHeaderZoomIcons()
        {
            headerActions?.EnableDisableZoomIcons();
        }

        /// <summary>
        /// Focus moving elsewhere drops the keyboard highlight.
        /// </summary>
        void IToolbarLayoutActions.SetKeyboardFocus(bool isFocus)
        {
            this.hasKeyboardFocus = isFocus;
            ToolbarHelper.SetIconKeyboardState(this.keyboardItem, false);
            this.keyboardItem = null;
        }

        /// <summary>
        /// Enter taps the keyboard item; false lets the editor handle the key.
        /// </summary>
        bool IToolbarLayoutActions.HandleEnter()
        {
            if (this.hasKeyboardFocus == false || this.keyboardItem == null)
            {
                return false;
            }
            // While a text annotation's editor has focus, Enter belongs to the text.
            var textAnnotation = this.selectedShape as TextView;
            if (textAnnotation != null && textAnnotation.Content.IsFocused)
                return false;
            // Reverse lookup from descriptor to its SfToolbarItem; hidden or disabled items do not
            // react.
            var selectedKeyboardItem = this.toolbarItemsDictionary.FirstOrDefault(i => i.Value == this.keyboardItem).Key;
            if (selectedKeyboardItem?.View == null || !selectedKeyboardItem.View.IsVisible || !(selectedKeyboardItem.View.IsEnabled))
            {
                return false;
            }
            // Replays the keyboard item as a tap, with the tracked item as the previous one.
            this.HandleItemTapped(selectedKeyboardItem, this.toolbarItem);
            return true;
        }

        /// <summary>
        /// Restores keyboard ownership and drops the highlight, so the next Tab starts from the
        /// first item.
        /// </summary>
        void IToolbarLayoutActions.ResetFocus()
        {
            this.hasKeyboardFocus = true;
            ToolbarHelper.SetIconKeyboardState(this.keyboardItem, false);
            this.keyboardItem = null;
        }

        /// <summary>
        /// Moves the keyboard highlight; false means there is no next item and the editor takes
        /// focus.
        /// </summary>
        bool IToolbarLayoutActions.SetKeyboardSelectedItem(bool isShiftKeyPressed)
        {
            if (this.hasKeyboardFocus == false)
                return false;
            ImageEditorToolbarItem selectedItem = null;
            // Group mode walks the groups; otherwise the visible toolbars are scanned in order.
            if (imageEditorToolbar.ToolbarItems.OfType<ImageEditorToolbarGroupItem>().Any())
            {
                selectedItem = this.GetKeyboardItemFromGroup(isShiftKeyPressed);
            }
            else
            {
                List<View> visibleToolbars = this.GetVisibleToolbars(isShiftKeyPressed);
                // A keyboard item whose toolbar is hidden is dropped first.
                if (keyboardItem != null)
                {
                    this.CheckSelectedKeyboardItemState();
                }
                if (visibleToolbars != null)
                {
                    var currentItem = keyboardItem;
                    foreach (var toolbar in visibleToolbars)
                    {
                        // currentItem is shared by ref across toolbars: once the current item is
                        // passed in its toolbar, the next toolbar returns its first eligible item.
                        selectedItem = this.GetFooterKeyboardItem(toolbar, ref currentItem, isShiftKeyPressed);
                        if (selectedItem != null)
                            break;
                    }
                }
            }
            // The old highlight is removed whether or not a new item is found.
            ToolbarHelper.SetIconKeyboardState(this.keyboardItem, false);
            if (selectedItem != null)
            {
                keyboardItem = selectedItem;
                ToolbarHelper.SetIconKeyboardState(this.keyboardItem, true);
                return true;
            }
            else
            {
                // Past the last item, focus returns to the editor and this layout stops handling
                // Tab until focus comes back.
                imageEditorInfo.SetKeyboardFocus(true);
                hasKeyboardFocus = false;
                return false;
            }
        }

        /// <summary>
        /// Applies one toolbar settings change by property name; an empty name refreshes
        /// everything.
        /// </summary>
        void IToolbarLayoutActions.UpdateToolbarSettingsChange(string name)
        {
            if (name == "Background")
            {
                UpdateToolbarBackground();
            }
            else if (name == "IconColor")
            {
                foreach (var item in this.toolbarItemsDictionary)
                {
                    IconToolBarItem icon = item.Key.View as IconToolBarItem;
                    if (icon != null)
                    {
                        // Only enabled non-swatch icons take the new icon color; disabled ones
                        // keep the disabled color.
                        if (!icon.IsColorIcon && icon.IsEnabled)
                        {
                            icon.IconColor = imageEditorInfo.ToolbarSettings.IconColor;
                            icon.InvalidateDrawable();
                        }
                    }
                }
            }
            else if (name == "TextColor")
            {
                foreach (var item in this.toolbarItemsDictionary)
                {
                    IconToolBarItem icon = item.Key.View as IconToolBarItem;
                    if (icon != null)
                    {
                        // Text color applies to every icon label and slider label.
                        icon.TextStyle.TextColor = imageEditorInfo.ToolbarSettings.TextStyle.TextColor;
                        icon.InvalidateDrawable();
                    }
                    else
                    {
                        if (item.Key.View is SliderToolBarItem slider)
                        {
                            slider.TextColor = imageEditorInfo.ToolbarSettings.TextStyle.TextColor;
                            slider.InvalidateDrawable();
                        }
                    }
                }
            }
            else if (name == "FontSize")
            {
                foreach (var item in this.toolbarItemsDictionary)
                {
                    IconToolBarItem icon = item.Key.View as IconToolBarItem;
                    if (icon != null)
                    {
                        icon.TextStyle.FontSize = imageEditorInfo.ToolbarSettings.TextStyle.FontSize;
                        icon.InvalidateDrawable();
                    }
                }
            }
            else if (name == "FontAttributes")
            {
                foreach (var item in this.toolbarItemsDictionary)
                {
                    IconToolBarItem icon = item.Key.View as IconToolBarItem;
                    if (icon != null)
                    {
                        icon.TextStyle.FontAttributes = imageEditorInfo.ToolbarSettings.TextStyle.FontAttributes;
                        icon.InvalidateDrawable();
                    }
                }
            }
            else if (name == "FontFamily")
            {
                foreach (var item in this.toolbarItemsDictionary)
                {
                    IconToolBarItem icon = item.Key.View as IconToolBarItem;
                    if (icon != null)
                    {
                        icon.TextStyle.FontFamily = imageEditorInfo.ToolbarSettings.TextStyle.FontFamily;
                        icon.InvalidateDrawable();
                    }
                }
            }
            else if (name == "DisabledColor")
            {
                foreach (var item in this.toolbarItemsDictionary)
                {
                    IconToolBarItem icon = item.Key.View as IconToolBarItem;
                    if (icon != null)
                    {
                        // Only currently disabled icons take the new disabled color.
                        if (!icon.IsEnabled)
                        {
                            icon.IconColor = imageEditorInfo.ToolbarSettings.DisabledColor;
                            icon.InvalidateDrawable();
                        }
                    }
                }
            }
            else if (name == "Stroke")
            {
                // Stroke colors the grid background seen between toolbars.
                this.Background = imageEditorInfo.ToolbarSettings.Stroke;
            }
            else if (string.IsNullOrEmpty(name))
            {
                // A full refresh repaints stroke, toolbar backgrounds, icon colors by enabled
                // state and label colors; swatches keep their colors.
                this.Background = imageEditorInfo.ToolbarSettings.Stroke;
                UpdateToolbarBackground();
                foreach (var item in this.toolbarItemsDictionary)
                {
                    IconToolBarItem icon = item.Key.View as IconToolBarItem;
                    if (icon != null)
                    {
                        if (!icon.IsColorIcon)
                        {
                            icon.IconColor = icon.IsEnabled ? imageEditorInfo.ToolbarSettings.IconColor : imageEditorInfo.ToolbarSettings.DisabledColor;
                            icon.TextColor = imageEditorInfo.ToolbarSettings.TextStyle.TextColor;
                            icon.InvalidateDrawable();
                        }
                        else
                        {
                            if (item.Key.View is SliderToolBarItem slider)
                            {
                                slider.TextColor = imageEditorInfo.ToolbarSettings.TextStyle.TextColor;
                                slider.InvalidateDrawable();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Both plain toolbars and custom layouts take the toolbar background.
        /// </summary>
        private void UpdateToolbarBackground()
        {
            foreach (var toolbar in this.toolbars)
            {
                toolbar.Key.Background = imageEditorInfo.ToolbarSettings.Background;
            }
            foreach (var layout in customLayouts)
            {
                layout.Value.Background = imageEditorInfo.ToolbarSettings.Background;
            }
        }

        #endregion
    }
}
