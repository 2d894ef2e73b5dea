/*
 * Builds and maintains the nested toolbar trees used by the image editor's text, pen and effects
 * tools, then searches and edits them by item name. Each create method takes a top-level item's
 * items from AddItemsToToolbar and wraps them in a one-element SubToolbars list. Some of those
 * items get their own nested toolbar in the same way, sometimes down to a third level that holds a
 * single slider. GetImageEditorToolbar and GetImageToolbar call each other to walk this tree
 * depth-first. The visibility helpers and CreateColorPaletteItems depend on that walk, so item
 * names must be unique enough that the first match is the intended one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Sliders;
using View = Microsoft.Maui.Controls.View;

namespace Syncfusion.Maui.ImageEditor
{
internal static partial class ToolbarHelper
{
    /// <summary>
    /// Builds a three-level tree under the given Text item. The first level holds the Text items.
    /// FontFamily, TextColor, TextBackground, FontAttributes and TextAlignment each get their own
    /// sub toolbar. The two opacity items inside the color and background toolbars each get a
    /// one-slider toolbar. Any named item that AddItemsToToolbar did not produce is skipped through
    /// its null check, so that branch simply has no sub toolbar.
    /// </summary>
    internal static void CreateTextToolbar(ImageEditorToolbarItem imageEditorToolbarItem)
    {
        var toolbar = new ImageEditorToolbar();
        var items = new List<IImageEditorToolbarItem>();
        AddItemsToToolbar("Text", items, true);
        toolbar.ToolbarItems = items;
        var subToolbars = new List<ImageEditorToolbar> { toolbar };
        imageEditorToolbarItem.SubToolbars = subToolbars;
        // Every branch below follows the same pattern: look the item up by name, clear
        // SubToolbarOverlay, build a fresh toolbar and assign it as a one-element SubToolbars
        // list. Each item therefore owns its own toolbar instance.
        var fontFamilyItem =
            (ImageEditorToolbarItem)toolbar.ToolbarItems.FirstOrDefault(i => i.Name == "FontFamily");
        if (fontFamilyItem != null)
        {
            fontFamilyItem.SubToolbarOverlay = false;
            var fontFamilyToolbar = new ImageEditorToolbar();
            var fontFamilyItems = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("FontFamily", fontFamilyItems, true);
            fontFamilyToolbar.ToolbarItems = fontFamilyItems;
            var fontFamilySubToolbars = new List<ImageEditorToolbar> { fontFamilyToolbar };
            fontFamilyItem.SubToolbars = fontFamilySubToolbars;
        }

        var textColorItem =
            (ImageEditorToolbarItem)toolbar.ToolbarItems.FirstOrDefault(i => i.Name == "TextColor");
        if (textColorItem != null)
        {
            textColorItem.SubToolbarOverlay = false;
            var textColorToolbar = new ImageEditorToolbar();
            var textColorItems = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("TextColor", textColorItems, true);
            textColorToolbar.ToolbarItems = textColorItems;
            var textColorSubToolbars = new List<ImageEditorToolbar> { textColorToolbar };
            textColorItem.SubToolbars = textColorSubToolbars;
            // The opacity item is searched in the TextColor sub toolbar, not the top-level Text
            // toolbar, because that is where AddItemsToToolbar("TextColor") places it.
            var textColorOpacityItem =
                (ImageEditorToolbarItem)textColorToolbar.ToolbarItems.FirstOrDefault(i => i.Name == "TextColorOpacity");
            if (textColorOpacityItem != null)
            {
                textColorOpacityItem.SubToolbarOverlay = false;
                var textColorOpacityToolbar = new ImageEditorToolbar();
                // The third level is built by hand rather than through AddItemsToToolbar. It
                // always contains exactly one slider item, with its tooltip turned off.
                var textColorOpacityItems = new List<IImageEditorToolbarItem>
                {
                    new ImageEditorToolbarItem { Name = "TextColorOpacitySlider", ShowTooltip = false }
                };
                textColorOpacityToolbar.ToolbarItems = textColorOpacityItems;
                var textColorOpacitySubToolbars = new List<ImageEditorToolbar> { textColorOpacityToolbar };
                textColorOpacityItem.SubToolbars = textColorOpacitySubToolbars;
            }
        }

        var textBackgroundItem =
            (ImageEditorToolbarItem)toolbar.ToolbarItems.FirstOrDefault(i => i.Name == "TextBackground");
        if (textBackgroundItem != null)
        {
            textBackgroundItem.SubToolbarOverlay = false;
            var textBackgroundToolbar = new ImageEditorToolbar();
            var textBackgroundItems = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("TextBackground", textBackgroundItems, true);
            textBackgroundToolbar.ToolbarItems = textBackgroundItems;
            var textBackgroundSubToolbars = new List<ImageEditorToolbar> { textBackgroundToolbar };
            textBackgroundItem.SubToolbars = textBackgroundSubToolbars;
            // Mirrors the TextColor branch. The background opacity slider sits two levels below
            // the Text item.
            var textBackgroundOpacityItem =
                (ImageEditorToolbarItem)textBackgroundToolbar.ToolbarItems.FirstOrDefault(i => i.Name == "TextBackgroundOpacity");
            if (textBackgroundOpacityItem != null)
            {
                textBackgroundOpacityItem.SubToolbarOverlay = false;
                var textBackgroundOpacityToolbar = new ImageEditorToolbar();
                var textBackgroundOpacityItems = new List<IImageEditorToolbarItem>
                {
                    new ImageEditorToolbarItem { Name = "TextBackgroundOpacitySlider", ShowTooltip = false }
                };
                textBackgroundOpacityToolbar.ToolbarItems = textBackgroundOpacityItems;
                var textBackgroundOpacitySubToolbars = new List<ImageEditorToolbar> { textBackgroundOpacityToolbar };
                textBackgroundOpacityItem.SubToolbars = textBackgroundOpacitySubToolbars;
            }
        }

        var fontAttributesItem =
            (ImageEditorToolbarItem)toolbar.ToolbarItems.FirstOrDefault(i => i.Name == "FontAttributes");
        if (fontAttributesItem != null)
        {
            fontAttributesItem.SubToolbarOverlay = false;
            var fontAttributesToolbar = new ImageEditorToolbar();
            var fontAttributesItems = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("FontAttributes", fontAttributesItems, true);
            fontAttributesToolbar.ToolbarItems = fontAttributesItems;
            var fontAttributesSubToolbars = new List<ImageEditorToolbar> { fontAttributesToolbar };
            fontAttributesItem.SubToolbars = fontAttributesSubToolbars;
        }

        var textAlignmentItem =
            (ImageEditorToolbarItem)toolbar.ToolbarItems.FirstOrDefault(i => i.Name == "TextAlignment");
        if (textAlignmentItem != null)
        {
            textAlignmentItem.SubToolbarOverlay = false;
            var textAlignmentToolbar = new ImageEditorToolbar();
            var textAlignmentItems = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("TextAlignment", textAlignmentItems, true);
            textAlignmentToolbar.ToolbarItems = textAlignmentItems;
            var textAlignmentSubToolbars = new List<ImageEditorToolbar> { textAlignmentToolbar };
            textAlignmentItem.SubToolbars = textAlignmentSubToolbars;
        }
    }

    /// <summary>
    /// Builds the Pen item's tree. PenStrokeThickness gets a one-slider toolbar directly.
    /// PenStrokeColor gets a color toolbar whose PenStrokeOpacity item in turn gets a one-slider
    /// toolbar, giving three levels, as in the text tree.
    /// </summary>
    internal static void CreatePenToolbar(ImageEditorToolbarItem imageEditorToolbarItem)
    {
        var toolbar = new ImageEditorToolbar();
        var items = new List<IImageEditorToolbarItem>();
        AddItemsToToolbar("Pen", items, true);
        toolbar.ToolbarItems = items;
        var subToolbars = new List<ImageEditorToolbar> { toolbar };
        imageEditorToolbarItem.SubToolbars = subToolbars;

        var penStrokeThicknessItem =
            (ImageEditorToolbarItem)toolbar.ToolbarItems.FirstOrDefault(i => i.Name == "PenStrokeThickness");
        if (penStrokeThicknessItem != null)
        {
            penStrokeThicknessItem.SubToolbarOverlay = false;
            var penStrokeThicknessToolbar = new ImageEditorToolbar();
            // Unlike the color branch, thickness has no intermediate item list. Its sub toolbar is
            // only the slider.
            var penStrokeThicknessItems = new List<IImageEditorToolbarItem>
                { new ImageEditorToolbarItem { Name = "PenStrokeThicknessSlider", ShowTooltip = false } };
            penStrokeThicknessToolbar.ToolbarItems = penStrokeThicknessItems;
            var penStrokeThicknessSubToolbars = new List<ImageEditorToolbar> { penStrokeThicknessToolbar };
            penStrokeThicknessItem.SubToolbars = penStrokeThicknessSubToolbars;
        }

        var penStrokeColorItem =
            (ImageEditorToolbarItem)toolbar.ToolbarItems.FirstOrDefault(i => i.Name == "PenStrokeColor");
        if (penStrokeColorItem != null)
        {
            penStrokeColorItem.SubToolbarOverlay = false;
            var penStrokeColorToolbar = new ImageEditorToolbar();
            var penStrokeColorItems = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("PenStrokeColor", penStrokeColorItems, true);
            penStrokeColorToolbar.ToolbarItems = penStrokeColorItems;
            var penStrokeColorSubToolbars = new List<ImageEditorToolbar> { penStrokeColorToolbar };
            penStrokeColorItem.SubToolbars = penStrokeColorSubToolbars;
            var penStrokeOpacityItem =
                (ImageEditorToolbarItem)penStrokeColorToolbar.ToolbarItems.FirstOrDefault(i => i.Name == "PenStrokeOpacity");
            if (penStrokeOpacityItem != null)
            {
                penStrokeOpacityItem.SubToolbarOverlay = false;
                var penStrokeOpacityToolbar = new ImageEditorToolbar();
                var penStrokeOpacityItems = new List<IImageEditorToolbarItem>
                {
                    new ImageEditorToolbarItem { Name = "PenStrokeOpacitySlider", ShowTooltip = false }
                };
                penStrokeOpacityToolbar.ToolbarItems = penStrokeOpacityItems;
                var penStrokeOpacitySubToolbars = new List<ImageEditorToolbar> { penStrokeOpacityToolbar };
                penStrokeOpacityItem.SubToolbars = penStrokeOpacitySubToolbars;
            }
        }
    }

    /// <summary>
    /// Builds the Effects item's toolbar and attaches one slider toolbar to each effect entry. Back
    /// and Separator get none.
    /// </summary>
    internal static void CreateEffectsToolbar(ImageEditorToolbarItem imageEditorToolbarItem)
    {
        var toolbar = new ImageEditorToolbar();
        var items = new List<IImageEditorToolbarItem>();
        AddItemsToToolbar("Effects", items, true);
        toolbar.ToolbarItems = items;
        var subToolbars = new List<ImageEditorToolbar> { toolbar };
        imageEditorToolbarItem.SubToolbars = subToolbars;
        // A single slider toolbar instance and a single list are shared by all effect items.
        // Changes to effectsSliderToolbar are therefore seen from every effect item, unlike the
        // per-item toolbars in the text and pen trees.
        var effectsSliderToolbar = new ImageEditorToolbar();
        var effectsSliderItems = new List<IImageEditorToolbarItem>
            { new ImageEditorToolbarItem { Name = "EffectsSlider", ShowTooltip = false } };
        effectsSliderToolbar.ToolbarItems = effectsSliderItems;
        var effectsSliderSubToolbars = new List<ImageEditorToolbar> { effectsSliderToolbar };
        // OfType skips group items, so only plain items in the top level are given the slider.
        foreach (var effectItem in toolbar.ToolbarItems.OfType<ImageEditorToolbarItem>())
            if (effectItem.Name != "Back" && effectItem.Name != "Separator")
            {
                effectItem.SubToolbarOverlay = false;
                effectItem.SubToolbars = effectsSliderSubToolbars;
            }
    }

    /// <summary>
    /// Checks only the given toolbar, not its nested sub toolbars. If any plain item is present,
    /// the top-level names are searched. Otherwise the search looks one level into the group items'
    /// Items. A toolbar that mixes both kinds is therefore checked only at its top level.
    /// </summary>
    internal static bool ContainsSaveIcon(ImageEditorToolbar toolbar)
    {
        return toolbar.ToolbarItems.OfType<ImageEditorToolbarItem>().Any()
            ? toolbar.ToolbarItems.Any(i => i.Name == "SaveEdit")
            : toolbar.ToolbarItems.OfType<ImageEditorToolbarGroupItem>()
                .Any(item => item.Items.Any(i => i.Name == "SaveEdit"));
    }

    /// <summary>
    /// True only when the item's view is an IconToolBarItem that is currently selected. Any other
    /// view type yields false.
    /// </summary>
    internal static bool IsIconSelected(SfToolbarItem toolbarItem)
    {
        return toolbarItem.View is IconToolBarItem { IsSelected: true };
    }

    /// <summary>
    /// Hides only the first top-level item with the exact, case-sensitive name. It does nothing
    /// when no item matches. It never sets an item visible again.
    /// </summary>
    internal static void HideToolbarItem(IEnumerable<IImageEditorToolbarItem> toolbarItems, string name)
    {
        var imageEditorToolbarItem =
            (ImageEditorToolbarItem)toolbarItems.FirstOrDefault(i => i.Name == name);
        if (imageEditorToolbarItem != null) imageEditorToolbarItem.IsVisible = false;
    }

    /// <summary>
    /// Depth-first search, together with GetImageToolbar, for the item called name. It returns that
    /// item's first sub toolbar, or null. Toolbars with no ToolbarItems are skipped. For example,
    /// searching the Text tree for "TextColorOpacity" goes from the Text toolbar into TextColor's
    /// sub toolbar, where it matches, and returns the slider toolbar.
    /// </summary>
    internal static ImageEditorToolbar GetImageEditorToolbar(List<ImageEditorToolbar> toolbars, string name)
    {
        ImageEditorToolbar imageEditorToolbar = null;
        foreach (var toolbar in toolbars)
        {
            if (toolbar.ToolbarItems == null)
                continue;
            // When a toolbar holds any group item, only the group items' contents are searched.
            // Plain items beside the groups are not examined in that case.
            if (toolbar.ToolbarItems.OfType<ImageEditorToolbarGroupItem>().Any())
            {
                foreach (var item in toolbar.ToolbarItems.OfType<ImageEditorToolbarGroupItem>())
                {
                    imageEditorToolbar = GetImageToolbar(name, item.Items);
                    if (imageEditorToolbar != null) return imageEditorToolbar;
                }
            }
            else
            {
                imageEditorToolbar = GetImageToolbar(name, toolbar.ToolbarItems.OfType<ImageEditorToolbarItem>());
            }

            if (imageEditorToolbar != null)
                return imageEditorToolbar;
        }

        return null;
    }

    /// <summary>
    /// Walks the items in order. For each item it either matches by name or recurses into that
    /// item's sub toolbars through GetImageEditorToolbar. This mutual recursion is what reaches the
    /// third level of the trees.
    /// </summary>
    internal static ImageEditorToolbar GetImageToolbar(string name, IEnumerable<ImageEditorToolbarItem> toolbarItems)
    {
        ImageEditorToolbar imageEditorToolbar = null;
        foreach (var imageEditorToolbarItem in toolbarItems)
        {
            // The first name match ends the search even when that item has no sub toolbars. In
            // that case null is returned and later siblings are not examined.
            if (imageEditorToolbarItem.Name == name)
                return imageEditorToolbarItem.SubToolbars?.FirstOrDefault();
            if (imageEditorToolbarItem.SubToolbars != null && imageEditorToolbarItem.SubToolbars.Count > 0)
                imageEditorToolbar = GetImageEditorToolbar(imageEditorToolbarItem.SubToolbars, name);
            if (imageEditorToolbar != null)
                return imageEditorToolbar;
        }

        return null;
    }

    /// <summary>
    /// Sets IsVisible on items called name anywhere in this toolbar's tree. Group items are
    /// descended into when present, as in GetImageEditorToolbar. Otherwise the plain items are
    /// walked by the overload below.
    /// </summary>
    internal static void SetToolbarItemVisibility(string name, bool isVisible, ImageEditorToolbar toolbar)
    {
        if (toolbar.ToolbarItems.OfType<ImageEditorToolbarGroupItem>().Any())
        {
            foreach (var item in toolbar.ToolbarItems.OfType<ImageEditorToolbarGroupItem>())
                SetToolbarItemVisibility(name, isVisible, item.Items);
        }
        else
        {
            SetToolbarItemVisibility(name, isVisible, toolbar.ToolbarItems.OfType<ImageEditorToolbarItem>());
        }
    }

    /// <summary>
    /// In each item list, at most the first matching item is changed. Sub toolbars of items that
    /// come before it are searched recursively. A name repeated in different nested toolbars can
    /// therefore be changed in several places in one call.
    /// </summary>
    internal static void SetToolbarItemVisibility(string name, bool isVisble,
        IEnumerable<ImageEditorToolbarItem> toolbarItems)
    {
        foreach (var imageEditorToolbarItem in toolbarItems)
        {
            if (imageEditorToolbarItem.Name == name)
            {
                imageEditorToolbarItem.IsVisible = isVisble;
                // Stops the walk of this list. Items after the match, and their sub toolbars, are
                // not visited.
                break;
            }

            if (imageEditorToolbarItem.SubToolbars != null && imageEditorToolbarItem.SubToolbars.Count > 0)
                foreach (var subToolbar in imageEditorToolbarItem.SubToolbars)
                    SetToolbarItemVisibility(name, isVisble, subToolbar);
        }
    }

    /// <summary>
    /// Hides each crop option whose flag is missing from cropTypes, looking only at the crop
    /// toolbar's top level. For example, Free|Square hides original, circle, ellipse and all six
    /// ratio items. Items that are already hidden stay hidden even when their flag is present.
    /// </summary>
    internal static void SetCropToolbarItemVisbility(ImageEditorToolbar cropToolbar, ImageCropType cropTypes)
    {
        if (!cropTypes.HasFlag(ImageCropType.Free)) HideToolbarItem(cropToolbar.ToolbarItems, "custom");
        if (!cropTypes.HasFlag(ImageCropType.Original)) HideToolbarItem(cropToolbar.ToolbarItems, "original");
        if (!cropTypes.HasFlag(ImageCropType.Circle)) HideToolbarItem(cropToolbar.ToolbarItems, "circle");
        if (!cropTypes.HasFlag(ImageCropType.Ellipse)) HideToolbarItem(cropToolbar.ToolbarItems, "ellipse");
        if (!cropTypes.HasFlag(ImageCropType.Square)) HideToolbarItem(cropToolbar.ToolbarItems, "square");
        // One Ratio flag controls all six fixed aspect-ratio items together. They cannot be shown
        // or hidden one at a time here.
        if (!cropTypes.HasFlag(ImageCropType.Ratio))
        {
            HideToolbarItem(cropToolbar.ToolbarItems, "3:1");
            HideToolbarItem(cropToolbar.ToolbarItems, "3:2");
            HideToolbarItem(cropToolbar.ToolbarItems, "4:3");
            HideToolbarItem(cropToolbar.ToolbarItems, "5:4");
            HideToolbarItem(cropToolbar.ToolbarItems, "7:5");
            HideToolbarItem(cropToolbar.ToolbarItems, "16:9");
        }
    }

    /// <summary>
    /// Hides each shape item whose AnnotationShape flag is absent. Each flag maps to exactly one
    /// item of the same name. Missing items are ignored by HideToolbarItem.
    /// </summary>
    internal static void SetShapeToolbarItemVisbility(ImageEditorToolbar shapeToolbar, AnnotationShape shapes)
    {
        if (!shapes.HasFlag(AnnotationShape.Arrow)) HideToolbarItem(shapeToolbar.ToolbarItems, "Arrow");
        if (!shapes.HasFlag(AnnotationShape.Circle)) HideToolbarItem(shapeToolbar.ToolbarItems, "Circle");
        if (!shapes.HasFlag(AnnotationShape.Dotted)) HideToolbarItem(shapeToolbar.ToolbarItems, "Dotted");
        if (!shapes.HasFlag(AnnotationShape.DottedArrow))
            HideToolbarItem(shapeToolbar.ToolbarItems, "DottedArrow");
        if (!shapes.HasFlag(AnnotationShape.DottedDoubleArrow))
            HideToolbarItem(shapeToolbar.ToolbarItems, "DottedDoubleArrow");
        if (!shapes.HasFlag(AnnotationShape.DoubleArrow))
            HideToolbarItem(shapeToolbar.ToolbarItems, "DoubleArrow");
        if (!shapes.HasFlag(AnnotationShape.Line)) HideToolbarItem(shapeToolbar.ToolbarItems, "Line");
        if (!shapes.HasFlag(AnnotationShape.Rectangle))
            HideToolbarItem(shapeToolbar.ToolbarItems, "Rectangle");
        if (!shapes.HasFlag(AnnotationShape.Polygon)) HideToolbarItem(shapeToolbar.ToolbarItems, "Polygon");
        if (!shapes.HasFlag(AnnotationShape.Polyline))
            HideToolbarItem(shapeToolbar.ToolbarItems, "Polyline");
    }

    /// <summary>
    /// Same scheme for the effect items, keyed by ImageEffect flags. Note that
    /// CreateEffectsToolbar's shared slider stays attached to hidden items.
    /// </summary>
    internal static void SetEffectsToolbarItemVisbility(ImageEditorToolbar effectsToolbar, ImageEffect effects)
    {
        if (!effects.HasFlag(ImageEffect.Blur)) HideToolbarItem(effectsToolbar.ToolbarItems, "Blur");
        if (!effects.HasFlag(ImageEffect.Brightness))
            HideToolbarItem(effectsToolbar.ToolbarItems, "Brightness");
        if (!effects.HasFlag(ImageEffect.Contrast)) HideToolbarItem(effectsToolbar.ToolbarItems, "Contrast");
        if (!effects.HasFlag(ImageEffect.Exposure)) HideToolbarItem(effectsToolbar.ToolbarItems, "Exposure");
        if (!effects.HasFlag(ImageEffect.Hue)) HideToolbarItem(effectsToolbar.ToolbarItems, "Hue");
        if (!effects.HasFlag(ImageEffect.Opacity)) HideToolbarItem(effectsToolbar.ToolbarItems, "Opacity");
        if (!effects.HasFlag(ImageEffect.Saturation))
            HideToolbarItem(effectsToolbar.ToolbarItems, "Saturation");
        if (!effects.HasFlag(ImageEffect.Sharpen)) HideToolbarItem(effectsToolbar.ToolbarItems, "Sharpen");
    }

    /// <summary>
    /// With a slider given, returns the slider item wrapping that exact slider instance. Without
    /// one, returns the first slider item of any kind. A null toolbar, or no match, yields null.
    /// </summary>
    internal static SliderToolBarItem GetSliderToolbar(SfToolbar toolbar, SfSlider slider = null)
    {
        if (slider != null)
            return toolbar?.Items
                .FirstOrDefault(i => i.View is SliderToolBarItem sliderToolBarItem && sliderToolBarItem.Slider == slider)
                ?.View as SliderToolBarItem;

        return toolbar?.Items.FirstOrDefault(i => i.View is SliderToolBarItem)?.View as SliderToolBarItem;
    }

    /// <summary>
    /// Sets the keyboard-pressed state only when the item's view is an IconToolBarItem. It does
    /// nothing for a null item or any other view.
    /// </summary>
    internal static void SetIconKeyboardState(ImageEditorToolbarItem imageEditorToolbarItem, bool isPressed)
    {
        if (imageEditorToolbarItem?.View is IconToolBarItem iconToolbarItem) iconToolbarItem.IsKeyboardPressed = isPressed;
    }

    /// <summary>
    /// Orders the visible toolbar views by their Grid row in horizontal orientation, or by Grid
    /// column otherwise. The order is descending when shift is pressed. A null list or one with a
    /// single item is returned as the same instance. Any other input yields a new list.
    /// </summary>
    internal static List<View> ChangeVisibleChildrenOrder(List<View> visibleToolbars, bool isShiftkeyPressed,
        ToolbarOrientation orientation)
    {
        // For example, rows 2, 0 and 1 give the order 0, 1, 2, or 2, 1, 0 with shift. OrderBy is
        // stable, so views that share a row keep their input order.
        return visibleToolbars is not { Count: > 1 }
            ? visibleToolbars
            : orientation == ToolbarOrientation.Horizontal
                ? (isShiftkeyPressed
                    ? visibleToolbars.OrderByDescending(t => Microsoft.Maui.Controls.Grid.GetRow(t)).ToList()
                    : visibleToolbars.OrderBy(t => Microsoft.Maui.Controls.Grid.GetRow(t)).ToList())
                : (isShiftkeyPressed
                    ? visibleToolbars.OrderByDescending(t => Microsoft.Maui.Controls.Grid.GetColumn(t)).ToList()
                    : visibleToolbars.OrderBy(t => Microsoft.Maui.Controls.Grid.GetColumn(t)).ToList());
    }

    /// <summary>
    /// Appends one "Color" item per palette entry to the sub toolbar of the item called
    /// toolbarName, keeping the opacity section at the end. Nothing happens if that sub toolbar is
    /// not found. When the opacity item is absent, the colors are simply appended after the
    /// existing items.
    /// </summary>
    private static void CreateColorPaletteItems(ImageEditorToolbarSettings toolbarSettings, List<ImageEditorToolbar> toolbars, string toolbarName, string toolbarOpacityName)
    {
        var intensityToolbar = GetImageEditorToolbar(toolbars, toolbarName);
        if (intensityToolbar == null)
            return;
        List<IImageEditorToolbarItem>? trailingItems = null;
        var opacityItem =
            intensityToolbar.ToolbarItems.FirstOrDefault(i => i.Name == toolbarOpacityName);
        var lastSeparatorItem =
            intensityToolbar.ToolbarItems.LastOrDefault(i => i.Name == "Separator");
        // When an opacity item exists, everything from the last separator to the end is lifted out
        // first so the colors land before it. Without a separator, only the opacity item is moved.
        if (opacityItem != null)
        {
            if (lastSeparatorItem != null)
            {
                var index = intensityToolbar.ToolbarItems.IndexOf(lastSeparatorItem);
                trailingItems = new List<IImageEditorToolbarItem>();
                // Removes items from the end backwards so that earlier indexes stay valid.
                // trailingItems is filled in reverse order. For example, [Back, Separator,
                // Opacity] leaves [Back] and collects [Opacity, Separator].
                for (var i = intensityToolbar.ToolbarItems.Count - 1; i >= index; i--)
                {
                    var toolbarItem = intensityToolbar.ToolbarItems[i];
                    trailingItems.Add(toolbarItem);
                    intensityToolbar.ToolbarItems.Remove(toolbarItem);
                }
            }
            else
            {
                intensityToolbar.ToolbarItems.Remove(opacityItem);
            }
        }

        // Each palette color becomes its own item. Every color item shares the name "Color" and is
        // told apart only by its Color value.
        foreach (var color in toolbarSettings.ColorPalette)
            intensityToolbar.ToolbarItems.Add(
                new ImageEditorToolbarItem
                {
                    Name = "Color",
                    Color = color,
                    ShowTooltip = false
                });
        if (opacityItem != null)
        {
            if (lastSeparatorItem != null && trailingItems != null)
            {
                // Reversing restores the original order. Continuing the example with three palette
                // colors, the result is [Back, Color, Color, Color, Separator, Opacity].
                trailingItems.Reverse();
                foreach (var trailingItem in trailingItems)
                    intensityToolbar.ToolbarItems.Add(trailingItem);
            }
            else
            {
                intensityToolbar.ToolbarItems.Add(opacityItem);
            }
        }
    }
}
}
