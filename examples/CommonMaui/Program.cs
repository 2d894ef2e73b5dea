// Example: what a second app of this kind calls from Common.Maui and the household app does not. It puts the
// multi-select popup, the symbol menu popup and a pinch-to-zoom view on a page and plays the finger on them, then
// calls the helpers (dates, charts, converters, files, FTP) as an app does. Input: "key = value" lines of a file,
// then key=value arguments (they win):
//   dotnet run --project examples/CommonMaui -- examples/CommonMaui/input.txt size=128
using System.Buffers.Binary;
using System.Collections.ObjectModel;
using System.Globalization;
using Common.Maui.Converter;
using Common.Maui.Helper;
using Common.Maui.Templates;
using CommonMaui.Example;
using Microsoft.Maui.Hosting;
using Syncfusion.Maui.Popup;

// Each of these keys must be present and non-empty. "filter" is optional and falls back to an
// empty string when typed.
string[] required = ["items", "select", "symbol", "week", "month", "since", "rows", "palette", "number", "points", "pinch",
    "file", "picture", "size", "ftp-host", "ftp-user", "ftp-password", "ftp-folder"];
var input = new Dictionary<string, string>();
// Relative paths in PathOf resolve against this folder, which becomes the folder of the last input
// file read.
string folder = Directory.GetCurrentDirectory();
foreach (string arg in args)
{
    // An argument without '=' that names an existing file is read as input, skipping lines without
    // '=' or starting with '#'. Anything else goes to Add, so later arguments overwrite the file's
    // keys.
    if (!arg.Contains('=') && File.Exists(arg))
    {
        folder = Path.GetDirectoryName(Path.GetFullPath(arg))!;
        File.ReadLines(arg).Where(line => line.Contains('=') && !line.TrimStart().StartsWith('#')).ToList().ForEach(Add);
    }
    else
    {
        Add(arg);
    }
}

// A key given with an empty value counts as missing. Exit code 2 marks this, and 0 marks a
// finished run.
List<string> missing = required.Where(key => string.IsNullOrEmpty(input.GetValueOrDefault(key))).ToList();
if (missing.Count > 0)
{
    Console.Error.WriteLine($"input: {string.Join(", ", missing)} missing or empty (see examples/CommonMaui/input.txt)");
    return 2;
}

// the app starts: the device's services are plugged into Essentials, the app's resources are loaded
MauiApp.CreateBuilder();
var app = new App();
var viewModel = new ExampleViewModel(new AdService(), Items("items"));
var multiSelect = new MultiSelectPopup();
var symbolMenu = new SymbolMenuPopup();
var zoom = new PinchToZoomContainer { Content = new Image() };
// The popup controls themselves serve as containers; the commands show the SfPopup at Children[0]
// of each.
viewModel.MultiSelectContainer = multiSelect;
viewModel.SymbolMenuContainer = symbolMenu;
// The view model as BindingContext lets the popups' bindings resolve. The Grid gives all three
// views a parent for the later layout pass.
app.MainPage = new ContentPage { BindingContext = viewModel, Content = new Grid { Children = { zoom, multiSelect, symbolMenu } } };

Console.WriteLine("== MultiSelectPopup ==");
viewModel.ShowMultiSelectPopupCommand.Execute(null);
// The same first child the command just showed.
var popup = (SfPopup)multiSelect.Children[0];
Console.WriteLine($"{popup.HeaderTitle}: {Shown(popup)}");
// Types the filter one character longer at a time, as a keyboard would. With no filter only focus
// and unfocus happen.
TypeText(All(popup.PopupContent!).OfType<Entry>().First(), input.GetValueOrDefault("filter", string.Empty));
Thread.Sleep(1000); // the list follows the filter 500 ms after the last key
Console.WriteLine($"filter '{viewModel.MultiSelectFilterText}': {Shown(popup)}");
// Taps each listed item's label in turn; a name with no matching label prints "nothing to tap".
Array.ForEach(Items("select"), item => Tap(popup.PopupContent!, item));
Console.WriteLine($"tapped {input["select"]}: {Shown(popup)}");
popup.SendAccept();
Console.WriteLine($"chosen: {viewModel.MultiSelectText}");

Console.WriteLine("== SymbolMenuPopup ==");
string before = viewModel.Symbol;
viewModel.ShowSymbolMenuPopupCommand.Execute(null);
var menu = (SfPopup)symbolMenu.Children[0];
// The symbol key is a hexadecimal code point: "2605" parses to 9733, and ConvertFromUtf32 turns it
// into the string whose label is tapped.
Tap(menu.PopupContent!, char.ConvertFromUtf32(Convert.ToInt32(input["symbol"], 16)));
menu.SendAccept();
// Code prints the glyph back in hex. The name is blank when no SymbolData has that value.
Console.WriteLine($"symbol {Code(before)} -> {Code(viewModel.Symbol)} ({viewModel.SymbolDatas.FirstOrDefault(s => s.Value == viewModel.Symbol)?.Name})");

