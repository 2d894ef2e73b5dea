// Example of Syncfusion.Maui.ImageEditor: the editor sits on a page shown in a window, loads the picture file given
// as the first argument and applies the operations that follow, in order; then it saves the result.
// Operations: rotate | flip:horizontal|vertical | crop:free|original|square|circle|ellipse | crop:16:9 (a ratio)
//   | crop:x,y,width,height (a rectangle in pixels; crop:x,y,width,height,ellipse for an ellipse in it)
//   | effect:brightness|blur|saturation|hue|opacity|sharpen|exposure|contrast=value
//   | apply (SaveEdits) | cancel (CancelEdits) | zoom:level | maxzoom:level | nozoom | undo | redo | reset
//   | save:png|jpeg|bmp (the type; default png) | out:folder (default: the picture's folder; out:picker asks the system's
//   save picker, which puts it in ~/Pictures) | name:file name
//   | size:widthxheight (scaled on save) | saving:type=bmp|name=x|path=folder|cancel (what the ImageSaving handler does)
// Annotations (bounds and points in percent of the picture; options after '/'):
//   | shape:Rectangle|Circle|Line|Arrow|DoubleArrow|Dotted|DottedArrow|DottedDoubleArrow|Polygon|Polyline|Pen[=x,y,w,h | =x,y;x,y;...]
//     [/fill][/color=#rrggbb][/thickness=n][/opacity=v] | text:words[=x,y,w,h][/size=n][/color=#rrggbb][/background=#rrggbb][/bold]
//   | custom:words (a Label as annotation) | touch:x,y;x,y;... (a finger pressed at the first point, moved, lifted at the last;
//     in pixels of the picture as shown: with a pen it draws a stroke, otherwise it drags the annotation under it)
//   | select[:id] (no id: none selected) | delete | clear | front | back | forward | backward | serialize:file | deserialize:file
//   (apply/cancel also keep/take back the selected annotation's edits; a new one cancelled goes away)
// Toolbar: toolbar (prints the visible items and their texts) | tap:item[#n] (a finger on the (n-th) visible toolbar item) | refuse:item (the ToolbarItemSelected
//   handler cancels taps on it) | hide:item | show:item | slider:value (the visible slider) | browse:file (the picture the device's
//   picker gives for the Browse item) | culture:name (the texts from examples/ImageEditor/Resources, e.g. culture:de; set at the start).
// Example: dotnet run --project examples/ImageEditor -- photo.jpg rotate crop:square apply effect:brightness=0.2 apply save:png out:/tmp
using System.Globalization;
using System.Xml.Linq;
using Microsoft.Maui.Hosting;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.ImageEditor;
using Syncfusion.Maui.Sliders;

if (args.Length == 0)
{
    Console.WriteLine("usage: ImageEditor.Example <picture file> [operations...]");
    return 1;
}

