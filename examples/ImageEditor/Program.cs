// Example of Syncfusion.Maui.ImageEditor: the editor sits on a page shown in a window, loads the picture file given
// as the first argument and applies the operations that follow, in order; then it saves the result.
// Operations: rotate | flip:horizontal|vertical | crop:free|original|square|circle|ellipse | crop:16:9 (a ratio)
//   | crop:x,y,width,height (a rectangle in pixels; crop:x,y,width,height,ellipse for an ellipse in it)
//   | effect:brightness|blur|saturation|hue|opacity|sharpen|exposure|contrast=value
//   | apply (SaveEdits) | cancel (CancelEdits) | zoom:level | maxzoom:level | nozoom | undo | redo | reset
//   | save:png|jpeg|bmp (the type; default png) | out:folder (default: the picture's folder; out:picker asks the system's
//   save picker, which puts it in ~/Pictures) | name:file name
//   | size:widthxheight (scaled on save) | saving:type=bmp|name=x|path=folder|cancel (what the ImageSaving handler does).
// Example: dotnet run --project examples/ImageEditor -- photo.jpg rotate crop:square apply effect:brightness=0.2 apply save:png out:/tmp
using System.Globalization;
using Syncfusion.Maui.ImageEditor;

if (args.Length == 0)
{
    Console.WriteLine("usage: ImageEditor.Example <picture file> [operations...]");
    return 1;
}

var file = Path.GetFullPath(args[0]);
var editor = new SfImageEditor { Source = ImageSource.FromFile(file) };
var page = new ContentPage { Title = "Image editor", Content = editor };
var loaded = false;
editor.ImageLoaded += (_, _) =>
{
    loaded = true;
    Console.WriteLine("ImageLoaded");
};
_ = new Window(page);
Layout();
Console.WriteLine($"loaded {Path.GetFileName(file)}: {(loaded ? "a picture" : "not a picture (no ImageLoaded)")}");
Sizes();

var type = ImageFileType.Png;
string? folder = Path.GetDirectoryName(file);
string? name = Path.GetFileNameWithoutExtension(file) + "-edited";
Size? size = null;
var saved = new TaskCompletionSource<string?>();
editor.ImageSaving += (_, e) => Console.WriteLine($"ImageSaving: {e.FileName} ({e.FileType}) in {e.FilePath}, {e.ImageStream.Length} bytes");
editor.ImageSaved += (_, e) => saved.TrySetResult(e.Location);

foreach (var operation in args.Skip(1))
{
    var (verb, value) = operation.Contains(':') ? (operation[..operation.IndexOf(':')], operation[(operation.IndexOf(':') + 1)..]) : (operation, string.Empty);
    switch (verb)
    {
        case "rotate":
            editor.Rotate();
            break;
        case "flip":
            editor.Flip(value.StartsWith('v') ? ImageFlipDirection.Vertical : ImageFlipDirection.Horizontal);
            break;
        case "crop" when value.Count(c => c == ',') >= 3:
            var r = value.Split(',');
            editor.Crop(new Rect(Number(r[0]), Number(r[1]), Number(r[2]), Number(r[3])), r.Length > 4 && r[4] == "ellipse");
            break;
        case "crop" when value.Contains(':'):
            editor.Crop(Number(value.Split(':')[0]), Number(value.Split(':')[1]));
            break;
        case "crop":
            editor.Crop(value == string.Empty ? ImageCropType.Free : Enum.Parse<ImageCropType>(value, true));
            break;
        case "effect":
            var effect = value.Split('=');
            editor.ImageEffect(Enum.Parse<ImageEffect>(effect[0], true), effect.Length > 1 ? Number(effect[1]) : null);
            break;
        case "apply":
            editor.SaveEdits();
            break;
        case "cancel":
            editor.CancelEdits();
            break;
        case "zoom":
            editor.ZoomLevel = Number(value);
            break;
        case "maxzoom":
            editor.MaximumZoomLevel = Number(value);
            break;
        case "nozoom":
            editor.AllowZoom = false;
            break;
        case "undo":
            editor.Undo();
            break;
        case "redo":
            editor.Redo();
            break;
        case "reset":
            editor.Reset();
            break;
        case "save":
            type = Enum.Parse<ImageFileType>(value, true);
            continue;
        case "out":
            folder = value == "picker" ? null : Path.GetFullPath(value);
            continue;
        case "name":
            name = value;
            continue;
        case "size":
            var s = value.Split('x');
            size = new Size(Number(s[0]), Number(s[1]));
            continue;
        case "saving":
            var change = value.Split('=');
            editor.ImageSaving += (_, e) =>
            {
                switch (change[0])
                {
                    case "type": e.FileType = Enum.Parse<ImageFileType>(change[1], true); break;
                    case "name": e.FileName = change[1]; break;
                    case "path": e.FilePath = Path.GetFullPath(change[1]); break;
                    case "cancel": e.Cancel = true; break;
                }

                Console.WriteLine($"  handler: {value}");
            };
            continue;
        default:
            Console.WriteLine($"unknown operation {operation}");
            continue;
    }

    Layout();
    Console.WriteLine($"{operation}: zoom {editor.ZoomLevel}, unsaved edits {editor.HasUnsavedEdits}");
    Sizes();
}

using (var stream = await editor.GetImageStream())
{
    Console.WriteLine($"GetImageStream: {(stream == Stream.Null ? "nothing" : stream.Length + " bytes")}");
}

editor.Save(type, folder, name, size);
var location = await Task.WhenAny(saved.Task, Task.Delay(3000)) == saved.Task ? saved.Task.Result : null;
Console.WriteLine(location == null ? "nothing saved (no ImageSaved)" : $"ImageSaved: {location}, {new FileInfo(location).Length} bytes");
return 0;

// The page's layout pass: the editor gets the window's size.
void Layout()
{
    editor.Measure(800, 600);
    editor.Arrange(new Rect(0, 0, 800, 600));
}

void Sizes() => Console.WriteLine($"  original size {editor.OriginalImageSize.Width}x{editor.OriginalImageSize.Height}, rendered {editor.ImageRenderedSize.Width:0.#}x{editor.ImageRenderedSize.Height:0.#}");

static double Number(string text) => double.Parse(text, CultureInfo.InvariantCulture);
