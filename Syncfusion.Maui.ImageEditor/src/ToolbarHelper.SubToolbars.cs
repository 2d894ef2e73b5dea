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
    internal static void CreateTextToolbar(ImageEditorToolbarItem imageEditorToolbarItem)
    {
        var toolbar = new ImageEditorToolbar();
        var items = new List<IImageEditorToolbarItem>();
        AddItemsToToolbar("Text", items, true);
        toolbar.ToolbarItems = items;
        var subToolbars = new List<ImageEditorToolbar> { toolbar };
        imageEditorToolbarItem.SubToolbars = subToolbars;
        var imageEditorToolbarItem1 =
            (ImageEditorToolbarItem)toolbar.ToolbarItems.FirstOrDefault(i => i.Name == "FontFamily");
        if (imageEditorToolbarItem1 != null)
        {
            imageEditorToolbarItem1.SubToolbarOverlay = false;
            var toolbar1 = new ImageEditorToolbar();
            var items1 = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("FontFamily", items1, true);
            toolbar1.ToolbarItems = items1;
            var list1 = new List<ImageEditorToolbar> { toolbar1 };
            imageEditorToolbarItem1.SubToolbars = list1;
        }

        var imageEditorToolbarItem2 =
            (ImageEditorToolbarItem)toolbar.ToolbarItems.FirstOrDefault(i => i.Name == "TextColor");
        if (imageEditorToolbarItem2 != null)
        {
            imageEditorToolbarItem2.SubToolbarOverlay = false;
            var toolbar2 = new ImageEditorToolbar();
            var items2 = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("TextColor", items2, true);
            toolbar2.ToolbarItems = items2;
            var list2 = new List<ImageEditorToolbar> { toolbar2 };
            imageEditorToolbarItem2.SubToolbars = list2;
            var imageEditorToolbarItem3 =
                (ImageEditorToolbarItem)toolbar2.ToolbarItems.FirstOrDefault(i => i.Name == "TextColorOpacity");
            if (imageEditorToolbarItem3 != null)
            {
                imageEditorToolbarItem3.SubToolbarOverlay = false;
                var toolbar3 = new ImageEditorToolbar();
                var list3 = new List<IImageEditorToolbarItem>
                {
                    new ImageEditorToolbarItem { Name = "TextColorOpacitySlider", ShowTooltip = false }
                };
                toolbar3.ToolbarItems = list3;
                var list4 = new List<ImageEditorToolbar> { toolbar3 };
                imageEditorToolbarItem3.SubToolbars = list4;
            }
        }

        var imageEditorToolbarItem4 =
            (ImageEditorToolbarItem)toolbar.ToolbarItems.FirstOrDefault(i => i.Name == "TextBackground");
        if (imageEditorToolbarItem4 != null)
        {
            imageEditorToolbarItem4.SubToolbarOverlay = false;
            var toolbar4 = new ImageEditorToolbar();
            var items3 = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("TextBackground", items3, true);
            toolbar4.ToolbarItems = items3;
            var list5 = new List<ImageEditorToolbar> { toolbar4 };
            imageEditorToolbarItem4.SubToolbars = list5;
            var imageEditorToolbarItem5 =
                (ImageEditorToolbarItem)toolbar4.ToolbarItems.FirstOrDefault(i => i.Name == "TextBackgroundOpacity");
            if (imageEditorToolbarItem5 != null)
            {
                imageEditorToolbarItem5.SubToolbarOverlay = false;
                var toolbar5 = new ImageEditorToolbar();
                var list6 = new List<IImageEditorToolbarItem>
                {
                    new ImageEditorToolbarItem { Name = "TextBackgroundOpacitySlider", ShowTooltip = false }
                };
                toolbar5.ToolbarItems = list6;
                var list7 = new List<ImageEditorToolbar> { toolbar5 };
                imageEditorToolbarItem5.SubToolbars = list7;
            }
        }

        var imageEditorToolbarItem6 =
            (ImageEditorToolbarItem)toolbar.ToolbarItems.FirstOrDefault(i => i.Name == "FontAttributes");
        if (imageEditorToolbarItem6 != null)
        {
            imageEditorToolbarItem6.SubToolbarOverlay = false;
            var toolbar6 = new ImageEditorToolbar();
            var items4 = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("FontAttributes", items4, true);
            toolbar6.ToolbarItems = items4;
            var list8 = new List<ImageEditorToolbar> { toolbar6 };
            imageEditorToolbarItem6.SubToolbars = list8;
        }

        var imageEditorToolbarItem7 =
            (ImageEditorToolbarItem)toolbar.ToolbarItems.FirstOrDefault(i => i.Name == "TextAlignment");
        if (imageEditorToolbarItem7 != null)
        {
            imageEditorToolbarItem7.SubToolbarOverlay = false;
            var toolbar7 = new ImageEditorToolbar();
            var items5 = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("TextAlignment", items5, true);
            toolbar7.ToolbarItems = items5;
            var list9 = new List<ImageEditorToolbar> { toolbar7 };
            imageEditorToolbarItem7.SubToolbars = list9;
        }
    }

    internal static void CreatePenToolbar(ImageEditorToolbarItem imageEditorToolbarItem)
    {
        var toolbar = new ImageEditorToolbar();
        var items = new List<IImageEditorToolbarItem>();
        AddItemsToToolbar("Pen", items, true);
        toolbar.ToolbarItems = items;
        var subToolbars = new List<ImageEditorToolbar> { toolbar };
        imageEditorToolbarItem.SubToolbars = subToolbars;

        var imageEditorToolbarItem1 =
            (ImageEditorToolbarItem)toolbar.ToolbarItems.FirstOrDefault(i => i.Name == "PenStrokeThickness");
        if (imageEditorToolbarItem1 != null)
        {
            imageEditorToolbarItem1.SubToolbarOverlay = false;
            var toolbar1 = new ImageEditorToolbar();
            var list1 = new List<IImageEditorToolbarItem>
                { new ImageEditorToolbarItem { Name = "PenStrokeThicknessSlider", ShowTooltip = false } };
            toolbar1.ToolbarItems = list1;
            var list2 = new List<ImageEditorToolbar> { toolbar1 };
            imageEditorToolbarItem1.SubToolbars = list2;
        }

        var imageEditorToolbarItem2 =
            (ImageEditorToolbarItem)toolbar.ToolbarItems.FirstOrDefault(i => i.Name == "PenStrokeColor");
        if (imageEditorToolbarItem2 != null)
        {
            imageEditorToolbarItem2.SubToolbarOverlay = false;
            var toolbar2 = new ImageEditorToolbar();
            var items1 = new List<IImageEditorToolbarItem>();
            AddItemsToToolbar("PenStrokeColor", items1, true);
            toolbar2.ToolbarItems = items1;
            var list3 = new List<ImageEditorToolbar> { toolbar2 };
            imageEditorToolbarItem2.SubToolbars = list3;
            var imageEditorToolbarItem3 =
                (ImageEditorToolbarItem)toolbar2.ToolbarItems.FirstOrDefault(i => i.Name == "PenStrokeOpacity");
            if (imageEditorToolbarItem3 != null)
            {
                imageEditorToolbarItem3.SubToolbarOverlay = false;
                var toolbar3 = new ImageEditorToolbar();
                var list4 = new List<IImageEditorToolbarItem>
                {
                    new ImageEditorToolbarItem { Name = "PenStrokeOpacitySlider", ShowTooltip = false }
                };
                toolbar3.ToolbarItems = list4;
                var list5 = new List<ImageEditorToolbar> { toolbar3 };
                imageEditorToolbarItem3.SubToolbars = list5;
            }
        }
    }

    internal static void CreateEffectsToolbar(ImageEditorToolbarItem imageEditorToolbarItem)
    {
        var toolbar = new ImageEditorToolbar();
        var items = new List<IImageEditorToolbarItem>();
        AddItemsToToolbar("Effects", items, true);
        toolbar.ToolbarItems = items;
        var subToolbars = new List<ImageEditorToolbar> { toolbar };
        imageEditorToolbarItem.SubToolbars = subToolbars;
        var toolbar1 = new ImageEditorToolbar();
        var list1 = new List<IImageEditorToolbarItem>
            { new ImageEditorToolbarItem { Name = "EffectsSlider", ShowTooltip = false } };
        toolbar1.ToolbarItems = list1;
        var list2 = new List<ImageEditorToolbar> { toolbar1 };
        foreach (var imageEditorToolbarItem1 in toolbar.ToolbarItems.OfType<ImageEditorToolbarItem>())
            if (imageEditorToolbarItem1.Name != "Back" && imageEditorToolbarItem1.Name != "Separator")
            {
                imageEditorToolbarItem1.SubToolbarOverlay = false;
                imageEditorToolbarItem1.SubToolbars = list2;
            }
    }

    internal static bool ContainsSaveIcon(ImageEditorToolbar toolbar)
    {
        return toolbar.ToolbarItems.OfType<ImageEditorToolbarItem>().Any()
            ? toolbar.ToolbarItems.Any(i => i.Name == "SaveEdit")
            : toolbar.ToolbarItems.OfType<ImageEditorToolbarGroupItem>()
                .Any(item => item.Items.Any(i => i.Name == "SaveEdit"));
    }

    internal static bool IsIconSelected(SfToolbarItem toolbarItem)
    {
        return toolbarItem.View is IconToolBarItem { IsSelected: true };
    }

    internal static void SetToolbarItemVisiibility(IEnumerable<IImageEditorToolbarItem> toolbarItems, string name)
    {
        var imageEditorToolbarItem =
            (ImageEditorToolbarItem)toolbarItems.FirstOrDefault(i => i.Name == name);
        if (imageEditorToolbarItem != null) imageEditorToolbarItem.IsVisible = false;
    }

    internal static ImageEditorToolbar GetImageEditorToolbar(List<ImageEditorToolbar> toolbars, string name)
    {
        ImageEditorToolbar imageEditorToolbar = null;
        foreach (var toolbar in toolbars)
        {
            if (toolbar.ToolbarItems == null)
                continue;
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

    internal static ImageEditorToolbar GetImageToolbar(string name, IEnumerable<ImageEditorToolbarItem> toolbarItems)
    {
        ImageEditorToolbar imageEditorToolbar = null;
        foreach (var imageEditorToolbarItem in toolbarItems)
        {
            if (imageEditorToolbarItem.Name == name)
                return imageEditorToolbarItem.SubToolbars?.FirstOrDefault();
            if (imageEditorToolbarItem.SubToolbars != null && imageEditorToolbarItem.SubToolbars.Count > 0)
                imageEditorToolbar = GetImageEditorToolbar(imageEditorToolbarItem.SubToolbars, name);
            if (imageEditorToolbar != null)
                return imageEditorToolbar;
        }

        return null;
    }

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

    internal static void SetToolbarItemVisibility(string name, bool isVisble,
        IEnumerable<ImageEditorToolbarItem> toolbarItems)
    {
        foreach (var imageEditorToolbarItem in toolbarItems)
        {
            if (imageEditorToolbarItem.Name == name)
            {
                imageEditorToolbarItem.IsVisible = isVisble;
                break;
            }

            if (imageEditorToolbarItem.SubToolbars != null && imageEditorToolbarItem.SubToolbars.Count > 0)
                foreach (var subToolbar in imageEditorToolbarItem.SubToolbars)
                    SetToolbarItemVisibility(name, isVisble, subToolbar);
        }
    }

    internal static void SetCropToolbarItemVisbility(ImageEditorToolbar cropToolbar, ImageCropType cropTypes)
    {
        if (!cropTypes.HasFlag(ImageCropType.Free)) SetToolbarItemVisiibility(cropToolbar.ToolbarItems, "custom");
        if (!cropTypes.HasFlag(ImageCropType.Original)) SetToolbarItemVisiibility(cropToolbar.ToolbarItems, "original");
        if (!cropTypes.HasFlag(ImageCropType.Circle)) SetToolbarItemVisiibility(cropToolbar.ToolbarItems, "circle");
        if (!cropTypes.HasFlag(ImageCropType.Ellipse)) SetToolbarItemVisiibility(cropToolbar.ToolbarItems, "ellipse");
        if (!cropTypes.HasFlag(ImageCropType.Square)) SetToolbarItemVisiibility(cropToolbar.ToolbarItems, "square");
        if (!cropTypes.HasFlag(ImageCropType.Ratio))
        {
            SetToolbarItemVisiibility(cropToolbar.ToolbarItems, "3:1");
            SetToolbarItemVisiibility(cropToolbar.ToolbarItems, "3:2");
            SetToolbarItemVisiibility(cropToolbar.ToolbarItems, "4:3");
            SetToolbarItemVisiibility(cropToolbar.ToolbarItems, "5:4");
            SetToolbarItemVisiibility(cropToolbar.ToolbarItems, "7:5");
            SetToolbarItemVisiibility(cropToolbar.ToolbarItems, "16:9");
        }
    }

    internal static void SetShapeToolbarItemVisbility(ImageEditorToolbar shapeToolbar, AnnotationShape shapes)
    {
        if (!shapes.HasFlag(AnnotationShape.Arrow)) SetToolbarItemVisiibility(shapeToolbar.ToolbarItems, "Arrow");
        if (!shapes.HasFlag(AnnotationShape.Circle)) SetToolbarItemVisiibility(shapeToolbar.ToolbarItems, "Circle");
        if (!shapes.HasFlag(AnnotationShape.Dotted)) SetToolbarItemVisiibility(shapeToolbar.ToolbarItems, "Dotted");
        if (!shapes.HasFlag(AnnotationShape.DottedArrow))
            SetToolbarItemVisiibility(shapeToolbar.ToolbarItems, "DottedArrow");
        if (!shapes.HasFlag(AnnotationShape.DottedDoubleArrow))
            SetToolbarItemVisiibility(shapeToolbar.ToolbarItems, "DottedDoubleArrow");
        if (!shapes.HasFlag(AnnotationShape.DoubleArrow))
            SetToolbarItemVisiibility(shapeToolbar.ToolbarItems, "DoubleArrow");
        if (!shapes.HasFlag(AnnotationShape.Line)) SetToolbarItemVisiibility(shapeToolbar.ToolbarItems, "Line");
        if (!shapes.HasFlag(AnnotationShape.Rectangle))
            SetToolbarItemVisiibility(shapeToolbar.ToolbarItems, "Rectangle");
        if (!shapes.HasFlag(AnnotationShape.Polygon)) SetToolbarItemVisiibility(shapeToolbar.ToolbarItems, "Polygon");
        if (!shapes.HasFlag(AnnotationShape.Polyline))
            SetToolbarItemVisiibility(shapeToolbar.ToolbarItems, "Polyline");
    }

    internal static void SetEffectsToolbarItemVisbility(ImageEditorToolbar effectsToolbar, ImageEffect effects)
    {
        if (!effects.HasFlag(ImageEffect.Blur)) SetToolbarItemVisiibility(effectsToolbar.ToolbarItems, "Blur");
        if (!effects.HasFlag(ImageEffect.Brightness))
            SetToolbarItemVisiibility(effectsToolbar.ToolbarItems, "Brightness");
        if (!effects.HasFlag(ImageEffect.Contrast)) SetToolbarItemVisiibility(effectsToolbar.ToolbarItems, "Contrast");
        if (!effects.HasFlag(ImageEffect.Exposure)) SetToolbarItemVisiibility(effectsToolbar.ToolbarItems, "Exposure");
        if (!effects.HasFlag(ImageEffect.Hue)) SetToolbarItemVisiibility(effectsToolbar.ToolbarItems, "Hue");
        if (!effects.HasFlag(ImageEffect.Opacity)) SetToolbarItemVisiibility(effectsToolbar.ToolbarItems, "Opacity");
        if (!effects.HasFlag(ImageEffect.Saturation))
            SetToolbarItemVisiibility(effectsToolbar.ToolbarItems, "Saturation");
        if (!effects.HasFlag(ImageEffect.Sharpen)) SetToolbarItemVisiibility(effectsToolbar.ToolbarItems, "Sharpen");
    }

    internal static SliderToolBarItem GetSliderToolbar(SfToolbar toolbar, SfSlider slider = null)
    {
        if (slider != null)
            return toolbar?.Items
                .FirstOrDefault(i => i.View is SliderToolBarItem sliderToolBarItem && sliderToolBarItem.Slider == slider)
                ?.View as SliderToolBarItem;

        return toolbar?.Items.FirstOrDefault(i => i.View is SliderToolBarItem)?.View as SliderToolBarItem;
    }

    internal static void SetIconKeyboardState(ImageEditorToolbarItem imageEditorToolbarItem, bool isPressed)
    {
        if (imageEditorToolbarItem?.View is IconToolBarItem iconToolbarItem) iconToolbarItem.IsKeyboardPressed = isPressed;
    }

    internal static List<View> ChangeVisibleChildrenOrder(List<View> visibleToolbars, bool isShiftkeyPressed,
        ToolbarOrientation orientation)
    {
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

    private static void CreateColorPaletteItems(ImageEditorToolbarSettings toolbarSettings, List<ImageEditorToolbar> toolbars, string toolbarName, string toolbarOpacityName)
    {
        var intensityToolbar = GetImageEditorToolbar(toolbars, toolbarName);
        if (intensityToolbar == null)
            return;
        var list = (List<IImageEditorToolbarItem>)null;
        var imageEditorToolbarItem1 =
            intensityToolbar.ToolbarItems.FirstOrDefault(i => i.Name == toolbarOpacityName);
        var imageEditorToolbarItem2 =
            intensityToolbar.ToolbarItems.LastOrDefault(i => i.Name == "Separator");
        if (imageEditorToolbarItem1 != null)
        {
            if (imageEditorToolbarItem2 != null)
            {
                var index = intensityToolbar.ToolbarItems.IndexOf(imageEditorToolbarItem2);
                list = new List<IImageEditorToolbarItem>();
                for (var i = intensityToolbar.ToolbarItems.Count - 1; i >= index; i--)
                {
                    var toolbarItem = intensityToolbar.ToolbarItems[i];
                    list.Add(toolbarItem);
                    intensityToolbar.ToolbarItems.Remove(toolbarItem);
                }
            }
            else
            {
                intensityToolbar.ToolbarItems.Remove(imageEditorToolbarItem1);
            }
        }

        foreach (var color in toolbarSettings.ColorPalette)
            intensityToolbar.ToolbarItems.Add(
                new ImageEditorToolbarItem
                {
                    Name = "Color",
                    Color = color,
                    ShowTooltip = false
                });
        if (imageEditorToolbarItem1 != null)
        {
            if (imageEditorToolbarItem2 != null && list != null)
            {
                list.Reverse();
                foreach (var imageEditorToolbarItem3 in list)
                    intensityToolbar.ToolbarItems.Add(imageEditorToolbarItem3);
            }
            else
            {
                intensityToolbar.ToolbarItems.Add(imageEditorToolbarItem1);
            }
        }
    }
}
}