MauiApp.CreateBuilder(); // as an app starts: the device's services (the photo picker) are plugged in
if (args.FirstOrDefault(a => a.StartsWith("culture:")) is { } culture) // and its culture and translations are set, before the editor is made
{
    CultureInfo.CurrentUICulture = new CultureInfo(culture["culture:".Length..]);
    SfImageEditorResources.ResourceManager = new System.Resources.ResourceManager("ImageEditor.Example.Resources.SfImageEditor", typeof(Program).Assembly);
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
editor.AnnotationSelected += (_, e) => Console.WriteLine($"  AnnotationSelected: {e.AnnotationSettings.GetType().Name}");
editor.AnnotationUnselected += (_, e) => Console.WriteLine($"  AnnotationUnselected: {e.AnnotationSettings.GetType().Name}");
var refused = new HashSet<string>();
var lastListing = string.Empty;
editor.ToolbarItemSelected += (_, e) =>
{
    e.Cancel = refused.Contains(e.ToolbarItem?.Name ?? string.Empty);
    Console.WriteLine($"  ToolbarItemSelected: {e.ToolbarItem?.Name}{(e.Cancel ? " (cancelled)" : string.Empty)}");
};
editor.BrowseImage += (_, _) => Console.WriteLine("  BrowseImage");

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
            await Task.Delay(100); // the editor brings back the annotations of an undone crop or deserialize a moment later
            break;
        case "redo":
            editor.Redo();
            await Task.Delay(100);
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
        case "shape":
        case "text":
            var parts = value.Split('/');
            var (what, where) = parts[0].Contains('=') ? (parts[0][..parts[0].IndexOf('=')], parts[0][(parts[0].IndexOf('=') + 1)..]) : (parts[0], string.Empty);
            ImageEditorAnnotationSettings settings = verb == "text" ? new ImageEditorTextSettings() : new ImageEditorShapeSettings();
            if (where.Contains(';'))
            {
                var points = new PointCollection();
                foreach (var point in where.Split(';').Select(p => p.Split(',')))
                {
                    points.Add(new Point(Number(point[0]), Number(point[1])));
                }

                ((ImageEditorShapeSettings)settings).Points = points;
            }
            else if (where != string.Empty)
            {
                var b = where.Split(',').Select(Number).ToArray();
                settings.Bounds = new Rect(b[0], b[1], b[2], b[3]);
            }

            foreach (var option in parts.Skip(1).Select(o => o.Split('=')))
            {
                switch (option[0], settings)
                {
                    case ("fill", ImageEditorShapeSettings shape): shape.IsFilled = true; break;
                    case ("color", ImageEditorShapeSettings shape): shape.Color = Color.FromArgb(option[1]); break;
                    case ("thickness", ImageEditorShapeSettings shape): shape.StrokeThickness = Number(option[1]); break;
                    case ("opacity", _): settings.Opacity = Number(option[1]); break;
                    case ("size", ImageEditorTextSettings text): text.TextStyle.FontSize = Number(option[1]); break;
                    case ("color", ImageEditorTextSettings text): text.TextStyle.TextColor = Color.FromArgb(option[1]); break;
                    case ("background", ImageEditorTextSettings text): text.Background = Color.FromArgb(option[1]); break;
                    case ("bold", ImageEditorTextSettings text): text.TextStyle.FontAttributes = FontAttributes.Bold; break;
                }
            }

            if (settings is ImageEditorTextSettings textSettings)
            {
                editor.AddText(what, textSettings);
            }
            else
            {
                editor.AddShape(Enum.Parse<AnnotationShape>(what, true), (ImageEditorShapeSettings)settings);
            }

            break;
        case "custom":
            editor.AddCustomAnnotationView(new Label { Text = value });
            Console.WriteLine("  (a custom view is a view only a platform renders: headless it is not drawn into the picture, and Serialize leaves it out)");
            break;
        case "touch":
            var picture = Views(editor).OfType<Image>().First();
            var offset = new Point(0, 0);
            for (View? v = picture; v != null && v != editor; v = v.Parent as View)
            {
                offset = offset.Offset(v.Frame.X, v.Frame.Y);
            }

            var touches = value.Split(';').Select(p => p.Split(',')).Select(p => offset.Offset(Number(p[0]), Number(p[1]))).ToList();
            for (var i = 0; i < touches.Count; i++)
            {
                editor.Touch(i == 0 ? PointerActions.Pressed : i == touches.Count - 1 ? PointerActions.Released : PointerActions.Moved, touches[i]);
            }

            break;
        case "select":
            editor.SelectAnnotation(value == string.Empty ? null : int.Parse(value));
            break;
        case "delete":
            editor.DeleteAnnotation();
            break;
        case "clear":
            editor.ClearAnnotations();
            break;
        case "front":
            editor.BringToFront();
            break;
        case "back":
            editor.SendToBack();
            break;
        case "forward":
            editor.BringForward();
            break;
        case "backward":
            editor.SendBackward();
            break;
        case "serialize":
            using (var stream = File.Create(value))
            {
                editor.Serialize(stream);
                Console.WriteLine($"  serialized: {stream.Length} bytes");
            }

            break;
        case "deserialize":
            using (var stream = File.OpenRead(value))
            {
                editor.Deserialize(stream);
            }

            break;
        case "toolbar":
            Console.WriteLine("  " + string.Join("\n  ", Toolbars(editor).Select(t => $"{Name(t)}: {string.Join(", ", Visible(t).Select(Text))}")));
            continue;
        case "tap":
            var nth = value.Contains('#') ? int.Parse(value[(value.IndexOf('#') + 1)..]) : 1; // Color#3: the third Color item
            value = value.Split('#')[0];
            var item = Toolbars(editor).SelectMany(Visible).Where(i => i.Name == value).ElementAtOrDefault(nth - 1);
            var toolbar = Toolbars(editor).FirstOrDefault(t => item != null && t.Items.Contains(item));
            Console.WriteLine(toolbar?.Tap(item!) == true ? $"  tapped {value}" : $"  no visible item {value}");
            await Task.Delay(100); // what a tap starts (a picker, a save) goes on a moment later
            Layout();
            Console.WriteLine("  now shown: " + string.Join(", ", Toolbars(editor).Select(Name)));
            break;
        case "refuse":
            refused.Add(value);
            continue;
        case "hide":
        case "show":
            editor.SetToolbarItemVisibility(value, verb == "show");
            continue;
        case "slider":
            var slider = Views(editor).OfType<SfSlider>().FirstOrDefault(v => Shown(v));
            if (slider != null)
            {
                slider.Value = Number(value);
            }

            Console.WriteLine(slider == null ? "  no slider shown" : $"  slider {slider.Minimum}..{slider.Maximum} set to {slider.Value}");
            break;
        case "browse":
            DeviceHost.PickFile = title =>
            {
                Console.WriteLine($"  [picker {title}] {value}");
                return Task.FromResult<string?>(Path.GetFullPath(value));
            };
            continue;
        case "culture":
            continue;
        default:
            Console.WriteLine($"unknown operation {operation}");
            continue;
    }

    Layout();
    Console.WriteLine($"{operation}: zoom {editor.ZoomLevel}, unsaved edits {editor.HasUnsavedEdits}");
    Sizes();
    Annotations();
}

