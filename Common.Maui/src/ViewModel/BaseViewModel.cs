/*
 * Abstract base for MAUI view models that raises property-change notifications and exposes shared
 * commands for navigation, links, email, donations and data editing. Saving and deleting go
 * through delegate hooks that a subclass assigns: Save picks update or insert by the record's Id,
 * Delete runs only while IsDelete is true, and IsDelete follows Id. A successful write or delete
 * then calls UpdateAction(true), while date edits call UpdateAction(false). The class also holds
 * the palettes and symbols for a menu picker, and a multi-select list whose filter text is
 * debounced by a timer before the visible list is rebuilt on the main thread.
 */
using Common.Maui.Data;
using Common.Maui.Helper;
using Common.Maui.Localization;
using Common.Maui.Navigation;
using Common.Maui.Service;
using Syncfusion.Maui.DataSource.Extensions;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Input;
using Timer = System.Timers.Timer;
using Application = Microsoft.Maui.Controls.Application;

namespace Common.Maui.ViewModel;

public abstract class BaseViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Not assigned in this class, yet both navigation commands call it, so it must be set before
    /// they run.
    /// </summary>
    protected INavigationService _navigationService;
    bool _isBusy;
    string _title = string.Empty;
    string _busyInfo;
    bool _isDbCreate;
    int _id;
    bool _isDelete;
    DateTime _dateFrom;
    DateTime _dateTo;
    bool _showAd;
    string _adsId;

    public event PropertyChangedEventHandler PropertyChanged;

    public StackLayout ColorMenuContainer { get; set; }
    public ObservableCollection<AppColor> AppColors { get; set; }

    public ObservableCollection<AppColor> DefaultColors { get; set; }

    public StackLayout SymbolMenuContainer { get; set; }
    /// <summary>
    /// Same glyph as the first entry built by InitializeSymbols.
    /// </summary>
    protected string DEFAULT_SYMBOL { get; } = "\U0000f559";
    public ObservableCollection<SymbolData> SymbolDatas { get; set; }
    protected bool DisableUpdateData { get; set; }
    protected bool DoDateCheck { get; set; }

    string _menuColorHex;
    Color _menuColorValue;
    protected string _colorMenu;

    /// <summary>
    /// Full set of choices; MultiSelectItems is the filtered view of it, rebuilt by
    /// UpdateMultiSelectList and holding the same instances.
    /// </summary>
    public ObservableCollection<MultiSelectData> AllMultiSelectItems { get; } = [];
    public ObservableCollection<MultiSelectData> MultiSelectItems { get; set; } = [];

    /// <summary>
    /// Like every expression-bodied command here, each read of this property builds a new Command
    /// instance.
    /// </summary>
    public ICommand UpdateMultiSelectCommand => new Command(UpdateMultiSelect);

    string _menuSymbolValue;
    string _multiSelectTitle;
    string _multiSelectText;
    string _multiSelectFilterText;
    /// <summary>
    /// Debounces filter typing: each change restarts a 500 ms countdown, and the list is rebuilt
    /// only when it elapses.
    /// </summary>
    Timer _multiSelectFilterDelayTimer;
    bool _showMultiSelectFilter;

    /// <summary>
    /// Hooks supplied by subclasses. Save calls DbUpdateAction or DbInsertAction, Delete calls
    /// DbDeleteAction, and UpdateAction gets true after a successful write or delete and false
    /// after a date change.
    /// </summary>
    protected Func<Task> CancelAction { get; set; }
    protected Func<bool, Task> UpdateAction { get; set; }
    protected Func<DataBase, Task> ShowAction { get; set; }
    protected Func<DataBase, Task<bool>> DbUpdateAction { get; set; }
    protected Func<DataBase, Task<bool>> DbInsertAction { get; set; }
    protected Func<int, Task<bool>> DbDeleteAction { get; set; }

    public ICommand SetMenuColorCommand => new Command((object arg) =>
    {
        if (arg == null)
        {
            return;
        }
        // The argument is expected to be an AppColor; the setter of MenuColorHex then derives
        // MenuColorValue from the hex string.
        MenuColorHex = (arg as AppColor).Hex;
    });
    public ICommand SetMenuSymbolCommand => new Command((object arg) =>
    {
        if (arg == null)
        {
            return;
        }
        MenuSymbolValue = arg as string;
    });

    void InitializeColors()
    {
        // Palette offered in the color menu, with each entry built from a hex string.
        AppColors =
        [
            new("#005387"),
            new("#008ab3"),
            new("#c1d8e6"),
            new("#16cfc1"),
            new("#efb93f"),
            new("#cc0000"),
            new("#008000"),
            new("#E3F2FD"),
            new("#BBDEFB"),
            new("#90CAF9"),
            new("#64B5F6"),
            new("#42A5F5"),
            new("#2196F3"),
            new("#1E88E5"),
            new("#1976D2"),
            new("#1565C0"),
            new("#0D47A1"),
            new("#82B1FF"),
            new("#448AFF"),
            new("#2979FF"),
            new("#2962FF"),
        ];

        DefaultColors =
        [
            new("#ff0000"),
            new("#00ff00"),
            new("#0000ff"),
            new("#ffff00"),
            new("#ff00ff"),
            new("#00ffff"),
            new("#ffa500"),
            new("#f08080"),
            new("#90ee90"),
            new("#add8e6"),
            new("#ffffe0"),
            new("#ffb6c1"),
            new("#e0ffff"),
            new("#ff4500"),
        ];
    }

    void InitializeSymbols()
    {
        // Each entry pairs a glyph string with its display label; DEFAULT_SYMBOL repeats the first
        // glyph.
        SymbolDatas =
        [
            new("\U0000f559", "Abzeichen"),
            new("\U0000f5a2", "Medaille"),
            new("\U0000e05e", "H\u00e4nde waschen"),
            new("\U0000f001", "Musizieren"),
            new("\U0000f004", "Herz"),
            new("\U0000f005", "Stern"),
            new("\U0000f008", "Film"),
            new("\U0000f011", "Standby"),
            new("\U0000f015", "Haus"),
            new("\U0000f017", "Uhrzeit"),
            new("\U0000f018", "Strasse"),
            new("\U0000f025", "Kopf\u00f6hrer"),
            new("\U0000f02d", "Lesen"),
            new("\U0000f5da", "Lesen"),
            new("\U0000f06d", "Feuer"),
            new("\U0000f074", "Zufall"),
            new("\U0000f075", "Kommentar"),
            new("\U0000f07a", "Einkaufswagen"),
            new("\U0000f084", "Schl\u00fcssel"),
            new("\U0000f091", "Pokal"),
            new("\U0000f095", "Telefon"),
            new("\U0000f0ac", "Globus"),
            new("\U0000f0ad", "Werkzeug"),
            new("\U0000f7d9", "Werkzeuge"),
            new("\U0000f0c4", "Schere"),
            new("\U0000f0c6", "B\u00fcroklammer"),
            new("\U0000f0e0", "Brief"),
            new("\U0000f6e3", "Hammer"),
            new("\U0000f0e7", "Blitz"),
            new("\U0000f0e9", "Regenschirm"),
            new("\U0000f0f2", "Koffer"),
            new("\U0000f0f3", "Glocke"),
            new("\U0000f0f8", "Spital"),
            new("\U0000f0f9", "Ambulanz"),
            new("\U0000f108", "Bildschirm"),
            new("\U0000f11b", "Spielkonsole"),
            new("\U0000f118", "L\u00e4cheln"),
            new("\U0000f119", "Finsterer Blick"),
            new("\U0000f11a", "Neutraler Blick"),
            new("\U0000f11e", "Zielflagge"),
            new("\U0000f12e", "Puzzle"),
            new("\U0000f134", "Feuerl\u00f6scher"),
            new("\U0000f13d", "Anker"),
            new("\U0000f135", "Rakete"),
            new("\U0000f164", "Daumen hoch"),
            new("\U0000f185", "Sonne"),
            new("\U0000f186", "Mond"),
            new("\U0000f1ae", "Kind"),
            new("\U0000f1b0", "Pfote"),
            new("\U0000f1b8", "Recyceln"),
            new("\U0000f1b9", "Auto"),
            new("\U0000f1bb", "Tannenbaum"),
            new("\U0000f1e3", "Fussball"),
            new("\U0000f1e5", "Fernstecher"),
            new("\U0000f1fd", "Geburtstagskuchen"),
            new("\U0000f206", "Fahrrad"),
            new("\U0000f84a", "Biken"),
            new("\U0000f207", "Bus"),
            new("\U0000f21e", "Herzschlag"),
            new("\U0000f236", "Bett"),
            new("\U0000f238", "Zug"),
            new("\U0000f239", "U-Bahn"),
            new("\U0000f275", "Fabrik"),
            new("\U0000f277", "Wegweiser"),
            new("\U0000f291", "Einkaufskorb"),
            new("\U0000f2b5", "Handschlag"),
            new("\U0000f2cc", "Dusche"),
            new("\U0000f2cd", "Badewanne"),
            new("\U0000f2dc", "Schneeflocke"),
            new("\U0000f2e7", "Besteck"),
            new("\U0000f2ed", "Abfalleimer"),
            new("\U0000f303", "Schreibstift"),
            new("\U0000f3cd", "Smartphone"),
            new("\U0000f434", "Basketball"),
            new("\U0000f439", "Schach"),
            new("\U0000f44e", "Football"),
            new("\U0000f453", "Hockeypuck"),
            new("\U0000f45d", "Tischtennis"),
            new("\U0000f4ce", "Helfer"),
            new("\U0000f4d3", "Sparschwein"),
            new("\U0000f522", "W\u00fcrfel"),
            new("\U0000f549", "Schule"),
            new("\U0000f54b", "Schuhabdr\u00fccke"),
            new("\U0000f554", "Laufen"),
            new("\U0000f569", "Trommel"),
            new("\U0000f578", "Fisch"),
            new("\U0000f5aa", "Pinsel"),
            new("\U0000f5d1", "Apfel"),
            new("\U0000f630", "Theater"),
            new("\U0000f6bb", "Zelt"),
            new("\U0000f8ff", "Wohnwagen"),
            new("\U0000f6be", "Katze"),
            new("\U0000f6d3", "Hund"),
            new("\U0000f6ec", "Wandern"),
            new("\U0000f70c", "Rennen"),
            new("\U0000f6f0", "Pferd"),
            new("\U0000f717", "Spinne"),
            new("\U0000f7a6", "Gitarre"),
            new("\U0000f7bd", "Toilette"),
            new("\U0000f7c5", "Inline"),
            new("\U0000f7c9", "Ski fahren"),
            new("\U0000f7ca", "Langlaufen"),
            new("\U0000f7ce", "Snowboarden"),
            new("\U0000f7d0", "Schneemann"),
            new("\U0000f7da", "Seilbahn"),
            new("\U0000f810", "Glace"),
            new("\U0000f816", "Chili"),
            new("\U0000f818", "Pizza"),
        ];
    }

    public ICommand NavigateToCommand => new Command(async (object arg) =>
    {
        await _navigationService.GoToAsync($"{arg}");
    });

    public ICommand NavigateToIdCommand => new Command(async (object arg) =>
    {
        if (arg is NavigateToIdArg a)
        {
            // Ids of zero or below do nothing, so a target is only reached with a stored record,
            // passed as the ToId query parameter.
            if (a.ToId > 0)
            {
                await _navigationService.GoToAsync($"{a.Target}?ToId={a.ToId}");
            }
        }
    });

    public ICommand GoToWebsiteCommand => new Command(async (object arg) =>
    {
        if (!string.IsNullOrEmpty(arg.ToString()))
        {
            await UrlHelper.OpenWebsite(arg.ToString());
        }
    });

    public ICommand SendEmailCommand => new Command(async (object arg) =>
    {
        // The receiver is always the single address from the localized resources; the argument
        // becomes the subject or body passed to UrlHelper.
        List<string> receiver = new() { CommonResource.Email };

        await UrlHelper.SendEmail(arg.ToString(), receiver);
    });

    public ICommand DonateCommand => new Command(async (object arg) =>
    {
        string url = "";
        string business = "donations@app.example";
        // Spaces are percent-encoded by hand and a fixed encoded suffix is appended. For example,
        // "My App" becomes "My%20App" followed by that suffix.
        string itemName = arg.ToString().Replace(" ", "%20") + "%20unterst\u00fctzen";
        string lc = "CH";
        string currencyCode = "CHF";
        // Assembles a PayPal donations query string with business, locale, item name, currency
        // code and button source parameters.
        url += "https://www.paypal.com/cgi-bin/webscr?cmd=_donations&business=" + business + "&lc=" + lc;
        url += "&item_name=" + itemName + "&currency_code=" + currencyCode + "&bn=PP%2dDonationsBF";

        await UrlHelper.OpenWebsite(url);
    });

    public ICommand SaveDataCommand => new Command(SaveData);

    public ICommand SaveCopyDataCommand => new Command(SaveCopyData);

    public ICommand SelectItemCommand => new Command(SelectItem);

    public ICommand CancelCommand => new Command(Cancel);

    public ICommand DeleteCommand => new Command(DeleteData);

    public bool IsBusy
    {
        get => _isBusy;
        // SetProperty raises PropertyChanged only when the value differs, so bindings are not
        // notified on repeated assignments.
        set => SetProperty(ref _isBusy, value);
    }

    public string BusyInfo
    {
        get => _busyInfo;
        set => SetProperty(ref _busyInfo, value);
    }

    public bool IsDbCreate
    {
        get => _isDbCreate;
        set => SetProperty(ref _isDbCreate, value);
    }

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    public int Id
    {
        get => _id;
        set
        {
            SetProperty(ref _id, value);
            // IsDelete tracks whether a stored record is loaded. For example, Id 7 enables
            // deletion, and Id 0 turns it off, so Delete returns at once.
            IsDelete = value > 0;
        }
    }

    public bool IsDelete
    {
        get => _isDelete;
        set => SetProperty(ref _isDelete, value);
    }

    public DateTime DateFrom
    {
        get => _dateFrom;
        set
        {
            SetProperty(ref _dateFrom, value);
            // UpdateAction is invoked on every assignment without a null check, so a subclass must
            // assign it before DateFrom is set. The returned task is not awaited.
            CheckDate();
            UpdateAction(false);
        }
    }

    public DateTime DateTo
    {
        get => _dateTo;
        set
        {
            SetProperty(ref _dateTo, value);
            // Same sequence as DateFrom: warn on an inverted range, then refresh without a forced
            // update.
            CheckDate();
            UpdateAction(false);
        }
    }

    public bool ShowAd
    {
        get => _showAd;
        set => SetProperty(ref _showAd, value);
    }

    public string AdsId
    {
        get => _adsId;
        set => SetProperty(ref _adsId, value);
    }

    public string MenuColorHex
    {
        get => _menuColorHex;
        set
        {
            SetProperty(ref _menuColorHex, value);
            // Color.FromArgb parses the hex string, so MenuColorValue always follows the latest
            // hex value.
            MenuColorValue = Color.FromArgb(_menuColorHex);
        }
    }

    public Color MenuColorValue
    {
        get => _menuColorValue;
        set => SetProperty(ref _menuColorValue, value);
    }

    public string MenuSymbolValue
    {
        get => _menuSymbolValue;
        set => SetProperty(ref _menuSymbolValue, value);
    }

    public BaseViewModel(IAdService adService)
    {
        // Date validation is on by default; a subclass can clear DoDateCheck to set both dates
        // without the warning dialog.
        DoDateCheck = true;

        // Ad visibility and unit id are read once here and are not refreshed later by this class.
        ShowAd = adService.ShowAds();
        AdsId = adService.GetAdsId();

        AllMultiSelectItems = [];
        MultiSelectItems = [];

        _multiSelectFilterDelayTimer = new(500);
        // System.Timers.Timer raises Elapsed on a pool thread, which is why the handler marshals
        // the rebuild to the main thread.
        _multiSelectFilterDelayTimer.Elapsed += MultiSelectFilterDelayTimerElapsed;
        ShowMultiSelectFilter = false;

        BusyInfo = string.Empty;

        InitializeColors();
        InitializeSymbols();
    }

    void MultiSelectFilterDelayTimerElapsed(object sender, EventArgs e)
    {
        // The timer repeats by default, so stopping it here makes each burst of typing cause one
        // rebuild.
        _multiSelectFilterDelayTimer.Stop();
        MainThread.BeginInvokeOnMainThread(UpdateMultiSelectList);
    }

    public virtual async Task Initialize()
    {
        // Calls LoadData with forceReset false; the base LoadData does nothing, so loading comes
        // only from overrides.
        await LoadData();
    }

    protected virtual Task LoadData(bool forceReset = false)
    {
        return Task.CompletedTask;
    }

    protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
    {
        try
        {
            // Uses the type's default equality, so an unchanged value returns false and raises no
            // event.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
            {
                return false;
            }

            backingStore = value;
            OnPropertyChanged(propertyName);
        }
        catch (Exception)
        {
            // An exception thrown by a PropertyChanged handler is swallowed here and reported as
            // false, even though the backing field has already been updated.
            return false;
        }

        return true;
    }

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    protected virtual void SelectItem(object arg)
    {
        if (arg is DataBase data)
        {
            // Setting Id first also updates IsDelete, so the delete command matches the selected
            // record before ShowAction displays it.
            Id = data.Id;
            ShowAction(data);
        }
    }

    void Cancel(object arg)
    {
        CancelAction();
    }

    protected virtual void SaveData(object arg)
    {
    }

    protected virtual void SaveCopyData(object arg)
    {
    }

    protected async Task Save(DataBase data, bool executeUpdate = true)
    {
        bool result = true;

        try
        {
            IsBusy = true;

            // An Id above zero means the record already exists and is updated; zero or a negative
            // Id means it is inserted.
            if (data.Id > 0)
            {
                result = await DbUpdateAction(data);
            }
            else
            {
                result = await DbInsertAction(data);
            }

            if (result)
            {
                // Callers can pass executeUpdate false to skip the refresh, for example when
                // saving several records in a row.
                if (executeUpdate && UpdateAction != null)
                {
                    await UpdateAction(true);
                }

                // Busy is cleared before the toast so the indicator is gone while the success
                // message shows.
                IsBusy = false;
                await MessageHelper.ShowGreenToast(CommonResource.SuccessfulWrittenData, 2);
            }
        }
        catch (Exception)
        {
            result = false;
        }
        finally
        {
            // Covers both a delegate that returns false and one that throws; either case shows the
            // same error dialog.
            if (!result)
            {
                await Application.Current.MainPage.DisplayAlert(
                    CommonResource.ErrorTitle,
                    CommonResource.ErrorWritingData,
                    CommonResource.OkTitle
                );
            }

            IsBusy = false;
        }
    }

    /// <summary>
    /// Async void wrapper so the Command can call the awaitable Delete; subclasses can override
    /// either one.
    /// </summary>
    protected virtual async void DeleteData(object arg)
    {
        await Delete(arg);
    }

    protected virtual async Task Delete(object arg)
    {
        // Nothing happens unless Id is positive, because IsDelete follows Id.
        if (!IsDelete)
        {
            return;
        }

        bool result = true;

        try
        {
            IsBusy = true;
            // If the user declines, result stays true, so no error appears and finally only clears
            // IsBusy.
            if (await Application.Current.MainPage.DisplayAlert(
                CommonResource.DeleteTitle,
                CommonResource.DeleteDataQuestion,
                CommonResource.OkTitle,
                CommonResource.CancelTitle))
            {
                result = await DbDeleteAction(Id);

                if (result)
                {
                    // UpdateAction is awaited without a null check here, unlike in Save.
                    await UpdateAction(true);

                    IsBusy = false;
                    await MessageHelper.ShowGreenToast(CommonResource.SuccessfulDeletedData, 2);
                }
            }
        }
        catch (Exception)
        {
            result = false;
        }
        finally
        {
            if (!result)
            {
                await Application.Current.MainPage.DisplayAlert(
                    CommonResource.ErrorTitle,
                    CommonResource.ErrorDeletingData,
                    CommonResource.OkTitle
                );
            }

            IsBusy = false;
        }
    }

    async void CheckDate()
    {
        if (!DoDateCheck)
        {
            return;
        }

        // The year check skips dates still at a low default such as DateTime.MinValue. Only
        // calendar days are compared, so 5 March 10:00 against 1 March shows the warning, but two
        // times on the same day do not.
        if (DateFrom.Year > 1900 && DateTo.Year > 1900 && DateFrom.Date > DateTo.Date)
        {
            await Application.Current.MainPage.DisplayAlert(
                CommonResource.WarningWrongDate,
                CommonResource.WarningWrongDateText,
                CommonResource.OkTitle
            );
        }
    }

    public string MultiSelectTitle
    {
        get => _multiSelectTitle;
        set => SetProperty(ref _multiSelectTitle, value);
    }

    public string MultiSelectText
    {
        get => _multiSelectText;
        set => SetProperty(ref _multiSelectText, value);
    }

    public string MultiSelectFilterText
    {
        // Returns empty for null so the filter in UpdateMultiSelectList can call ToLower and
        // Contains safely.
        get => _multiSelectFilterText ?? string.Empty;
        set
        {
            // Restarts the countdown only on a real change, so the list rebuilds 500 ms after the
            // last keystroke.
            if (_multiSelectFilterText != value)
            {
                _multiSelectFilterDelayTimer.Stop();
                _multiSelectFilterDelayTimer.Start();
            }

            SetProperty(ref _multiSelectFilterText, value);
        }
    }

    public bool ShowMultiSelectFilter
    {
        get => _showMultiSelectFilter;
        set => SetProperty(ref _showMultiSelectFilter, value);
    }

    protected virtual void UpdateMultiSelect(object arg)
    {
        if (arg is MultiSelectData data)
        {
            // The state is read once before both writes, so the toggle stays consistent when both
            // collections hold the same instance. First throws if the Id is missing from either
            // collection.
            bool selected = MultiSelectItems.First(x => x.Id == data.Id).Selected;
            AllMultiSelectItems.First(x => x.Id == data.Id).Selected = !selected;
            MultiSelectItems.First(x => x.Id == data.Id).Selected = !selected;
            // Lists the names of selected items in their current display order, separated by
            // commas.
            MultiSelectText = string.Join(", ", MultiSelectItems.Where(x => x.Selected).Select(x => x.Name));
        }
    }

    protected virtual void UpdateMultiSelectList()
    {
        MultiSelectItems.Clear();

        // Selected items always come first, whatever the filter, so the user's choices stay
        // visible.
        AllMultiSelectItems
            .Where(x => x.Selected)
            .ForEach(x => MultiSelectItems.Add(x));

        // Unselected items follow only if their name contains the filter, ignoring case. For
        // example, with filter "ba", selected Apple and unselected Banana and Cherry give Apple,
        // Banana. An empty filter matches every name.
        AllMultiSelectItems
            .Where(x => !x.Selected && x.Name.ToLower().Contains(MultiSelectFilterText.ToLower()))
            .ForEach(x => MultiSelectItems.Add(x));
    }
}
