/*
 * Drives SfImageEditor three ways: through its public calls, through touches sent at picture
 * coordinates, and through taps on the toolbar items it shows. State is read back mostly by
 * serializing the annotations to XML and parsing each AnnotationDetails entry, or by decoding the
 * pixels of a saved result. Stroke and Tap run a layout pass, so new views have frames before they
 * are touched or inspected. Until polls for work the editor does later, and Texts swaps the
 * localization resource manager for a dictionary.
 */
using System.Resources;
using System.Xml.Linq;
using Microsoft.Maui.Hosting;
using SkiaSharp;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Core.Localization;
using Syncfusion.Maui.ImageEditor;
using Syncfusion.Maui.Sliders;

namespace meinhaushalt.Tests;

/// <summary>
/// The image editor's annotations (shapes, pen, text, custom views; order, flattening, serialization, undo) and its
/// toolbar (model, visibility, taps, effect slider, browse) and texts, on the picture the tests make (left red, right blue).
/// </summary>
public partial class ImageEditorTests
{
    [Fact]
    public void AddsSelectsOrdersAndDeletesAnnotations()
    {
        var editor = Show(Picture("a.png", 100, 50));
        var events = new List<string>();
        // Events are recorded in order, so each add can be seen unselecting the previous
        // annotation and selecting the new one.
        editor.AnnotationSelected += (_, e) => events.Add("selected " + e.AnnotationSettings.Id);
        editor.AnnotationUnselected += (_, e) => events.Add("unselected " + e.AnnotationSettings.Id);

        editor.AddCustomAnnotationView(new Label { Text = "custom" }, new ImageEditorAnnotationSettings { Id = "custom" });
        // Every shape but Pen, which needs touches, and Text, which AddText adds below.
        var shapes = Enum.GetValues<AnnotationShape>().Where(s => s is not (AnnotationShape.Pen or AnnotationShape.Text)).ToList();
        foreach (var shape in shapes)
        {
            // Polygon is the one shape given points; the others get none.
            editor.AddShape(shape, new ImageEditorShapeSettings { Id = shape.ToString(), Points = shape == AnnotationShape.Polygon ? [new(10, 10), new(50, 10), new(30, 40)] : null! });
        }

        editor.AddText("Hi", new ImageEditorTextSettings { Id = "Text" });

        // The custom view is absent: only shapes and text appear in the serialization.
        Assert.Equal(shapes.Select(s => s.ToString()).Append("Text"), Annotations(editor).Select(a => a.Kind));
        // The polygon's bounds are the extent of its points: x 10 to 50 and y 10 to 40 give
        // 10,10,40,30.
        Assert.Equal("10,10,40,30", Annotations(editor).Single(a => a.Kind == "Polygon").Bounds);
        // Adding the custom view selected it; adding the first shape unselected it and selected
        // the Rectangle.
        Assert.Equal(["selected custom", "unselected custom", "selected Rectangle"], events.Take(3));
        editor.SelectAnnotation("Rectangle");
        // Text, added last, was still selected.
        Assert.Equal(["unselected Text", "selected Rectangle"], events.TakeLast(2));
        // The order calls act on the selected Rectangle (to the top, one step down, then to the
        // bottom), read from the bottom-first list.
        editor.BringToFront();
        Assert.Equal("Rectangle", Annotations(editor)[^1].Kind);
        editor.SendBackward();
        Assert.Equal("Rectangle", Annotations(editor)[^2].Kind);
        editor.SendToBack();
        Assert.Equal("Rectangle", Annotations(editor)[0].Kind);
        editor.DeleteAnnotation();
        Assert.DoesNotContain("Rectangle", Annotations(editor).Select(a => a.Kind));
        editor.ClearAnnotations();
        Assert.Empty(Annotations(editor));
    }

    [Fact]
    public async Task PenDrawsTheStrokeOfTheTouchPoints()
    {
        var editor = Show(Picture("a.png", 100, 50));
        editor.AddShape(AnnotationShape.Pen, new ImageEditorShapeSettings { Color = Colors.White, StrokeThickness = 4 });

        // A left-to-right line through the middle row of a picture that is red on the left and
        // blue on the right.
        Stroke(editor, new(10, 25), new(50, 25), new(90, 25));

        Assert.Equal("Pen", Annotations(editor).Single().Kind);
        using var result = await Result(editor);
        Assert.Equal(SKColors.White, result.GetPixel(30, 25));
        Assert.Equal(SKColors.White, result.GetPixel(70, 25));
        // White at x 30 and 70 shows the line crossing both halves; x 30, y 10 lies above the line
        // and keeps the red.
        Assert.Equal(Red, result.GetPixel(30, 10));
    }

