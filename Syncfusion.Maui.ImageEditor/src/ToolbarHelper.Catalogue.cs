using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// The catalogue of the toolbars (the item names of each toolbar and sub toolbar) and the toolbar metrics.
    /// </summary>
    internal static partial class ToolbarHelper
    {
        /// <summary>The height of a horizontal toolbar (the width of a vertical one) when its size is not set.</summary>
        private const double DefaultToolbarSize = 56;

        /// <summary>The height of a toolbar that shows a slider.</summary>
        private const double SliderToolbarSize = 48;

        /// <summary>
        /// Gets the names of the items of the toolbar with the name.
        /// </summary>
        /// <param name="toolbarName">The name of the toolbar.</param>
        /// <returns>The item names; null when there is no such toolbar.</returns>
        internal static IList<string>? GetToolbarNameList(string toolbarName)
        {
            // Each call returns a new list, so a caller may edit it without changing later
            // results. Item order is display order, and "Separator" counts as an item. Other code
            // finds items by these exact, case-sensitive strings, such as "custom" and "3:1" for
            // crop or "TextColorOpacity". Renaming one here means renaming it at every lookup too.
            return toolbarName switch
            {
                "Undo" => new List<string> { "Browse", "Separator", "Undo", "Redo" },
                "Save" => new List<string> { "ZoomOut", "ZoomIn", "Reset", "Separator", "SaveEdit", "Save" },
                "Footer" => new List<string> { "Crop", "Shape", "Text", "Pen", "Effects" },
                "Transform" => new List<string> { "Back", "Rotate", "FlipHorizontal", "FlipVertical" },
                "Crop" => new List<string> { "custom", "original", "square", "circle", "ellipse", "3:1", "3:2", "4:3", "5:4", "7:5", "16:9" },
                "Shape" => new List<string> { "Rectangle", "Circle", "Line", "Arrow", "DoubleArrow", "Dotted", "DottedArrow", "DottedDoubleArrow", "Polygon", "Polyline" },
                "ShapeProperty" => new List<string> { "ShapeStroke", "ShapeFill", "ShapeStrokeThickness", "ShapeStrokeColor", "Delete" },
                "ShapeStrokeColor" => new List<string> { "Separator", "ShapeStrokeOpacity" },
                "Text" => new List<string> { "AddText", "FontFamily", "TextColor", "TextBackground", "FontAttributes", "TextAlignment", "Delete" },
                "FontFamily" => new List<string> { "DefaultText", "Boogaloo", "Handlee", "Kaushan Script", "Pinyon Script" },
                "TextColor" => new List<string> { "Separator", "TextColorOpacity" },
                "TextBackground" => new List<string> { "Separator", "TextBackgroundOpacity" },
                "FontAttributes" => new List<string> { "Bold", "Italic" },
                "TextAlignment" => new List<string> { "Start", "Center", "End" },
                "Pen" => new List<string> { "PenStrokeThickness", "PenStrokeColor", "Delete" },
                "PenStrokeColor" => new List<string> { "Separator", "PenStrokeOpacity" },
                "Effects" => new List<string> { "Back", "Brightness", "Blur", "Contrast", "Exposure", "Hue", "Opacity", "Saturation", "Sharpen" },
                _ => null,
            };
        }

        /// <summary>
        /// Gets the colours of the default colour palette.
        /// </summary>
        internal static List<Color> GetColorPaletteColors()
        {
            // A new list is built on each call, so callers may change it freely.
            return new List<Color>
            {
                Color.FromArgb("#FF0000"),
                Color.FromArgb("#FFC800"),
                Color.FromArgb("#FFFF00"),
                Color.FromArgb("#22CE68"),
                Color.FromArgb("#0000FF"),
                Color.FromArgb("#9D00D3"),
            };
        }

        /// <summary>
        /// Gets the SVG path data of the icon of the item. The icon artwork does not ship with this source, so no
        /// item has a path and the item shows its text or colour.
        /// </summary>
        internal static string GetPathData(string name)
        {
            return string.Empty;
        }

        /// <summary>
        /// Gets the annotation shape of a shape item.
        /// </summary>
        internal static AnnotationShape GetAnnotationShape(string name)
        {
            // Enum.TryParse is case-sensitive here and also accepts numeric text and
            // comma-separated names. Any name it rejects falls back to Rectangle.
            return Enum.TryParse(name, out AnnotationShape shape) ? shape : AnnotationShape.Rectangle;
        }

        /// <summary>Gets the colour of the checker squares of an opacity icon.</summary>
        internal static Color GetOpacityIconColor()
        {
            return Color.FromArgb("#CAC4D0");
        }

        /// <summary>Gets the width of a separator.</summary>
        internal static double GetSeparatorWidth()
        {
            return 1;
        }

        /// <summary>Gets the height of a separator beside icons of the height.</summary>
        internal static double GetSeparatorHeight(double iconHeight)
        {
            // The separator is always exactly as tall as the icons beside it.
            return iconHeight;
        }

        /// <summary>Gets the colour of a slider's track and thumb.</summary>
        internal static Color GetSliderColor()
        {
            return Color.FromArgb("#6750A4");
        }

        /// <summary>Gets the colour of the overlay of a slider's thumb.</summary>
        internal static Color GetSliderThumbOverlayColor()
        {
            // This is the slider colour with an alpha byte of 0x1F, which is about 31/255, or 12%
            // opacity.
            return Color.FromArgb("#1F6750A4");
        }

        /// <summary>Gets the width of a slider.</summary>
        internal static double GetSliderWidth()
        {
            return 250;
        }

        /// <summary>
        /// Gets the size (height when horizontal, width when vertical) the toolbar takes: its own size when set,
        /// otherwise the default of a toolbar of icons or of a slider.
        /// </summary>
        internal static double GetToolbarSize(ImageEditorToolbar toolbar, bool isHorizontal, bool isSlider, double spacing)
        {
            // A size of zero or less counts as unset. A set size is returned as it is, with no
            // spacing added.
            if (toolbar.Size > 0)
            {
                return toolbar.Size;
            }

            // The spacing is added only to the default. For example, with a spacing of 8, an icon
            // toolbar takes 56 + 8 = 64 and a slider toolbar takes 48 + 8 = 56.
            return (isSlider ? SliderToolbarSize : DefaultToolbarSize) + spacing;
        }

        /// <summary>
        /// Moves the selection from the previous item to the tapped item.
        /// </summary>
        internal static void SetIconSelection(SfToolbarItem tappedItem, SfToolbarItem? previousItem, bool isSelected, bool applySelection)
        {
            // The previous item is cleared even when applySelection is false. It is not cleared
            // when it is the tapped item itself, so re-tapping an item leaves its state to
            // isSelected alone.
            if (previousItem != null && previousItem != tappedItem && previousItem.View is IconToolBarItem previousIcon)
            {
                previousIcon.IsSelected = false;
            }

            if (applySelection && tappedItem.View is IconToolBarItem icon)
            {
                icon.IsSelected = isSelected;
            }
        }
    }
}
