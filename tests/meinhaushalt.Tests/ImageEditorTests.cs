/*
 * Builds small two-colour PNG files in a per-test temp folder, loads each into an SfImageEditor
 * placed in a window and laid out, and checks the editor's results by decoding its image stream
 * with SkiaSharp. Show and Layout must run before any edit. Result and Dimensions read the current
 * picture with edits included. Save turns the ImageSaved event into an awaitable path. For the
 * 40x20 picture, columns 0..19 are red and 20..39 are blue, so the expected pixels can be worked
 * out from where each edit moves those halves.
 */
using SkiaSharp;
using Syncfusion.Maui.ImageEditor;

namespace meinhaushalt.Tests;

/// <summary>
/// The image editor's jobs on a small picture the test makes (40x20, left half red, right half blue): load, rotate and
/// flip, crop, effects, zoom, undo/redo/reset, save and the picture's stream.
/// </summary>
public partial class ImageEditorTests : IDisposable
{
    /// <summary>
    /// Each colour has one channel at 200 and the rest at 0, so 255, 0 or a value in between shows
    /// that an effect changed a channel.
    /// </summary>
    private static readonly SKColor Red = new(200, 0, 0), Blue = new(0, 0, 200);
    /// <summary>
    /// xUnit builds one instance per test, so each test gets its own folder; Dispose deletes it
    /// with everything in it.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory("imageeditor").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public void LoadsThePictureOfTheSource()
    {
        var loaded = 0;
        // The handler is attached through the before callback, so it is in place before the first
        // layout loads the picture and counts exactly one load.
        var editor = Show(Picture("a.png", 40, 20), e => e.ImageLoaded += (_, _) => loaded++);

        Assert.Equal(1, loaded);
        Assert.Equal(new Size(40, 20), editor.OriginalImageSize);
        Assert.Equal(new Size(40, 20), editor.ImageRenderedSize);

        // Replacing Source and laying out again must load the new file, raising the count to 2 and
        // giving its 20x30 size.
        editor.Source = ImageSource.FromFile(Picture("b.png", 20, 30));
        Layout(editor);
        Assert.Equal(2, loaded);
        Assert.Equal(new Size(20, 30), editor.OriginalImageSize);
    }

    [Fact]
    public async Task RotatesAndFlipsThePixels()
    {
        var editor = Show(Picture("a.png", 40, 20));

        // The expected pixels imply a clockwise quarter turn: 40x20 becomes 20x40 with the red
        // half on top.
        editor.Rotate();
        using (var turned = await Result(editor))
        {
            Assert.Equal((20, 40), (turned.Width, turned.Height));
            Assert.Equal(Red, turned.GetPixel(10, 5));
            Assert.Equal(Blue, turned.GetPixel(10, 35));
        }

        // The flip acts on the rotated picture, so blue comes to the top while the rendered size
        // stays 20x40.
        editor.Flip(ImageFlipDirection.Vertical);
        using var flipped = await Result(editor);
        Assert.Equal(Blue, flipped.GetPixel(10, 5));
        Layout(editor);
        Assert.Equal(new Size(20, 40), editor.ImageRenderedSize);
    }

    /// <summary>
    /// Expected size, then the red channel at (0,0) and at (width/2-1, height/2). Square keeps a
    /// centred 20x20 whose column 9 is original column 19, still red. Circle and Ellipse leave red
    /// 0 in the corner. 1:2 gives 10x20, the rectangle gives the red top-left 10x10, and cancel
    /// keeps 40x20.
    /// </summary>
    [Theory]
    [InlineData("Square", 20, 20, 200, 200)]
    [InlineData("Circle", 20, 20, 0, 200)]
    [InlineData("Ellipse", 40, 20, 0, 200)]
    [InlineData("1:2", 10, 20, 200, 200)]
    [InlineData("0,0,10,10", 10, 10, 200, 200)]
    [InlineData("cancel", 40, 20, 200, 200)]
    public async Task CropsByTypeRatioAndRectangle(string crop, int width, int height, byte cornerRed, byte centerRed)
    {
        var editor = Show(Picture("a.png", 40, 20));

        if (crop.Contains(','))
        {
            editor.Crop(new Rect(0, 0, 10, 10));
        }
        else if (crop.Contains(':'))
        {
            editor.Crop(1, 2);
        }
        else
        {
            editor.Crop(crop == "cancel" ? ImageCropType.Square : Enum.Parse<ImageCropType>(crop));
        }

        // A crop stays pending until SaveEdits applies it or CancelEdits drops it; either call
        // clears HasUnsavedEdits.
        Assert.True(editor.HasUnsavedEdits);
        if (crop == "cancel")
        {
            editor.CancelEdits();
        }
        else
        {
            editor.SaveEdits();
        }

        Assert.False(editor.HasUnsavedEdits);
        using var result = await Result(editor);
        Assert.Equal((width, height), (result.Width, result.Height));
        Assert.Equal(new Size(width, height), editor.OriginalImageSize);
        Assert.Equal(cornerRed, result.GetPixel(0, 0).Red);
        Assert.Equal(centerRed, result.GetPixel(width / 2 - 1, height / 2).Red);
    }