using (var stream = await editor.GetImageStream())
{
    Console.WriteLine($"GetImageStream: {(stream == Stream.Null ? "nothing" : stream.Length + " bytes")}");
}

editor.Save(type, folder, name, size);
var location = await Task.WhenAny(saved.Task, Task.Delay(3000)) == saved.Task ? saved.Task.Result : null;
Console.WriteLine(location == null ? "nothing saved (no ImageSaved)" : $"ImageSaved: {location}, {new FileInfo(location).Length} bytes");
Console.WriteLine("  shown: " + string.Join(" | ", Views(editor).OfType<Label>().Where(Shown).Select(l => l.Text)));
return 0;

// The page's layout pass: the editor gets the window's size.
void Layout()
{
    editor.Measure(800, 600);
    editor.Arrange(new Rect(0, 0, 800, 600));
}

void Sizes() => Console.WriteLine($"  original size {editor.OriginalImageSize.Width}x{editor.OriginalImageSize.Height}, rendered {editor.ImageRenderedSize.Width:0.#}x{editor.ImageRenderedSize.Height:0.#}");

// The annotations, bottom first, as the editor serializes them (custom views are not serialized), when they changed.
void Annotations()
{
    var listing = new StringWriter();
    using var stream = new MemoryStream();
    editor.Serialize(stream);
    stream.Position = 0;
    var all = stream.Length == 0 ? [] : XDocument.Load(stream).Descendants().Where(e => e.Name.LocalName == "AnnotationDetails").ToList();
    foreach (var (annotation, z) in all.Select((a, z) => (a, z)))
    {
        string Field(string name) => annotation.Elements().First(e => e.Name.LocalName == name).Value;
        var rect = annotation.Elements().First(e => e.Name.LocalName == "Bounds").Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
        var bounds = new[] { "X", "Y", "Width", "Height" }.Select(n => double.Parse(rect[n], CultureInfo.InvariantCulture).ToString("0.#", CultureInfo.InvariantCulture));
        var color = Field(Field("AnnotationType") == "Text" ? "TextColor" : "Color");
        listing.WriteLine($"  z {z}: {Field("AnnotationType")} #{Field("AnnotationId")} bounds {string.Join(",", bounds)}% {color}{(Field("IsFilled") == "true" ? " filled" : string.Empty)} {Field("Text")}");
    }

    if (listing.ToString() != lastListing)
    {
        Console.Write(listing.ToString().Length == 0 ? "  (no annotations)\n" : listing.ToString());
        lastListing = listing.ToString();
    }
}

static double Number(string text) => double.Parse(text, CultureInfo.InvariantCulture);

// What is on the screen: the views in the editor, the toolbars shown and their visible items.
static IEnumerable<View> Views(Element element) => element.LogicalChildren.OfType<View>().SelectMany(v => Views(v).Prepend(v));

static bool Shown(View view) => view.IsVisible && (view.Parent is not View parent || Shown(parent));

static IEnumerable<SfToolbar> Toolbars(SfImageEditor editor) => Views(editor).OfType<SfToolbar>().Where(Shown);

static string Name(SfToolbar toolbar) => string.IsNullOrEmpty(toolbar.Name) ? "(unnamed)" : toolbar.Name;

static IEnumerable<SfToolbarItem> Visible(SfToolbar toolbar) => toolbar.Items.Where(i => i.View?.IsVisible == true);

// An item's name and, beside it, its text (the control's localized text) as a screen reader says it, without the role and
// hint it adds ("Button Double tab to activate"); a separator and a slider have none.
static string Text(SfToolbarItem item)
{
    var text = (item.View as SfView)?.GetSemanticsNodes(item.View.Width, item.View.Height)?.FirstOrDefault()?.Text;
    var suffix = $" {SfImageEditorResources.GetLocalizedString("Button")} {SfImageEditorResources.GetLocalizedString("Double tab to activate")}";
    return text == null ? item.Name! : $"{item.Name} ({text.Replace(suffix, string.Empty)})";
}