    [Fact]
    public async Task DrawsTheAnnotationsIntoTheSavedPictureAndTheCrop()
    {
        var editor = Show(Picture("a.png", 100, 50));
        editor.AddShape(AnnotationShape.Rectangle, new ImageEditorShapeSettings { Bounds = new(10, 20, 20, 60), IsFilled = true, Color = Colors.Lime });
        // Bounds are in percent of the 100 by 50 picture: the text box covers x 60 to 90 and y 5
        // to 45, so pixel 61,6 sits just inside its black background.
        editor.AddText("W", new ImageEditorTextSettings { Bounds = new(60, 10, 30, 80), Background = Colors.Black, TextStyle = new() { FontSize = 30, TextColor = Colors.White } });

        var location = await Save(editor, () => editor.Save(ImageFileType.Png, folder, "flat"));
        using (var saved = SKBitmap.Decode(location))
        {
            Assert.Equal(SKColors.Lime, saved.GetPixel(20, 25));
            Assert.Equal(SKColors.Black, saved.GetPixel(61, 6));
            // Some pixel of row 25 inside the text box has a red channel above 200, which the
            // white W gives over the black.
            Assert.Contains(Enumerable.Range(60, 30), x => saved.GetPixel(x, 25).Red > 200);
        }

        // The crop keeps the left 50 by 50 pixels from the origin, so the rectangle's lime stays
        // at the same pixel.
        editor.Crop(new Rect(0, 0, 50, 50));
        editor.SaveEdits();
        using var cropped = await Result(editor);
        Assert.Equal((50, 50), (cropped.Width, cropped.Height));
        Assert.Equal(SKColors.Lime, cropped.GetPixel(20, 25));
    }

    [Fact]
    public async Task DeserializingTheSerializedAnnotationsGivesTheSameAnnotations()
    {
        var editor = Show(Picture("a.png", 100, 50));
        editor.AddShape(AnnotationShape.Pen); // a pen never drawn on goes away when it is unselected
        editor.AddShape(AnnotationShape.Circle, new ImageEditorShapeSettings { Bounds = new(10, 10, 30, 30), Color = Colors.Red, IsFilled = true, Opacity = 0.5 });
        editor.AddShape(AnnotationShape.Pen);
        Stroke(editor, new(10, 40), new(30, 45), new(50, 40), new(70, 45));
        editor.AddText("Hello", new ImageEditorTextSettings { TextStyle = new() { FontSize = 20, TextColor = Colors.Yellow, FontAttributes = FontAttributes.Bold } });
        var serialized = Serialized(editor);

        var other = Show(Picture("b.png", 100, 50));
        other.Deserialize(new MemoryStream(serialized));

        // a font family that was not set is read back as empty
        static string Text(byte[] data) => System.Text.Encoding.UTF8.GetString(data).Replace("<FontFamily i:nil=\"true\"/>", "<FontFamily/>");
        // The second editor serializes to the same text, apart from that font family.
        Assert.Equal(Text(serialized), Text(Serialized(other)));
        // The pen that was never drawn on is not carried over.
        Assert.Equal(["Circle", "Pen", "Text"], Annotations(other).Select(a => a.Kind));
        // Deserializing counts as one undo step: a single Undo removes all three annotations,
        // which the editor does later, hence Until.
        other.Undo();
        await Until(() => Annotations(other).Count == 0);
        Assert.Empty(Annotations(other));
    }

    [Fact]
    public void UndoesAndRedoesAnnotationEdits()
    {
        var editor = Show(Picture("a.png", 100, 50));
        editor.AddShape(AnnotationShape.Rectangle, new ImageEditorShapeSettings { Bounds = new(10, 10, 20, 20) });
        // Dragging 20 pixels to the right on the 100 wide picture moves the rectangle by 20
        // percent, from x 10 to 30.
        Stroke(editor, new(20, 10), new(40, 10));
        Assert.Equal("30,10,20,20", Annotations(editor).Single().Bounds);

        // The first Undo takes back the move and the second the add; two Redos bring both back in
        // order.
        editor.Undo();
        Assert.Equal("10,10,20,20", Annotations(editor).Single().Bounds);
        editor.Undo();
        Assert.Empty(Annotations(editor));
        editor.Redo();
        editor.Redo();
        Assert.Equal("30,10,20,20", Annotations(editor).Single().Bounds);
    }

