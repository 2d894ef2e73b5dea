/*
 * Tests Common.Maui helpers that the household app does not use, in four ways. Popups are put on a
 * page bound to a small ChoiceViewModel and driven by firing the tap recognizer nearest a label.
 * The date, chart and converter helpers are called directly, and file picking runs through a
 * replaced DeviceHost.PickFile. FTP goes to a local server with a fixed account. The popup and
 * chart tests call StartApp first, since they read the colours and styles it merges, and a
 * replaced PickFile stays in place for the tests that follow.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using Common.Maui.Converter;
using Common.Maui.Data;
using Common.Maui.Helper;
using Common.Maui.Service;
using Common.Maui.Templates;
using Common.Maui.ViewModel;
using Host;
using SkiaSharp;
using Syncfusion.Maui.Popup;

namespace meinhaushalt.Tests;

/// <summary>
/// What a second app calls from Common.Maui and the household app does not: the multi-select and symbol popups,
/// the date and chart helpers, the converters, pinch to zoom, the pickers and FTP. The FTP server is the vsftpd
/// that Common.Maui/ftp/setup.sh starts.
/// </summary>
public class CommonMauiTests
{
    private const string FtpHost = "127.0.0.1";
    private const string FtpUser = "haushalt";
    private const string FtpPassword = "Ftp-Geheim-123";

    [Fact]
    public void MultiSelectPopupFiltersAsTypedAndListsTheTappedItems()
    {
        StartApp();
        var viewModel = new ChoiceViewModel("Milch", "Mehl", "Butter", "Mineralwasser");
        var popup = Show(new MultiSelectPopup(), viewModel);

        // Typing "m" keeps Milch, Mehl and Mineralwasser and drops Butter, the one item without an
        // m.
        Screen.Enter(All(popup.PopupContent!).OfType<Entry>().Single(), "m");
        Thread.Sleep(1000); // the list follows the filter 500 ms after the last key
        Tap(popup, "Mineralwasser");
        Tap(popup, "Milch");

        var items = All(popup.PopupContent!).OfType<CollectionView>().Single().LogicalChildren
            .Select(item => $"{All(item).OfType<Label>().First().Text} {All(item).OfType<Frame>().First().BackgroundColor.ToArgbHex()}");
        // The frame colour marks the choice: both tapped items share one colour and the untapped
        // Mehl has another.
        Assert.Equal(["Milch #EFB93F", "Mehl #FFF0F5", "Mineralwasser #EFB93F"], items);
        // The text follows the list order, not the tap order: Mineralwasser was tapped first but
        // comes second.
        Assert.Equal("Milch, Mineralwasser", viewModel.MultiSelectText);
    }

    [Fact]
    public void SymbolMenuPopupHandsTheTappedSymbolToTakeSymbolCommand()
    {
        StartApp();
        var viewModel = new ChoiceViewModel();
        var popup = Show(new SymbolMenuPopup(), viewModel);

        // The label shows the symbol as its text; SendAccept then runs the popup's accept, which
        // must hand the tapped symbol to TakeSymbolCommand.
        Tap(popup, "\uf291");
        popup.SendAccept();

        Assert.Equal("\uf291", viewModel.Symbol);
    }

    [Fact]
    public void DateTimeHelperGivesIsoWeeksMonthLengthsAndGermanMonthNames()
    {
        // ISO weeks: 1 January 2026 is a Thursday, so week 1 of 2026 starts on Monday 29 December
        // 2025; 1 January 2021 is a Friday, so week 1 of 2021 runs from 4 to 10 January.
        Assert.Equal(new DateTime(2025, 12, 29), DateTimeHelper.GetFirstDayOfWeekNr(2026, 1));
        Assert.Equal(new DateTime(2021, 1, 10), DateTimeHelper.GetLastDayOfWeekNr(2021, 1));
        // 2024 is a leap year, and November 2023 to February 2024 spans three month steps.
        Assert.Equal(29, DateTimeHelper.GetDayCountOfMonth(2024, 2));
        Assert.Equal("März", DateTimeHelper.GetMonthName(3));
        Assert.Equal(3, DateTimeHelper.GetMonthCountBetween(new DateTime(2023, 11, 1), new DateTime(2024, 2, 1)));
        Assert.Equal(DayOfWeek.Monday, DateTimeHelper.GetFirstDayOfTodayWeek().DayOfWeek);
        Assert.True(DateTimeHelper.IsDateToday(DateTime.Today));
        // DateTime.Now carries a time of day and still counts as today, so only the date is
        // compared.
        Assert.True(DateTimeHelper.IsDateToday(DateTime.Now));
    }

    [Fact]
    public void ChartHelperSizesChartsAndTakesItsPaletteFromTheAppColours()
    {
        StartApp();

        Assert.Equal(275, ChartHelper.GetChartHeight(5));
        // Of the 14 brushes, only the first and the last (index 13) are pinned to colours.
        Assert.Equal(["#FF7043", "#9CCC65"], ChartHelper.GetColorPalette().Where((_, i) => i is 0 or 13).Select(Hex));
        Assert.Equal(14, ChartHelper.GetColorPalette().Count);
        Assert.Equal("#D4E157", Hex(ChartHelper.GetColorPalette(3).Single()));
    }

    [Fact]
    public void ConvertersTurnTextIntoNumbersAndPointListsIntoPointCollections()
    {
        // The text is made with the current culture, and the converter is handed the same culture;
        // under German settings the text reads "2,5".
        Assert.Equal(2.5, new DoubleObjectConverter().Convert(2.5.ToString(), typeof(double), null, CultureInfo.CurrentCulture));

        var points = new ObservableCollection<Point> { new(0, 0), new(10, 20) };
        var converted = new ObservableCollectionToPointCollectionConverter().Convert(points, typeof(PointCollection), null, CultureInfo.CurrentCulture);
        // Assert.Equal compares element by element, so the PointCollection must hold the same
        // points in the same order.
        Assert.Equal(points, Assert.IsType<PointCollection>(converted));
    }

    [Fact]
    public void PinchScalesTheContentAroundTheFingersAndTheNextPinchGoesOnFromThere()
    {
        var zoom = new PinchToZoomContainer { Content = new Image() };
        zoom.Measure(400, 800);
        zoom.Arrange(new Rect(0, 0, 400, 800));
        var pinch = zoom.GestureRecognizers.OfType<PinchGestureRecognizer>().Single();
        (double, double, double) Shown() => (Math.Round(zoom.Content!.Scale, 3), Math.Round(zoom.Content.TranslationX, 3), Math.Round(zoom.Content.TranslationY, 3));

        // The expected values work out as scale 1 + 0.2 + 0.25 = 1.45, each step adding (step − 1)
        // times the scale at the pinch's start. The translation is half the 400 by 800 size times
        // the 0.45 gained: −90 and −180.
        pinch.SendPinch(zoom, new Point(0.5, 0.5), 1.2, 1.25);
        Assert.Equal((1.45, -90, -180), Shown());

        // The second pinch starts from scale 1.45 and the earlier offsets, so 1.5 adds 0.5 × 1.45
        // to give 2.175, and the translation goes on from −90 and −180 rather than from zero.
        pinch.SendPinch(zoom, new Point(0, 1), 1.5);
        Assert.Equal((2.175, -135, -670), Shown());
    }

    [Fact]
    public async Task PickFileHandsOverTheChosenFileForReadFileAndNothingWhenNoneIsChosen()
    {
        Device.Start();
        var path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "liste.csv");
        await File.WriteAllTextAsync(path, "Milch;2\n");
        string? title = null;
        // The replacement records the title the picker is opened with and always picks the written
        // file.
        DeviceHost.PickFile = t =>
        {
            title = t;
            return Task.FromResult<string?>(path);
        };

        using var stream = await FileHelper.ReadFile(await FileHelper.PickFile(["csv"]));
        Assert.Equal("Milch;2\n", new StreamReader(stream!).ReadToEnd());
        Assert.Equal("Bitte Datei wählen (csv)", title);

        DeviceHost.PickFile = _ => Task.FromResult<string?>(null);
        // A picker that returns null makes PickFile give nothing, and ReadFile hands that on as
        // null instead of a stream.
        Assert.Null(await FileHelper.ReadFile(await FileHelper.PickFile([])));
    }

    [Fact]
    public async Task LoadPictureScalesThePickedPhotoDownUnderItsNewNameAndUploadsIt()
    {
        Device.Start();
        var folder = await PickPhoto("IMG_0001.png");
        // Scales the picture to 64, uploads it to the local FTP server and names the file vorrat;
        // the picture is written under bilder in the folder.
        var (uploaded, fileName) = await FileHelper.LoadPicture(folder, "bilder", true, 64, "ftp://127.0.0.1/tests", FtpUser, FtpPassword,
            "vorrat", FtpHost, "/tests", CancellationToken.None);

        Assert.Equal((true, "vorrat.png"), (uploaded, fileName));
        using var saved = SKBitmap.Decode(Path.Combine(folder, "bilder", "vorrat.png"));
        // Scaling 320 by 240 to a width of 64 keeps 4:3: 320 / 5 = 64 and 240 / 5 = 48.
        Assert.Equal((64, 48), (saved.Width, saved.Height));
    }

    [Fact]
    public async Task LoadPictureOverALargerPictureLeavesOnlyTheNewOne()
    {
        Device.Start();
        var folder = await PickPhoto("IMG_0002.png");
        var fresh = Directory.CreateTempSubdirectory().FullName;
        // First a 300 wide picture, then a 16 wide one over it, both without upload; the fresh
        // folder gets the 16 wide one alone.
        await FileHelper.LoadPicture(folder, "bilder", false, 300, "", "", "", "vorrat", "", "", CancellationToken.None);
        await FileHelper.LoadPicture(folder, "bilder", false, 16, "", "", "", "vorrat", "", "", CancellationToken.None);
        await FileHelper.LoadPicture(fresh, "bilder", false, 16, "", "", "", "vorrat", "", "", CancellationToken.None);

        // Equal bytes show that the smaller file replaced the larger one and kept no tail of its
        // bytes; 320 / 20 = 16 and 240 / 20 = 12.
        Assert.Equal(File.ReadAllBytes(Path.Combine(fresh, "bilder", "vorrat.png")), File.ReadAllBytes(Path.Combine(folder, "bilder", "vorrat.png")));
        using var saved = SKBitmap.Decode(Path.Combine(folder, "bilder", "vorrat.png"));
        Assert.Equal((16, 12), (saved.Width, saved.Height));
    }

    [Fact]
    public async Task CopyFileToServerAndDownloadFileFromFtpGiveBackTheSameBytes()
    {
        var path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "liste.csv");
        await File.WriteAllTextAsync(path, "Milch;2\nMehl;1\n");

        // The returned address is the base address plus folder and file name, while the download
        // takes /tests/listen, the server path of that same folder.
        Assert.Equal((true, "ftp://127.0.0.1/tests/listen/liste.csv"),
            await FileHelper.CopyFileToServerAsync(path, "listen", "liste.csv", "ftp://127.0.0.1/tests", FtpUser, FtpPassword, FtpHost, "/tests"));
        using var download = await FileHelper.DownloadFileFromFtp("/tests/listen", "liste.csv", FtpUser, FtpPassword, FtpHost);
        Assert.Equal("Milch;2\nMehl;1\n", new StreamReader(download!).ReadToEnd());
    }

    [Fact]
    public async Task AWrongFtpPasswordNeitherCopiesNorDownloads()
    {
        var path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "liste.csv");
        await File.WriteAllTextAsync(path, "Milch;2\n");

        Assert.False((await FileHelper.CopyFileToServerAsync(path, "listen", "liste.csv", "ftp://127.0.0.1/tests", FtpUser, "falsch", FtpHost, "/tests")).isSuccess);
        Assert.Null(await FileHelper.DownloadFileFromFtp("/tests/listen", "liste.csv", FtpUser, "falsch", FtpHost));
    }

    /// <summary> Makes a 320x240 photo in a new folder, which the device's picker then gives; returns the folder. </summary>
    private static async Task<string> PickPhoto(string name)
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        // A solid orange 320 by 240 PNG; the picker returns its path, and LoadPicture writes its
        // bilder folder next to it.
        using (var photo = new SKBitmap(320, 240))
        {
            photo.Erase(SKColors.Orange);
            await File.WriteAllBytesAsync(Path.Combine(folder, name), photo.Encode(SKEncodedImageFormat.Png, 100).ToArray());
        }

        DeviceHost.PickFile = _ => Task.FromResult<string?>(Path.Combine(folder, name));
        return folder;
    }

    /// <summary> Starts an app with the household app's colours and Common.Maui's styles, merged as its App.xaml does. </summary>
    private static void StartApp()
    {
        Device.Start();
        var app = new Application();
        // The ;assembly= form of the relative URI loads each XAML dictionary from the named
        // assembly.
        app.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("Resources/Styles/Colors.xaml;assembly=meinhaushalt.Maui", UriKind.Relative) });
        app.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("Styles/Styles.xaml;assembly=Common.Maui", UriKind.Relative) });
    }

    /// <summary> Puts the popup template on a page of the app and opens its popup, as the view model's caller does. </summary>
    private static SfPopup Show(StackLayout template, BaseViewModel viewModel)
    {
        // The template is a StackLayout whose first child is the popup; the page's binding context
        // flows down to it, so the popup binds to the view model.
        Application.Current!.MainPage = new ContentPage { BindingContext = viewModel, Content = template };
        var popup = (SfPopup)template.Children[0];
        popup.Show();
        return popup;
    }

    private static IEnumerable<Element> All(Element root) => root.LogicalChildren.SelectMany(All).Prepend(root);

    /// <summary> Taps the label showing the text: the nearest view around it that takes a tap reacts. </summary>
    private static void Tap(SfPopup popup, string text)
    {
        // Starts at the first label with the text and climbs to the nearest ancestor that has a
        // tap recognizer.
        var view = All(popup.PopupContent!).First(e => e is Label label && label.Text == text) as View;
        while (!view!.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
        {
            view = (View)view.Parent!;
        }

        view.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(view);
    }

    private static string Hex(Brush brush) => ((SolidColorBrush)brush).Color.ToArgbHex();

    private sealed class NoAds : IAdService
    {
        public bool ShowAds() => false;

        public string GetAdsId() => string.Empty;
    }

    /// <summary> A page's view model: items to choose from and a symbol taken from the symbol menu. </summary>
    private sealed class ChoiceViewModel : BaseViewModel
    {
        public ChoiceViewModel(params string[] items) : base(new NoAds())
        {
            foreach (var item in items)
            {
                AllMultiSelectItems.Add(new MultiSelectData(AllMultiSelectItems.Count + 1, item, string.Empty, false));
            }

            ShowMultiSelectFilter = true;
            UpdateMultiSelectList();
        }

        public string? Symbol { get; private set; }

        /// <summary>
        /// Gives a new command on each read; it copies MenuSymbolValue only when run, so it takes
        /// the symbol tapped last.
        /// </summary>
        public ICommand TakeSymbolCommand => new Command(() => Symbol = MenuSymbolValue);
    }
}