Console.WriteLine("== DateTimeHelper ==");
// Each key holds the year first, then the week or month number.
int[] week = Numbers("week"), month = Numbers("month"), since = Numbers("since");
Console.WriteLine($"week {week[1]} of {week[0]}: {DateTimeHelper.GetFirstDayOfWeekNr(week[0], week[1]):dd.MM.yyyy} - {DateTimeHelper.GetLastDayOfWeekNr(week[0], week[1]):dd.MM.yyyy}");
Console.WriteLine($"{DateTimeHelper.GetMonthName(month[1])} {month[0]}: {DateTimeHelper.GetDayCountOfMonth(month[0], month[1])} days, " +
    $"{DateTimeHelper.GetMonthCountBetween(new DateTime(since[0], since[1], 1), new DateTime(month[0], month[1], 1))} months after {DateTimeHelper.GetMonthName(since[1])} {since[0]}");
// IsDateToday is true only when today is the week's first day.
Console.WriteLine($"this week began on {DateTimeHelper.GetFirstDayOfTodayWeek():dd.MM.yyyy}; that is today: {DateTimeHelper.IsDateToday(DateTimeHelper.GetFirstDayOfTodayWeek())}");

Console.WriteLine("== ChartHelper ==");
int rows = int.Parse(input["rows"]), palette = int.Parse(input["palette"]);
Console.WriteLine($"chart of {rows} rows: {ChartHelper.GetChartHeight(rows)} high");
Console.WriteLine($"palette: {string.Join(" ", ChartHelper.GetColorPalette().Select(Hex))}; palette {palette}: {Hex(ChartHelper.GetColorPalette(palette)[0])}");

Console.WriteLine("== Converters ==");
var doubleConverter = new DoubleObjectConverter();
object number = doubleConverter.Convert(input["number"], typeof(double), null, CultureInfo.CurrentCulture);
Console.WriteLine($"DoubleObjectConverter: \"{input["number"]}\" -> {number} ({number.GetType().Name}), back: {doubleConverter.ConvertBack(number, typeof(object), null, CultureInfo.CurrentCulture)}");
// Points are comma-separated "x y" pairs read with the invariant culture: "1 2, 3.5 4" gives (1,2)
// and (3.5,4).
var points = new ObservableCollection<Point>(Items("points").Select(Point));
var pointCollection = (PointCollection)new ObservableCollectionToPointCollectionConverter().Convert(points, typeof(PointCollection), null, CultureInfo.CurrentCulture);
Console.WriteLine($"ObservableCollectionToPointCollectionConverter: {pointCollection.GetType().Name} of {pointCollection.Count}: {string.Join(" ", pointCollection)}");

Console.WriteLine("== PinchToZoomContainer ==");
// Without a layout pass the zoom view has no Width or Height, which the printed gestures report.
app.MainPage.Measure(400, 800); // the screen lays the page out
app.MainPage.Arrange(new Rect(0, 0, 400, 800));
var pinch = zoom.GestureRecognizers.OfType<PinchGestureRecognizer>().First();
foreach (string[] gesture in Items("pinch", ';').Select(g => g.Split('@', StringSplitOptions.TrimEntries)))
{
    pinch.SendPinch(zoom, Point(gesture[1]), gesture[0].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray());
    Console.WriteLine($"pinch {gesture[0]} at {gesture[1]} of {zoom.Width}x{zoom.Height}: scale {zoom.Content!.Scale:0.###}, moved by ({zoom.Content.TranslationX:0.#}, {zoom.Content.TranslationY:0.#})");
}

Console.WriteLine("== FileHelper ==");
string file = PathOf("file"), host = input["ftp-host"], user = input["ftp-user"], password = input["ftp-password"], ftpFolder = input["ftp-folder"];
string server = $"ftp://{host}{ftpFolder}";
// The device picker is replaced so that it prints its title and returns this path.
DeviceHost.PickFile = Choose(file);
// The filter is the extension without its dot: "a.csv" gives ["csv"].
FileResult? fileResult = await FileHelper.PickFile([Path.GetExtension(file).TrimStart('.')]);
using (Stream? stream = await FileHelper.ReadFile(fileResult))
{
    // A null stream gives zero lines. Lines split on '\n' only, so the first is trimmed of a
    // trailing '\r'.
    string[] lines = stream == null ? [] : new StreamReader(stream).ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    Console.WriteLine($"read {fileResult!.FileName}: {lines.Length} lines, the first: {lines.FirstOrDefault()?.Trim()}");
}