    [Fact]
    public void CancelTakesBackTheSelectedAnnotationsEditsAndANewOne()
    {
        var editor = Show(Picture("a.png", 100, 50));
        editor.AddShape(AnnotationShape.Rectangle, new ImageEditorShapeSettings { Id = "kept", Bounds = new(10, 10, 20, 20) });
        editor.SelectAnnotation();
        editor.SelectAnnotation("kept");
        Stroke(editor, new(20, 10), new(40, 10));
        editor.AddShape(AnnotationShape.Circle);
        // The new Circle is the selected one, so Cancel removes it, while the move of kept, no
        // longer selected, stays.
        editor.CancelEdits();
        Assert.Equal(["30,10,20,20"], Annotations(editor).Select(a => a.Bounds));
        editor.Undo();
        editor.Redo();
        // The move is still in the history: Undo, Redo and Undo end just before it.
        editor.Undo();
        Assert.Equal(["10,10,20,20"], Annotations(editor).Select(a => a.Bounds));
        editor.Redo();

        editor.SelectAnnotation("kept");
        Stroke(editor, new(40, 10), new(60, 10));
        // Now kept is selected, so Cancel takes back its second move, from 30 to 50, and leaves no
        // history entry: one Undo reaches the start.
        editor.CancelEdits();
        Assert.Equal(["30,10,20,20"], Annotations(editor).Select(a => a.Bounds));
        editor.Undo();
        Assert.Equal(["10,10,20,20"], Annotations(editor).Select(a => a.Bounds));
    }

    [Fact]
    public void ToolbarsAreGeneratedFromTheSettingsAndItemsHideAndShowAgain()
    {
        // The settings allow only Circle and Arrow, and the shape toolbar lists just those.
        var editor = Show(Picture("a.png", 100, 50), e => e.ToolbarSettings.Shapes = AnnotationShape.Circle | AnnotationShape.Arrow);

        // Items walks into sub-toolbars too, so Save is found although it is not among the main
        // toolbar's shown items.
        Assert.Contains("Save", Items(editor.Toolbars!).Select(i => i.Name));
        Assert.Equal(["Crop", "Shape", "Text", "Pen", "Effects"], Shown(editor, "MainToolbar"));
        Tap(editor, "Shape");
        Assert.Equal(["Circle", "Arrow"], Shown(editor, "Shape"));
        editor.SetToolbarItemVisibility("Pen", false);
        Assert.DoesNotContain("Pen", Shown(editor, "MainToolbar"));
        editor.SetToolbarItemVisibility("Pen", true);
        Assert.Contains("Pen", Shown(editor, "MainToolbar"));
    }

    [Fact]
    public void ToolbarTapsRunTheirActionsAndOpenSubToolbarsUnlessCancelled()
    {
        var editor = Show(Picture("a.png", 100, 50));
        var selected = new List<string?>();
        // Records every selected item's name and cancels only Text.
        editor.ToolbarItemSelected += (_, e) => (selected, e.Cancel) = (selected.Append(e.ToolbarItem.Name).ToList(), e.ToolbarItem.Name == "Text");

        Tap(editor, "Text");
        // Cancelled, Text opens no sub-toolbar.
        Assert.Empty(Shown(editor, "Text"));
        Tap(editor, "Shape");
        Assert.Contains("Circle", Shown(editor, "Shape"));
        Tap(editor, "Circle");
        Assert.Equal("Circle", Annotations(editor).Single().Kind);
        Assert.Contains("ShapeFill", Shown(editor, "ShapeProperty"));
        Tap(editor, "ShapeFill");
        // The fill toggle sets IsFilled, and Undo takes it back as one step.
        Assert.Equal("true", Annotations(editor).Single().Element.Elements().Single(e => e.Name.LocalName == "IsFilled").Value);
        editor.Undo();
        Assert.Equal("false", Annotations(editor).Single().Element.Elements().Single(e => e.Name.LocalName == "IsFilled").Value);
        // The cancelled Text tap was still reported.
        Assert.Equal(["Text", "Shape", "Circle", "ShapeFill"], selected);
    }