    [Theory]
    [InlineData(ImageEffect.Brightness, 0.5)]
    [InlineData(ImageEffect.Blur, 1)]
    [InlineData(ImageEffect.Saturation, -1)]
    [InlineData(ImageEffect.Hue, 1)]
    [InlineData(ImageEffect.Opacity, 0.5)]
    [InlineData(ImageEffect.Sharpen, 0.5)]
    [InlineData(ImageEffect.Exposure, 1)]
    [InlineData(ImageEffect.Contrast, 1)]
    public async Task AppliesEffectsWithTheirValues(ImageEffect effect, double value)
    {
        var editor = Show(Picture("a.png", 40, 20));

        editor.ImageEffect(effect, value);
        editor.SaveEdits();

        using var result = await Result(editor);
        // (2,10) lies inside the red half, and (19,10) is the last red column beside the blue,
        // where blur mixes both colours and sharpen overshoots.
        var red = result.GetPixel(2, 10);
        var edge = result.GetPixel(19, 10);
        switch (effect)
        {
            case ImageEffect.Brightness: Assert.InRange(red.Green, 120, 135); break;
            case ImageEffect.Blur: Assert.True(edge.Red is > 0 and < 200 && edge.Blue > 0); break;
            case ImageEffect.Saturation: Assert.True(red.Red == red.Green && red.Green == red.Blue); break;
            case ImageEffect.Hue: Assert.True(red.Red < 10 && red.Green > 150 && red.Blue > 150); break;
            case ImageEffect.Opacity: Assert.InRange(red.Alpha, 125, 130); break;
            // Sharpen raises the edge above 200 but leaves the flat red interior at exactly 200;
            // Exposure and Contrast both fall to the default case, red reaching 255.
            case ImageEffect.Sharpen: Assert.True(edge.Red > 200 && red.Red == 200); break;
            default: Assert.Equal(255, red.Red); break;
        }
    }

    [Fact]
    public void ZoomsWithinTheMaximumZoomLevel()
    {
        var editor = Show(Picture("a.png", 40, 20));

        editor.ZoomLevel = 2;
        Assert.Equal(2, editor.ZoomLevel);
        // A level of 10 is clamped to 4, the maximum the test expects by default.
        editor.ZoomLevel = 10;
        Assert.Equal(4, editor.ZoomLevel);
        // Lowering the maximum pulls the current level down to 3, and turning zoom off sets the
        // level to 1.
        editor.MaximumZoomLevel = 3;
        Assert.Equal(3, editor.ZoomLevel);
        editor.AllowZoom = false;
        Assert.Equal(1, editor.ZoomLevel);
    }

    [Fact]
    public async Task UndoesRedoesAndResetsEdits()
    {
        var editor = Show(Picture("a.png", 40, 20));
        editor.Rotate();
        editor.Crop(ImageCropType.Square);
        editor.SaveEdits();
        Assert.Equal(new Size(20, 20), editor.OriginalImageSize);

        // Each Undo steps back once, first to the rotated 20x40 and then to the loaded 40x20; two
        // Redo calls restore the saved 20x20.
        editor.Undo();
        Assert.Equal((20, 40), Dimensions(await Result(editor)));
        editor.Undo();
        Assert.Equal((40, 20), Dimensions(await Result(editor)));
        editor.Redo();
        editor.Redo();
        Assert.Equal((20, 20), Dimensions(await Result(editor)));

        editor.ImageEffect(ImageEffect.Opacity, 0);
        Assert.True(editor.HasUnsavedEdits);
        // Reset drops the pending opacity edit and the redone rotate and crop, giving back the
        // loaded picture.
        editor.Reset();
        Assert.False(editor.HasUnsavedEdits);
        using var reset = await Result(editor);
        Assert.Equal((40, 20), (reset.Width, reset.Height));
        Assert.Equal(Red, reset.GetPixel(2, 10));
    }

