/*
 * Builds the image editor's toolbars, lays them out around the image, and supplies the lookups
 * they need: item names become localized labels and tooltips, effect and crop enums, and alignment
 * and orientation values. InitializeToolbarItems creates a header and a footer toolbar.
 * AddItemsToToolbar fills them from named lists read through GetToolbarNameList, and the footer's
 * Crop and Shape items get nested sub-toolbars built here, down to slider sub-toolbars for stroke
 * thickness and opacity. SetToolbarEnumItems and CreateColorPalettes then adjust that tree from
 * the toolbar settings. At layout time GetImageBounds subtracts each toolbar's size from the
 * available area to get the image rectangle. ArrangeToolbar then places toolbars one at a time
 * around it, carrying running x and y offsets between calls by reference.
 */
using System.Collections;
using Syncfusion.Maui.Core.Internals;
namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Class that holds helper methods for toolbar and toolbar items in the <see cref="SfImageEditor"/>.
    /// </summary>
    internal static partial class ToolbarHelper
    {
        #region Methods

        /// <summary>
        /// Enables or disables the item's view and picks the settings' IconColor or DisabledColor
        /// to match; a null item or an item without a view is left unchanged. Only views that are
        /// IconToolBarItem receive the color, so any other view type changes its enabled state
        /// alone.
        /// </summary>
        internal static void ChangeToolbarIconState(SfToolbarItem item, bool enable, ImageEditorToolbarSettings settings)
        {
            if (item == null || item.View == null)
                return;
            item.View.IsEnabled = enable;
            var color = enable ? settings.IconColor : settings.DisabledColor;
            if (item.View is IconToolBarItem iconToolBarItem)
            {
                iconToolBarItem.IconColor = color;
            }
        }

        /// <summary>
        /// Fills the whole dirty rect with the selection color between SaveState and RestoreState,
        /// so the fill color does not carry into later drawing. Square items get a fixed corner
        /// radius of 4. Otherwise the radius is the rect's center x: for a rect starting at x 0 and
        /// 40 wide that is 20, half the width, which rounds it into a pill or circle.
        /// </summary>
        internal static void DrawSelection(ICanvas canvas, RectF dirtyRect, bool isSquare, Color iconSelectionColor)
        {
            canvas.SaveState();
            var x = isSquare ? 4f : dirtyRect.Center.X;
            canvas.FillColor = iconSelectionColor;
            canvas.FillRoundedRectangle(dirtyRect, x);

            canvas.RestoreState();
        }

        /// <summary>
        /// Maps an effect item name to its ImageEffect by exact, case-sensitive match; any other
        /// name, including null, falls to the discard and gives ImageEffect.None.
        /// </summary>
        internal static ImageEffect GetEffect(string name)
        {
            return name switch
            {
                "Blur" => ImageEffect.Blur,
                "Contrast" => ImageEffect.Contrast,
                "Sharpen" => ImageEffect.Sharpen,
                "Brightness" => ImageEffect.Brightness,
                "Saturation" => ImageEffect.Saturation,
                "Hue" => ImageEffect.Hue,
                "Opacity" => ImageEffect.Opacity,
                "Exposure" => ImageEffect.Exposure,
                _ => ImageEffect.None
            };
        }

        /// <summary>
        /// Uses the same radius rule as DrawSelection, filled with the hover color: 4 for square
        /// items, otherwise the rect's center x.
        /// </summary>
        internal static void DrawHover(ICanvas canvas, RectF dirtyRect, bool isSquare, Color hoverColor)
        {
            canvas.SaveState();
            canvas.FillColor = hoverColor;

            var radius = isSquare ? 4f : dirtyRect.Center.X;
            canvas.FillRoundedRectangle(dirtyRect, radius);
            canvas.RestoreState();
        }

        /// <summary>
        /// Draws a 2-unit outline in the selection color and then fills a smaller rounded rect with
        /// the hover color inside that outline, all inside one saved canvas state.
        /// </summary>
        internal static void DrawKeyboardFocus(ICanvas canvas, RectF dirtyRect, bool isSquare, Color hoverColor, Color selectionColor)
        {
            canvas.SaveState();

            //selection
            var inset = 2f;
            // The outline rect is shrunk by the inset and placed at (1, 1), so the 2-unit stroke,
            // which straddles the path, stays inside the drawn area. X and Y are assigned rather
            // than offset, so the outline lands at the same spot whatever X and Y the caller
            // passed. For a 40 by 40 rect the outline path is (1, 1, 38, 38).
            dirtyRect.Width -= inset;
            dirtyRect.Height -= inset;
            dirtyRect.X = inset / 2f;
            dirtyRect.Y = inset / 2f;
            canvas.StrokeSize = inset;
            canvas.StrokeColor = selectionColor;
            canvas.Antialias = true;

            // The outline always uses radius 4, whether or not the item is square.
            canvas.DrawRoundedRectangle(dirtyRect, 4);

            //Hover
            canvas.FillColor = hoverColor;
            // The fill rect shrinks by another 2 and shifts by 1 so it sits just inside the
            // outline. Continuing the 40 by 40 example, it becomes (2, 2, 36, 36), and its center
            // x of 20 becomes the radius when the item is not square.
            dirtyRect.Width -= inset;
            dirtyRect.Height -= inset;
            dirtyRect.X += inset / 2f;
            dirtyRect.Y += inset / 2f;
            var radius = isSquare ? 4f : dirtyRect.Center.X;
            canvas.FillRoundedRectangle(dirtyRect, radius);

            canvas.RestoreState();
        }

        /// <summary>
        /// Get tooltip content based on item name.
        /// </summary>
        /// <param name="name">Name of toolbar item.</param>
        /// <returns>Tooltip content based on item name</returns>
        internal static string GetTooltipText(string name)
        {
            // Resource keys differ from item names where the label has spaces, for example ZoomIn
            // looks up "Zoom in". A name with no case returns an empty string rather than null.
            switch (name)
            {
                case "Browse":
                    return SfImageEditorResources.GetLocalizedString("Browse");
                case "Undo":
                    return SfImageEditorResources.GetLocalizedString("Undo");
                case "Redo":
                    return SfImageEditorResources.GetLocalizedString("Redo");
                case "ZoomIn":
                    return SfImageEditorResources.GetLocalizedString("Zoom in");
                case "ZoomOut":
                    return SfImageEditorResources.GetLocalizedString("Zoom out");
                case "Reset":
                    return SfImageEditorResources.GetLocalizedString("Reset");
                case "Save":
                    return SfImageEditorResources.GetLocalizedString("Save");
                case "SaveEdit":
                    return SfImageEditorResources.GetLocalizedString("Save edit");
                case "Crop":
                    return SfImageEditorResources.GetLocalizedString("Crop");
                case "Shape":
                    return SfImageEditorResources.GetLocalizedString("Shape");
                case "Text":
                    return SfImageEditorResources.GetLocalizedString("Text");
                case "Pen":
                    return SfImageEditorResources.GetLocalizedString("Pen");
                case "Effects":
                    return SfImageEditorResources.GetLocalizedString("Effects");
                case "Back":
                    return SfImageEditorResources.GetLocalizedString("Back");
                case "Blur":
                    return SfImageEditorResources.GetLocalizedString("Blur");
                case "Contrast":
                    return SfImageEditorResources.GetLocalizedString("Contrast");
                case "Sharpen":
                    return SfImageEditorResources.GetLocalizedString("Sharpen");
                case "Brightness":
                    return SfImageEditorResources.GetLocalizedString("Brightness");
                case "Saturation":
                    return SfImageEditorResources.GetLocalizedString("Saturation");
                case "Hue":
                    return SfImageEditorResources.GetLocalizedString("Hue");
                // The opacity items of shape stroke, pen stroke, text color and text background
                // share the single Opacity label with the Opacity effect.
                case "Opacity":
                case "ShapeStrokeOpacity":
                case "PenStrokeOpacity":
                case "TextColorOpacity":
                case "TextBackgroundOpacity":
                    return SfImageEditorResources.GetLocalizedString("Opacity");
                case "Exposure":
                    return SfImageEditorResources.GetLocalizedString("Exposure");
                case "Rotate":
                    return SfImageEditorResources.GetLocalizedString("Rotate");
                case "FlipHorizontal":
                    return SfImageEditorResources.GetLocalizedString("Flip horizontal");
                case "FlipVertical":
                    return SfImageEditorResources.GetLocalizedString("Flip vertical");
                // Pen and shape stroke thickness items share one label.
                case "PenStrokeThickness":
                case "ShapeStrokeThickness":
                    return SfImageEditorResources.GetLocalizedString("Stroke thickness");
                // Pen and shape stroke color items share the generic Color label.
                case "ShapeStrokeColor":
                case "PenStrokeColor":
                    return SfImageEditorResources.GetLocalizedString("Color");
                case "Delete":
                    return SfImageEditorResources.GetLocalizedString("Delete");
                case "ShapeFill":
                    return SfImageEditorResources.GetLocalizedString("Fill");
                case "ShapeStroke":
                    return SfImageEditorResources.GetLocalizedString("Stroke");
                case "FontFamily":
                    return SfImageEditorResources.GetLocalizedString("Font family");
                case "FontSize":
                    return SfImageEditorResources.GetLocalizedString("Font size");
                case "TextColor":
                    return SfImageEditorResources.GetLocalizedString("Text color");
                case "TextAlignment":
                    return SfImageEditorResources.GetLocalizedString("Text alignment");
                case "FontAttributes":
                    return SfImageEditorResources.GetLocalizedString("Font attributes");
                case "AddText":
                    return SfImageEditorResources.GetLocalizedString("Add text");
                // TextBackground is shown with the shorter "Background" key.
                case "TextBackground":
                    return SfImageEditorResources.GetLocalizedString("Background");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Get toolbar item name for given name.
        /// </summary>
        /// <param name="name">Name of toolbar item.</param>
        /// <returns>Localized text based on item name</returns>
        internal static string GetLocalizedText(string name)
        {
            // Handles the same toolbar names as GetTooltipText and also crop ratio names, shape
            // names, font family names, font attribute and alignment values, and words such as
            // Button and Label. Matching is case-sensitive, so the lowercase crop name circle and
            // the shape name Circle are separate cases with separate keys.
            switch (name)
            {
                case "Browse":
                    return SfImageEditorResources.GetLocalizedString("Browse");
                case "Undo":
                    return SfImageEditorResources.GetLocalizedString("Undo");
                case "Redo":
                    return SfImageEditorResources.GetLocalizedString("Redo");
                case "ZoomIn":
                    return SfImageEditorResources.GetLocalizedString("Zoom in");
                case "ZoomOut":
                    return SfImageEditorResources.GetLocalizedString("Zoom out");
                case "Reset":
                    return SfImageEditorResources.GetLocalizedString("Reset");
                case "Save":
                    return SfImageEditorResources.GetLocalizedString("Save");
                case "SaveEdit":
                    return SfImageEditorResources.GetLocalizedString("Save edit");
                case "Crop":
                    return SfImageEditorResources.GetLocalizedString("Crop");
                case "Shape":
                    return SfImageEditorResources.GetLocalizedString("Shape");
                case "Text":
                    return SfImageEditorResources.GetLocalizedString("Text");
                case "Pen":
                    return SfImageEditorResources.GetLocalizedString("Pen");
                case "Effects":
                    return SfImageEditorResources.GetLocalizedString("Effects");
                case "Back":
                    return SfImageEditorResources.GetLocalizedString("Back");
                case "Blur":
                    return SfImageEditorResources.GetLocalizedString("Blur");
                case "Contrast":
                    return SfImageEditorResources.GetLocalizedString("Contrast");
                case "Sharpen":
                    return SfImageEditorResources.GetLocalizedString("Sharpen");
                case "Brightness":
                    return SfImageEditorResources.GetLocalizedString("Brightness");
                case "Saturation":
                    return SfImageEditorResources.GetLocalizedString("Saturation");
                case "Hue":
                    return SfImageEditorResources.GetLocalizedString("Hue");
                case "Opacity":
                case "ShapeStrokeOpacity":
                case "PenStrokeOpacity":
                case "TextColorOpacity":
                    return SfImageEditorResources.GetLocalizedString("Opacity");
                case "Exposure":
                    return SfImageEditorResources.GetLocalizedString("Exposure");
                case "Rotate":
                    return SfImageEditorResources.GetLocalizedString("Rotate");
                case "FlipHorizontal":
                    return SfImageEditorResources.GetLocalizedString("Flip horizontal");
                case "FlipVertical":
                    return SfImageEditorResources.GetLocalizedString("Flip vertical");
                case "PenStrokeThickness":
                case "ShapeStrokeThickness":
                    return SfImageEditorResources.GetLocalizedString("Stroke thickness");
                case "ShapeStrokeColor":
                case "PenStrokeColor":
                    return SfImageEditorResources.GetLocalizedString("Color");
                case "Delete":
                    return SfImageEditorResources.GetLocalizedString("Delete");
                case "ShapeFill":
                    return SfImageEditorResources.GetLocalizedString("Fill");
                case "ShapeStroke":
                // Both ShapeStroke and the plain Stroke name give the Stroke label.
                case "Stroke":
                    return SfImageEditorResources.GetLocalizedString("Stroke");
                case "FontFamily":
                    return SfImageEditorResources.GetLocalizedString("Font family");
                case "FontSize":
                    return SfImageEditorResources.GetLocalizedString("Font size");
                case "TextColor":
                    return SfImageEditorResources.GetLocalizedString("Text color");
                case "TextAlignment":
                    return SfImageEditorResources.GetLocalizedString("Text alignment");
                case "FontAttributes":
                    return SfImageEditorResources.GetLocalizedString("Font attributes");
                case "AddText":
                    return SfImageEditorResources.GetLocalizedString("Add text");
                case "Button":
                    return SfImageEditorResources.GetLocalizedString("Button");
                case "Label":
                    return SfImageEditorResources.GetLocalizedString("Label");
                // Crop ratio names are their own resource keys, so the resource file decides how a
                // ratio such as 16:9 is shown.
                case "3:1":
                    return SfImageEditorResources.GetLocalizedString("3:1");
                case "3:2":
                    return SfImageEditorResources.GetLocalizedString("3:2");
                case "4:3":
                    return SfImageEditorResources.GetLocalizedString("4:3");
                case "5:4":
                    return SfImageEditorResources.GetLocalizedString("5:4");
                case "7:5":
                    return SfImageEditorResources.GetLocalizedString("7:5");
                case "16:9":
                    return SfImageEditorResources.GetLocalizedString("16:9");
                // These lowercase names match the crop type items that AddItemsToToolbar gives a
                // Text equal to their name.
                case "custom":
                    return SfImageEditorResources.GetLocalizedString("custom");
                case "original":
                    return SfImageEditorResources.GetLocalizedString("original");
                case "circle":
                    return SfImageEditorResources.GetLocalizedString("circle");
                case "ellipse":
                    return SfImageEditorResources.GetLocalizedString("ellipse");
                case "square":
                    return SfImageEditorResources.GetLocalizedString("square");
                case "Rectangle":
                    return SfImageEditorResources.GetLocalizedString("Rectangle");
                case "Circle":
                    return SfImageEditorResources.GetLocalizedString("Circle");
                case "Line":
                    return SfImageEditorResources.GetLocalizedString("Line");
                case "Arrow":
                    return SfImageEditorResources.GetLocalizedString("Arrow");
                case "DoubleArrow":
                    return SfImageEditorResources.GetLocalizedString("DoubleArrow");
                case "Dotted":
                    return SfImageEditorResources.GetLocalizedString("Dotted");
                case "DottedArrow":
                    return SfImageEditorResources.GetLocalizedString("DottedArrow");
                case "DottedDoubleArrow":
                    return SfImageEditorResources.GetLocalizedString("DottedDoubleArrow");
                case "Double tab to activate":
                    return SfImageEditorResources.GetLocalizedString("Double tab to activate");
                // Font family names are looked up under their own names as keys.
                case "Boogaloo":
                    return SfImageEditorResources.GetLocalizedString("Boogaloo");
                case "Handlee":
                    return SfImageEditorResources.GetLocalizedString("Handlee");
                case "DefaultText":
                    return SfImageEditorResources.GetLocalizedString("DefaultText");
                case "Kaushan Script":
                    return SfImageEditorResources.GetLocalizedString("Kaushan Script");
                case "Pinyon Script":
                    return SfImageEditorResources.GetLocalizedString("Pinyon Script");
                case "Bold":
                    return SfImageEditorResources.GetLocalizedString("Bold");
                case "Italic":
                    return SfImageEditorResources.GetLocalizedString("Italic");
                case "Start":
                    return SfImageEditorResources.GetLocalizedString("Start");
                case "Center":
                    return SfImageEditorResources.GetLocalizedString("Center");
                case "End":
                    return SfImageEditorResources.GetLocalizedString("End");
                case "TextBackground":
                    return SfImageEditorResources.GetLocalizedString("Background");
                case "Polygon":
                    return SfImageEditorResources.GetLocalizedString("Polygon");
                case "Polyline":
                    return SfImageEditorResources.GetLocalizedString("Polyline");
                // Unknown names give an empty string, the same fallback as GetTooltipText.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Extension that turns a Brush into a single Color by converting it to a Paint and reading
        /// that paint's color, so a brush value can be used where a Color is expected.
        /// </summary>
        internal static Color ToColor(this Brush brush)
        {
            Paint paint = (Paint)brush;
            return paint.ToColor();
        }

        /// <summary>
        /// Creates one ImageEditorToolbarItem per name in the list that GetToolbarNameList returns
        /// for toolbarName and appends it to items; when there is no list, items is left untouched.
        /// The target list must accept ImageEditorToolbarItem, because IList.Add on a List&lt;T&gt;
        /// of an unrelated element type throws. showTooltip applies to every item except
        /// separators, which always have it off.
        /// </summary>
        internal static void AddItemsToToolbar(string toolbarName, IList items, bool showTooltip = true)
        {
            var itemsList = GetToolbarNameList(toolbarName);
            if (itemsList == null)
            {
                return;
            }

            foreach (var toolbarItemName in itemsList)
            {
                var toolbarItem = new ImageEditorToolbarItem() { Name = toolbarItemName, ShowTooltip = showTooltip };
                // Undo, Redo, Reset and ZoomOut items start disabled, and so does every Separator.
                if (toolbarItemName is "Undo" or "Redo" or "Reset" or "Separator" or "ZoomOut")
                {
                    toolbarItem.IsEnabled = false;
                }

                if (toolbarItemName == "Separator")
                {
                    toolbarItem.ShowTooltip = false;
                }

                if (toolbarItemName == "SaveEdit")
                {
                    // IsVisible is set as false to SaveEditToolbarItem
                    toolbarItem.IsVisible = false;
                }

                // Crop type items get their own name as Text, so a ratio item such as 3:2 carries
                // the text 3:2, which GetLocalizedText can localize.
                if (toolbarItemName is "3:1" or "3:2" or "4:3" or "5:4" or "7:5" or "16:9" or "custom" or "original" or "circle"
                     or "ellipse" or "square")
                {
                    toolbarItem.Text = toolbarItemName;
                }

                items.Add(toolbarItem);
            }
        }

        /// <summary>
        /// Each of the three blocks runs only when the settings' flags differ from the full set of
        /// that enum's values. With every flag set, no toolbar is looked up and the crop, shape and
        /// effect items keep their default visibility. Otherwise the toolbar found for Crop, Shape
        /// or Effects has its items' visibility set from the flags, and a toolbar that is not found
        /// is skipped.
        /// </summary>
        internal static void SetToolbarEnumItems(ImageEditorToolbarSettings toolbarSettings, List<ImageEditorToolbar> toolbars)
        {
            // For example, CropTypes = Square | Circle is not the full set, so the Crop toolbar's
            // items get their visibility set from those two flags.
            if (toolbarSettings.CropTypes != (ImageCropType.Free | ImageCropType.Original | ImageCropType.Square | ImageCropType.Ratio | ImageCropType.Circle | ImageCropType.Ellipse))
            {
                var toolbar = GetImageEditorToolbar(toolbars, "Crop");
                if (toolbar != null)
                {
                    SetCropToolbarItemVisbility(toolbar, toolbarSettings.CropTypes);
                }
            }

            if (toolbarSettings.Shapes != (AnnotationShape.Rectangle | AnnotationShape.Circle | AnnotationShape.Line | AnnotationShape.Arrow | AnnotationShape.DoubleArrow | AnnotationShape.Dotted | AnnotationShape.DottedArrow | AnnotationShape.DottedDoubleArrow | AnnotationShape.Polygon | AnnotationShape.Polyline))
            {
                var toolbar = GetImageEditorToolbar(toolbars, "Shape");
                if (toolbar != null)
                {
                    SetShapeToolbarItemVisbility(toolbar, toolbarSettings.Shapes);
                }
            }

            if (toolbarSettings.EffectTypes != (ImageEffect.Brightness | ImageEffect.Blur | ImageEffect.Saturation | ImageEffect.Hue | ImageEffect.Opacity | ImageEffect.Sharpen | ImageEffect.Exposure | ImageEffect.Contrast))
            {
                var toolbar = GetImageEditorToolbar(toolbars, "Effects");
                if (toolbar != null)
                {
                    SetEffectsToolbarItemVisbility(toolbar, toolbarSettings.EffectTypes);
                }
            }
        }

        /// <summary>
        /// Builds palette items for each color sub-toolbar, passing the name of the opacity item
        /// that goes with it. The four pairs cover shape stroke, pen stroke, text color and text
        /// background.
        /// </summary>
        internal static void CreateColorPalettes(ImageEditorToolbarSettings toolbarSettings, List<ImageEditorToolbar> toolbars)
        {
            //Annotation toolbar
            CreateColorPaletteItems(toolbarSettings, toolbars, "ShapeStrokeColor", "ShapeStrokeOpacity");
            CreateColorPaletteItems(toolbarSettings, toolbars, "PenStrokeColor", "PenStrokeOpacity");
            CreateColorPaletteItems(toolbarSettings, toolbars, "TextColor", "TextColorOpacity");
            CreateColorPaletteItems(toolbarSettings, toolbars, "TextBackground", "TextBackgroundOpacity");
        }

        /// <summary>
        /// Searches the toolbars in list order and returns the layout of the first one whose view
        /// implements IToolbarLayoutActions and contains an item with that name. Returns null when
        /// none matches.
        /// </summary>
        internal static IToolbarLayoutActions GetToolbarLayout(List<ImageEditorToolbar> toolbars, string name)
        {
            foreach (var toolbar in toolbars)
            {
                if (toolbar.ToolbarView is IToolbarLayoutActions toolbarView && toolbarView.ContainsToolbarItem(name))
                {
                    return toolbarView;
                }
            }

            return null;
        }

        /// <summary>
        /// Computes the rect left for the image once all toolbars take their space. Each toolbar
        /// whose view is both an IView and an IToolbarLayoutActions reduces the height if
        /// horizontal, or the width if vertical, by its toolbar size. Start toolbars also push the
        /// origin down or right by the same amount. Example: with 400 by 800 available, a
        /// horizontal Start header of 50 and a horizontal End footer of 60 give (0, 50, 400, 690).
        /// </summary>
        internal static Rect GetImageBounds(List<ImageEditorToolbar> toolbars, double availableWidth, double availableHeight)
        {
            double x = 0;
            double y = 0;
            var height = availableHeight;
            var width = availableWidth;

            foreach (var toolbar in toolbars)
            {
                if ((toolbar.ToolbarView is not IView) || toolbar.ToolbarView is not IToolbarLayoutActions toolbarLayout)
                {
                    continue;
                }

                var availableSpace = toolbarLayout.GetToolbarSize();
                if (toolbar.Position == ToolbarPosition.Start)
                {
                    if (toolbar.Orientaion == ToolbarOrientation.Vertical)
                    {
                        x += availableSpace;
                    }
                    else
                    {
                        y += availableSpace;
                    }
                }

                if (toolbar.Orientaion == ToolbarOrientation.Horizontal)
                {
                    height -= availableSpace;
                }
                else
                {
                    width -= availableSpace;
                }
            }

            // Clamped at zero, so toolbars larger than the available area yield an empty size
            // instead of a negative one.
            width = Math.Max(0, width);
            height = Math.Max(0, height);
            return new Rect(x, y, width, height);
        }

        /// <summary>
        /// Arranges one toolbar and advances positionX and positionY, which the caller carries
        /// across calls by reference, so each call sees the space used by toolbars arranged before
        /// it. Start toolbars are placed at the current offsets. End toolbars are placed past the
        /// image using imageRect, and the previous toolbar's layout decides whether they start from
        /// 0.
        /// </summary>
        internal static void ArrangeToolbar(IView toolbar, double width, double height, ref double positionX, ref double positionY, Rect imageRect, IToolbarLayoutActions toolbarLayout, IToolbarLayoutActions? previousToolbarLayout)
        {
            var editorToolbar = toolbarLayout.GetImageEditorToolbar();
            var availableSpace = toolbarLayout.GetToolbarSize();
            var previousEditorToolbar = previousToolbarLayout?.GetImageEditorToolbar();
            var desiredSize = toolbar.DesiredSize;
            double x;
            double y;
            double rectWidth;
            double rectHeight;

            // A Start toolbar sits at the running offset and spans the rest of the width
            // (horizontal) or height (vertical). It takes its thickness from the desired size but
            // advances the offset by its toolbar size, and the two can differ.
            if (editorToolbar.Position == ToolbarPosition.Start)
            {
                x = positionX;
                y = positionY;

                if (editorToolbar.Orientaion == ToolbarOrientation.Horizontal)
                {
                    positionY += availableSpace;
                    rectWidth = width - positionX;
                    rectHeight = desiredSize.Height;
                }
                else
                {
                    positionX += availableSpace;
                    rectWidth = desiredSize.Width;
                    rectHeight = height - positionY;
                }
            }
            else
            {
                if (editorToolbar.Orientaion == ToolbarOrientation.Horizontal)
                {
                    #region "Possible Calculation"
                    // If current toolbar is below image and previous toolbar is in end position
                    // calculation is done with image positions. In other cases toolbar appears above image
                    // If current toolbar is below image and previous toolbar is in start position
                    // calculation is done with image positions.
                    // If above image toolbar is first toolbar
                    // Full width is considered for toolbar layout
                    // If under image toolbar is first toolbar
                    // position x is consider
                    #endregion
                    if (previousEditorToolbar != null && previousEditorToolbar.Orientaion != ToolbarOrientation.Horizontal && previousEditorToolbar.Position == ToolbarPosition.End)
                    {
                        x = 0;
                    }
                    else
                    {
                        x = positionX;
                    }

                    // Places the toolbar so that its reserved toolbar size sits just below the
                    // image, and any desired height beyond that size reaches upward over the
                    // image. Example: image height 690, positionY 50 after the header, desired
                    // height 60 and toolbar size 60 give y 740; a desired height of 100 gives y
                    // 700.
                    y = imageRect.Height + positionY - (desiredSize.Height - availableSpace);
                    positionY += availableSpace;
                    rectWidth = width - positionX;
                    rectHeight = desiredSize.Height;
                }
                else
                {
                    #region "Possible Calculation"
                    // If Current toolbar in end position and previous toolbar is in
                    // start position, y is added with image y
                    // If current toolbar in end position and previous toolbar is in
                    // end position, toolbar is considered as overlayed
                    // If current toolbar is first toolbar in end position, then
                    // toolbar y is set as 0. Then rect width and height is
                    // calculated
                    #endregion
                    if (previousEditorToolbar != null && previousEditorToolbar is not { Orientaion: ToolbarOrientation.Vertical } && previousEditorToolbar.Position == ToolbarPosition.End)
                    {
                        y = 0;
                    }
                    else
                    {
                        y = positionY;
                    }

                    // Mirrors the horizontal case on the x axis: the reserved size starts at the
                    // image's width plus the running x, and any desired width beyond it overlaps
                    // the image.
                    x = imageRect.Width + positionX - (desiredSize.Width - availableSpace);
                    positionX += availableSpace;
                    rectWidth = desiredSize.Width;
                    rectHeight = height - positionY;
                }
            }

            // Every branch assigns all four values before this single Arrange call on the view.
            toolbar.Arrange(new Rect(x, y, rectWidth, rectHeight));
        }

        /// <summary>
        /// Start and End map directly; any other value, including Center, gives Center.
        /// </summary>
        internal static ToolbarItemAlignment GetToolbarAlignment(ToolbarGroupItemAlignment alignment)
        {
            return alignment switch
            {
                ToolbarGroupItemAlignment.Start => ToolbarItemAlignment.Start,
                ToolbarGroupItemAlignment.End => ToolbarItemAlignment.End,
                _ => ToolbarItemAlignment.Center
            };
        }

        /// <summary>
        /// Converts the editor's orientation to the core toolbar's enum; any value other than the
        /// two named ones falls back to Horizontal.
        /// </summary>
        internal static Core.Internals.ToolbarOrientation GetToolbarItemsOrientation(ToolbarOrientation orientation)
        {
            return orientation switch
            {
                ToolbarOrientation.Horizontal => Core.Internals.ToolbarOrientation.Horizontal,
                ToolbarOrientation.Vertical => Core.Internals.ToolbarOrientation.Vertical,
                _ => Core.Internals.ToolbarOrientation.Horizontal
            };
        }

        /// <summary>
        /// custom and every unmatched name give Free, so ratio names such as 16:9 also map to Free
        /// here. Matching is case-sensitive, in line with the lowercase crop item names.
        /// </summary>
        internal static ImageCropType GetCropType(string cropType)
        {
            return cropType switch
            {
                "custom" => ImageCropType.Free,
                "original" => ImageCropType.Original,
                "ellipse" => ImageCropType.Ellipse,
                "circle" => ImageCropType.Circle,
                "square" => ImageCropType.Square,
                _ => ImageCropType.Free,
            };
        }

        internal static List<ImageEditorToolbar> InitializeToolbarItems()
        {
            // Returns the default tree as a new list, header first, then footer.
            return [CreateHeaderToolbar(), CreateFooterToolbar()];
        }

        /// <summary>
        /// Header toolbar at the Start position with two groups: a Start-aligned group filled from
        /// the Undo name list and an End-aligned group filled from the Save name list. The group
        /// lists are List&lt;ImageEditorToolbarItem&gt;, which AddItemsToToolbar fills through
        /// IList.
        /// </summary>
        internal static ImageEditorToolbar CreateHeaderToolbar()
        {
            var imageEditorToolbar = new ImageEditorToolbar();

            var toolbarItems = new List<IImageEditorToolbarItem>();
            var leadingToolbarItem = new ImageEditorToolbarGroupItem();

            var leadingToolbarNameList = new List<ImageEditorToolbarItem>();
            AddItemsToToolbar("Undo", leadingToolbarNameList);
            leadingToolbarItem.Alignment = ToolbarGroupItemAlignment.Start;
            leadingToolbarItem.Items = leadingToolbarNameList;

            var trailingToolbarItem = new ImageEditorToolbarGroupItem();
            var trailingToolbarNameList = new List<ImageEditorToolbarItem>();
            // The leading group is added before the trailing one, so ToolbarItems holds them in
            // Start, End order.
            toolbarItems.Add(leadingToolbarItem);
            AddItemsToToolbar("Save", trailingToolbarNameList);
            trailingToolbarItem.Alignment = ToolbarGroupItemAlignment.End;
            trailingToolbarItem.Items = trailingToolbarNameList;
            toolbarItems.Add(trailingToolbarItem);
            imageEditorToolbar.ToolbarItems = toolbarItems;
            imageEditorToolbar.Position = ToolbarPosition.Start;
            imageEditorToolbar.Name = "Header";
            return imageEditorToolbar;
        }

        /// <summary>
        /// Footer toolbar at the End position. Its item list is attached before it is filled, which
        /// works because CreateFooterSubToolbars adds to that same list instance.
        /// </summary>
        internal static ImageEditorToolbar CreateFooterToolbar()
        {
            var imageEditorToolbar = new ImageEditorToolbar();
            var toolbarItems = new List<IImageEditorToolbarItem>();
            imageEditorToolbar.ToolbarItems = toolbarItems;
            imageEditorToolbar.Position = ToolbarPosition.End;
            CreateFooterSubToolbars(toolbarItems);
            imageEditorToolbar.Name = "Footer";
            return imageEditorToolbar;
        }

        /// <summary>
        /// Adds one item per name in the Footer list and builds sub-toolbars for the Crop, Shape,
        /// Text, Pen and Effects items; other names become plain items. Nothing is added when the
        /// list is missing. Unlike AddItemsToToolbar, no item here is disabled or hidden by name,
        /// and ShowTooltip keeps its default.
        /// </summary>
        internal static void CreateFooterSubToolbars(List<IImageEditorToolbarItem> footerItems)
        {
            var itemsList = GetToolbarNameList("Footer");
            if (itemsList == null)
            {
                return;
            }

            foreach (var toolbarItemName in itemsList)
            {
                var toolbarItem = new ImageEditorToolbarItem() { Name = toolbarItemName };
                footerItems.Add(toolbarItem);
                switch (toolbarItemName)
                {
                    case "Crop":
                        CreateCropToolbar(toolbarItem);
                        break;
                    case "Shape":
                        CreateShapeToolbar(toolbarItem);
                        break;
                    case "Text":
                        CreateTextToolbar(toolbarItem);
                        break;
                    case "Pen":
                        CreatePenToolbar(toolbarItem);
                        break;
                    case "Effects":
                        CreateEffectsToolbar(toolbarItem);
                        break;
                }
            }
        }

        /// <summary>
        /// Gives the crop item two sub-toolbars: the crop type list, with tooltips off, comes first
        /// and the Transform list second.
        /// </summary>
        internal static void CreateCropToolbar(ImageEditorToolbarItem imageEditorToolbarItem)
        {
            var cropToolbar = new ImageEditorToolbar();
            var cropItems = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("Transform", cropItems);
            cropToolbar.ToolbarItems = cropItems;

            var cropTypesToolbar = new ImageEditorToolbar();
            var cropTypeItems = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("Crop", cropTypeItems, false);
            cropTypesToolbar.ToolbarItems = cropTypeItems;

            var cropSubToolbars = new List<ImageEditorToolbar> { cropTypesToolbar, cropToolbar };
            imageEditorToolbarItem.SubToolbars = cropSubToolbars;
        }

        /// <summary>
        /// Builds the shape item's tree. Each shape type opens the same shape property sub-toolbar;
        /// its stroke thickness item opens a slider, and its stroke color item opens a color list
        /// whose opacity item opens its own slider. SubToolbarOverlay is set false on each item
        /// here that opens a sub-toolbar.
        /// </summary>
        internal static void CreateShapeToolbar(ImageEditorToolbarItem imageEditorToolbarItem)
        {
            var shapeToolbar = new ImageEditorToolbar();
            imageEditorToolbarItem.SubToolbarOverlay = false;
            var shapeItems = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("Shape", shapeItems, false);
            shapeToolbar.ToolbarItems = shapeItems;

            var shapeToolbarList = new List<ImageEditorToolbar> { shapeToolbar };
            imageEditorToolbarItem.SubToolbars = shapeToolbarList;

            // Shape property
            var shapePropertySubToolbars = new List<ImageEditorToolbar>();
            var shapePropertyToolbar = new ImageEditorToolbar();
            var shapePropertyItems = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("ShapeProperty", shapePropertyItems);

            shapePropertyToolbar.ToolbarItems = shapePropertyItems;
            shapePropertySubToolbars.Add(shapePropertyToolbar);

            // Shape types
            foreach (var item in shapeToolbar.ToolbarItems.OfType<ImageEditorToolbarItem>())
            {
                item.SubToolbars = shapePropertySubToolbars;
            }

            // Stroke thickness
            var strokeThickness = (ImageEditorToolbarItem)shapePropertyToolbar.ToolbarItems.FirstOrDefault(i => i.Name == "ShapeStrokeThickness");
            if (strokeThickness != null)
            {
                strokeThickness.SubToolbarOverlay = false;
                var strokeThicknessToolbar = new ImageEditorToolbar();
                // The slider lives in a one-item toolbar of its own, with its tooltip off.
                strokeThicknessToolbar.ToolbarItems = new List<IImageEditorToolbarItem> { new ImageEditorToolbarItem { Name = "ShapeStrokeThicknessSlider", ShowTooltip = false } };
                var strokeThicknessToolbarList = new List<ImageEditorToolbar>() { strokeThicknessToolbar };
                strokeThickness.SubToolbars = strokeThicknessToolbarList;
            }

            // Stroke color and opacities
            var strokeColor = (ImageEditorToolbarItem)shapePropertyToolbar.ToolbarItems.FirstOrDefault(i => i.Name == "ShapeStrokeColor");
            if (strokeColor != null)
            {
                strokeColor.SubToolbarOverlay = false;
                var strokeColorToolbar = new ImageEditorToolbar();
                var strokeColorItems = new List<IImageEditorToolbarItem>();
                // The color sub-toolbar's items come from the ShapeStrokeColor name list, the same
                // name CreateColorPalettes pairs with ShapeStrokeOpacity.
                AddItemsToToolbar("ShapeStrokeColor", strokeColorItems);

                strokeColorToolbar.ToolbarItems = strokeColorItems;
                var strokeColorToolbarList = new List<ImageEditorToolbar> { strokeColorToolbar };
                strokeColor.SubToolbars = strokeColorToolbarList;

                // The opacity item is looked up in the color toolbar just built, so its slider
                // exists only when the ShapeStrokeColor name list includes ShapeStrokeOpacity.
                var strokeOpacity = (ImageEditorToolbarItem)strokeColorToolbar.ToolbarItems.FirstOrDefault(i => i.Name == "ShapeStrokeOpacity");
                if (strokeOpacity != null)
                {
                    strokeOpacity.SubToolbarOverlay = false;
                    var strokeOpacityToolbar = new ImageEditorToolbar();
                    strokeOpacityToolbar.ToolbarItems = new List<IImageEditorToolbarItem> { new ImageEditorToolbarItem { Name = "ShapeStrokeOpacitySlider", ShowTooltip = false } };
                    var strokeOpacityToolbarList = new List<ImageEditorToolbar>() { strokeOpacityToolbar };
                    strokeOpacity.SubToolbars = strokeOpacityToolbarList;
                }
            }
        }

        #endregion
    }
}