    [Fact]
    public async Task AfterACropByTapsBackBringsTheMainToolbarWithUndoAndSave()
    {
        var editor = Show(Picture("a.png", 40, 20));

        Tap(editor, "Crop");
        // The square crop of 40 by 20 keeps 20 by 20, the shorter side.
        Tap(editor, "square");
        Tap(editor, "SaveEdit");
        Assert.Equal(new Size(20, 20), editor.OriginalImageSize);
        // Undo is looked for among the visible items of every shown toolbar.
        Assert.Contains("Undo", Views(editor).OfType<SfToolbar>().Where(IsShown).SelectMany(t => t.Items).Where(i => i.View?.IsVisible == true).Select(i => i.Name));
        Tap(editor, "Back");
        Assert.Equal(["Crop", "Shape", "Text", "Pen", "Effects"], Shown(editor, "MainToolbar"));
        Tap(editor, "Undo");
        // Undo from the main toolbar restores the uncropped 40 by 20, and Save then writes that
        // size.
        Assert.Equal(new Size(40, 20), editor.OriginalImageSize);

        var saved = await Save(editor, () => Tap(editor, "Save"));
        using var picture = SKBitmap.Decode(saved);
        Assert.Equal((40, 20), (picture.Width, picture.Height));
    }

    [Fact]
    public async Task TheEffectSliderAppliesTheEffect()
    {
        var editor = Show(Picture("a.png", 40, 20));

        Tap(editor, "Effects");
        Tap(editor, "Brightness");
        Views(editor).OfType<SfSlider>().Single(IsShown).Value = 0.5;
        Tap(editor, "SaveEdit");

        using var result = await Result(editor);
        // The left half's green channel is checked against a range, 120 to 135, rather than one
        // value.
        Assert.InRange(result.GetPixel(2, 10).Green, 120, 135);
    }

    [Fact]
    public async Task BrowseLoadsThePickedPictureUnlessCancelled()
    {
        MauiApp.CreateBuilder();
        var other = Picture("b.png", 20, 30);
        DeviceHost.PickFile = _ => Task.FromResult<string?>(other);
        // The handler reads cancel at each event, so flipping it later changes only the next
        // Browse.
        var (cancel, browsed) = (true, 0);
        var editor = Show(Picture("a.png", 40, 20), e => e.BrowseImage += (_, args) => (browsed, args.Cancel) = (browsed + 1, cancel));

        Tap(editor, "Browse");
        await Until(() => browsed == 1);
        // The cancelled browse keeps the first picture.
        Assert.Equal(new Size(40, 20), editor.OriginalImageSize);
        cancel = false;
        Tap(editor, "Browse");
        // Waits until the source is the picked file; OriginalImageSize is read after a layout
        // pass.
        await Until(() => (editor.Source as FileImageSource)?.File == other);
        Layout(editor);
        Assert.Equal(new Size(20, 30), editor.OriginalImageSize);
    }

    [Fact]
    public async Task TextsComeFromTheResourcesTheAppNames()
    {
        // Only the saved message gets a German text; every other name gives null from Texts.
        LocalizationResourceAccessor.ResourceManager = new Texts(new() { ["Image saved successfully"] = "Bild gespeichert" });
        try
        {
            var editor = Show(Picture("a.png", 40, 20));
            await Save(editor, () => editor.Save(ImageFileType.Png, folder, "saved"));
            Assert.Contains("Bild gespeichert", Views(editor).OfType<Label>().Where(IsShown).Select(l => l.Text));
        }
        finally
        {
            // Reset in finally, so the replacement does not reach later tests.
            LocalizationResourceAccessor.ResourceManager = null;
        }
    }

    /// <summary>The annotations as the editor serializes them, bottom first: kind, bounds in percent and the whole entry.</summary>
    private static List<(string Kind, string Bounds, XElement Element)> Annotations(SfImageEditor editor)
    {
        var data = Serialized(editor);
        // An empty serialization means no annotations; otherwise every AnnotationDetails element
        // at any depth is one annotation.
        return data.Length == 0 ? [] : XDocument.Load(new MemoryStream(data)).Descendants().Where(e => e.Name.LocalName == "AnnotationDetails").Select(a =>
        {
            // Bounds are parsed with the invariant culture, as the XML numbers use a point, and
            // rounded to one decimal.
            var bounds = a.Elements().Single(e => e.Name.LocalName == "Bounds").Elements().Where(e => e.Name.LocalName is "X" or "Y" or "Width" or "Height").ToDictionary(e => e.Name.LocalName, e => Math.Round(double.Parse(e.Value, System.Globalization.CultureInfo.InvariantCulture), 1));
            return (a.Elements().Single(e => e.Name.LocalName == "AnnotationType").Value, $"{bounds["X"]},{bounds["Y"]},{bounds["Width"]},{bounds["Height"]}", a);
        }).ToList();
    }