    [Theory]
    [InlineData(ImageFileType.Png, "png")]
    [InlineData(ImageFileType.Jpeg, "jpeg")]
    [InlineData(ImageFileType.Bmp, "bmp")]
    public async Task SavesAsTheTypeInTheSize(ImageFileType type, string extension)
    {
        var editor = Show(Picture("a.png", 40, 20));

        // The file is scaled to 20x10, and its extension follows the type, with jpeg spelled out
        // for Jpeg.
        var location = await Save(editor, () => editor.Save(type, folder, "saved", new Size(20, 10)));

        Assert.Equal(Path.Combine(folder, "saved." + extension), location);
        using var saved = SKBitmap.Decode(location);
        Assert.Equal((20, 10), (saved.Width, saved.Height));
        // The ranges allow for lossy Jpeg; (2,5) and (17,5) lie in the scaled red and blue halves.
        Assert.InRange(saved.GetPixel(2, 5).Red, 180, 220);
        Assert.InRange(saved.GetPixel(17, 5).Blue, 180, 220);
    }

    [Fact]
    public async Task ImageSavingChangesOrCancelsTheSave()
    {
        var editor = Show(Picture("a.png", 40, 20));
        var other = Path.Combine(folder, "other");
        // ImageSaving may replace the type, name and folder before writing, so the file lands at
        // other/renamed.bmp.
        void Change(object? s, ImageSavingEventArgs e) => (e.FileType, e.FileName, e.FilePath) = (ImageFileType.Bmp, "renamed", other);
        editor.ImageSaving += Change;

        var location = await Save(editor, () => editor.Save(ImageFileType.Png, folder, "saved"));

        Assert.Equal(Path.Combine(other, "renamed.bmp"), location);
        // "BM" begins every BMP file, showing that the format changed along with the name.
        Assert.Equal("BM", File.ReadAllText(location!)[..2]);
        editor.ImageSaving -= Change;
        // With Cancel set, no ImageSaved arrives, so Save returns null after its wait and no file
        // exists.
        editor.ImageSaving += (_, e) => e.Cancel = true;
        Assert.Null(await Save(editor, () => editor.Save(ImageFileType.Png, folder, "cancelled")));
        Assert.False(File.Exists(Path.Combine(folder, "cancelled.png")));
    }

    [Fact]
    public void TabWithNoToolbarItemToSelectIsLeftUnhandled()
    {
        var editor = Show(Picture("a.png", 40, 20), e => e.ShowToolbar = false);
        var tab = new Syncfusion.Maui.Core.Internals.KeyEventArgs(Syncfusion.Maui.Core.Internals.KeyboardKey.Tab);

        ((Syncfusion.Maui.Core.Internals.IKeyboardListener)editor).OnKeyDown(tab);

        Assert.False(tab.Handled);
    }

    private string Picture(string name, int width, int height)
    {
        using var bitmap = new SKBitmap(width, height);
        for (var x = 0; x < width; x++)
        {
            for (var y = 0; y < height; y++)
            {
                bitmap.SetPixel(x, y, x < width / 2 ? Red : Blue);
            }
        }

        var path = Path.Combine(folder, name);
        using var data = bitmap.Encode(SKEncodedImageFormat.Png, 100);
        File.WriteAllBytes(path, data.ToArray());
        return path;
    }

    /// <summary>The editor on a page shown in a window, as an app holds it, laid out.</summary>
    private static SfImageEditor Show(string file, Action<SfImageEditor>? before = null)
    {
        var editor = new SfImageEditor { Source = ImageSource.FromFile(file) };
        before?.Invoke(editor);
        // The window only gives the editor a page and window as parents; the instance is
        // discarded.
        _ = new Window(new ContentPage { Content = editor });
        Layout(editor);
        return editor;
    }

    private static void Layout(SfImageEditor editor)
    {
        editor.Measure(800, 600);
        editor.Arrange(new Rect(0, 0, 800, 600));
    }

    private static async Task<SKBitmap> Result(SfImageEditor editor)
    {
        using var stream = await editor.GetImageStream();
        return SKBitmap.Decode(stream);
    }

    private static (int, int) Dimensions(SKBitmap bitmap)
    {
        // Takes ownership of the bitmap and disposes it, so a call to Result can be passed
        // straight in.
        using (bitmap)
        {
            return (bitmap.Width, bitmap.Height);
        }
    }

    /// <summary>Saves and gives the place ImageSaved names, or null when none came.</summary>
    private static async Task<string?> Save(SfImageEditor editor, Action save)
    {
        var saved = new TaskCompletionSource<string>();
        void OnSaved(object? s, ImageSavedEventArgs e) => saved.TrySetResult(e.Location);
        editor.ImageSaved += OnSaved;
        save();
        // Waits at most 2000 ms. TrySetResult lets a repeated event pass harmlessly, and removing
        // the handler keeps later saves from reaching this source.
        var done = await Task.WhenAny(saved.Task, Task.Delay(2000)) == saved.Task;
        editor.ImageSaved -= OnSaved;
        return done ? saved.Task.Result : null;
    }
}