(bool copied, string target) = await FileHelper.CopyFileToServerAsync(file, "listen", fileResult.FileName, server, user, password, host, ftpFolder);
Console.WriteLine(copied ? $"copied to {target}" : $"not copied to {target}");
// The server copy is downloaded and compared byte for byte with the local file.
Console.WriteLine(Compare(await FileHelper.DownloadFileFromFtp($"{ftpFolder}/listen", fileResult.FileName, user, password, host), file));

// The second pick returns the picture instead of the list file.
DeviceHost.PickFile = Choose(PathOf("picture"));
(bool uploaded, string fileName) = await FileHelper.LoadPicture(FileSystem.AppDataDirectory, "bilder", true, int.Parse(input["size"]),
    server, user, password, string.Empty, host, ftpFolder, CancellationToken.None);
// When no file exists at this path, fileName is printed as it came back.
string saved = Path.Combine(FileSystem.AppDataDirectory, "bilder", fileName);
if (File.Exists(saved))
{
    Console.WriteLine($"picture {PngSize(PathOf("picture"))} saved as {PngSize(saved)}: {saved}; uploaded: {uploaded}");
    Console.WriteLine(Compare(await FileHelper.DownloadFileFromFtp($"{ftpFolder}/bilder", fileName, user, password, host), saved));
}
else
{
    Console.WriteLine($"picture not loaded: {fileName}");
}

return 0;

void Add(string line)
{
    // Splitting at most once keeps '=' inside values: "a = b=c" gives key "a" and value "b=c". A
    // line without '=' stores an empty value, and a repeated key overwrites the earlier one.
    string[] parts = line.Split('=', 2, StringSplitOptions.TrimEntries);
    input[parts[0]] = parts.Length > 1 ? parts[1] : string.Empty;
}

// Entries are trimmed and empty ones dropped: "a, ,b" gives a and b.
string[] Items(string key, char separator = ',') => input[key].Split(separator, StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);

int[] Numbers(string key) => input[key].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();

// An absolute value is returned as is; only relative ones resolve against folder.
string PathOf(string key) => Path.GetFullPath(input[key], folder);

static Point Point(string text)
{
    // At least two numbers are needed; any beyond the second are ignored.
    double[] xy = text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
    return new Point(xy[0], xy[1]);
}

// Depth-first preorder: the root, then each child's whole subtree in order.
static IEnumerable<Element> All(Element root) => root.LogicalChildren.SelectMany(All).Prepend(root);

// what the popup's list shows: each item with the colour of its frame
static string Shown(SfPopup popup) => string.Join(", ", All(popup.PopupContent!).OfType<CollectionView>().First().LogicalChildren
    .Select(item => $"{All(item).OfType<Label>().First().Text} {All(item).OfType<Frame>().First().BackgroundColor?.ToArgbHex()}"));

// a finger types the text key by key
static void TypeText(Entry entry, string text)
{
    entry.Focus();
    for (int i = 1; i <= text.Length; i++)
    {
        entry.Text = text[..i];
    }

    entry.Unfocus();
}

// a finger taps the label showing the text: the nearest view around it that takes a tap reacts
static void Tap(Element root, string text)
{
    // Walks up from the first label with exactly this text and fires the first tap recognizer of
    // the nearest view that has one.
    for (Element? element = All(root).FirstOrDefault(e => e is Label label && label.Text == text); element != null; element = element.Parent)
    {
        if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is { } tap)
        {
            tap.SendTapped(view);
            return;
        }
    }

    Console.WriteLine($"nothing to tap: {text}");
}

// the user chooses this file in the picker
static Func<string, Task<string?>> Choose(string path) => title =>
{
    Console.WriteLine($"[{title}] {Path.GetFileName(path)}");
    return Task.FromResult<string?>(path);
};

// "x4" pads to at least four hex digits: code point 0x41 prints as "0041".
static string Code(string glyph) => $"{char.ConvertToUtf32(glyph, 0):x4}";

// Only solid brushes are expected; another brush type makes the cast throw.
static string Hex(Brush brush) => ((SolidColorBrush)brush).Color.ToArgbHex();

static string PngSize(string path)
{
    byte[] bytes = File.ReadAllBytes(path);
    // A PNG file has "PNG" at bytes 1 to 3, and its header chunk stores width and height as
    // big-endian integers at offsets 16 and 20. Other files report their length.
    return bytes.AsSpan(1, 3).SequenceEqual("PNG"u8)
        ? $"{BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16))}x{BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20))}"
        : $"of {bytes.Length} bytes";
}

static string Compare(Stream? download, string path)
{
    if (download == null)
    {
        return "not downloaded";
    }

    using var bytes = new MemoryStream();
    // The whole download is copied into memory before the byte comparison.
    download.CopyTo(bytes);
    return $"downloaded {bytes.Length} bytes, the same as {Path.GetFileName(path)}: {bytes.ToArray().SequenceEqual(File.ReadAllBytes(path))}";
}