    /// <summary>Waits (up to 5 s) until the condition holds, for the editor's own delayed work.</summary>
    private static async Task Until(Func<bool> condition)
    {
        // Polls every 20 ms for up to 5000 ms, at most 250 checks, and returns quietly on timeout,
        // leaving the caller's assert to fail.
        for (var waited = 0; waited < 5000 && !condition(); waited += 20)
        {
            await Task.Delay(20);
        }
    }

    private static byte[] Serialized(SfImageEditor editor)
    {
        using var stream = new MemoryStream();
        editor.Serialize(stream);
        return stream.ToArray();
    }

    /// <summary>A finger pressed on the first point of the picture as shown, moved through the others and lifted at the last.</summary>
    private static void Stroke(SfImageEditor editor, params Point[] points)
    {
        Layout(editor); // the page's layout pass, which comes before a finger can touch what was added
        var image = Views(editor).OfType<Image>().Single();
        var origin = new Point();
        // Adds up the frames of the image and of each parent below the editor, giving the
        // picture's origin in editor coordinates.
        for (var view = (View)image; view != editor; view = (View)view.Parent!)
        {
            origin = origin.Offset(view.Frame.X, view.Frame.Y);
        }

        for (var i = 0; i < points.Length; i++)
        {
            // The first point presses, the last releases and the ones between move; two points
            // give a press and a release only.
            editor.Touch(i == 0 ? PointerActions.Pressed : i == points.Length - 1 ? PointerActions.Released : PointerActions.Moved, origin.Offset(points[i].X, points[i].Y));
        }
    }

    /// <summary>
    /// Each item comes before the items of its sub-toolbars; a group's items are wrapped in a
    /// temporary toolbar, so the same recursion walks them.
    /// </summary>
    private static IEnumerable<IImageEditorToolbarItem> Items(IEnumerable<ImageEditorToolbar> toolbars) =>
        toolbars.SelectMany(t => t.ToolbarItems).SelectMany(i => Items(i switch
        {
            ImageEditorToolbarItem item => item.SubToolbars ?? [],
            ImageEditorToolbarGroupItem group => [new ImageEditorToolbar { ToolbarItems = group.Items.Cast<IImageEditorToolbarItem>().ToList() }],
            _ => [],
        }).Prepend(i));

    /// <summary>
    /// All logical descendant views, depth first, without the element itself.
    /// </summary>
    private static IEnumerable<View> Views(Element element) => element.LogicalChildren.OfType<View>().SelectMany(v => Views(v).Prepend(v));

    /// <summary>
    /// A view counts as shown only if it and every View ancestor are visible.
    /// </summary>
    private static bool IsShown(View view) => view.IsVisible && (view.Parent is not View parent || IsShown(parent));

    /// <summary>The names of the visible items of the toolbar with the name, as shown on the screen (none when it is not shown).</summary>
    private static List<string?> Shown(SfImageEditor editor, string toolbar) =>
        Views(editor).OfType<SfToolbar>().Where(t => t.Name == toolbar && IsShown(t)).SelectMany(t => t.Items).Where(i => i.View?.IsVisible == true).Select(i => i.Name).ToList();

    /// <summary>A finger's tap on the shown toolbar item with the name.</summary>
    private static void Tap(SfImageEditor editor, string name)
    {
        // Takes the first shown toolbar holding a visible item of that name, and toolbar.Tap must
        // return true. The layout afterwards lets the next lookup see the toolbars the tap opened.
        var toolbar = Views(editor).OfType<SfToolbar>().Where(IsShown).First(t => t.Items.Any(i => i.Name == name && i.View?.IsVisible == true));
        Assert.True(toolbar.Tap(toolbar.Items.First(i => i.Name == name && i.View?.IsVisible == true)));
        Layout(editor);
    }

    private sealed class Texts(Dictionary<string, string> texts) : ResourceManager
    {
        /// <summary>
        /// Names not in the dictionary give null; the culture is ignored.
        /// </summary>
        public override string? GetString(string name, System.Globalization.CultureInfo? culture) => texts.GetValueOrDefault(name);
    }
}
