/*
 * Backs an about screen. LoadData fetches one about record and a list of tips from the injected
 * service, copies the record's fields into bindable properties that raise change notifications
 * through SetProperty, and builds the version label and the two no-ads texts from the app title.
 * IsBusy stays true for the whole load. Any exception is logged rather than rethrown, so
 * properties assigned before the failure keep their new values.
 */
using Common.Maui.Data;
using Common.Maui.Service;
using System.Collections.ObjectModel;
using Common.Maui.Localization;
using Syncfusion.Maui.DataSource.Extensions;

namespace Common.Maui.ViewModel;

public class AboutViewModel : BaseViewModel
{
    private readonly IAboutService _service;
    private string _appTitle;
    private string _version;
    private string _author;
    private string _email;
    private string _website;
    private string _appIcon;
    private string _blogIcon;
    private bool _showTipps;
    private string _noAdsInfoText;
    private string _noAdsButtonText;
    ObservableCollection<Tipps> _items;

    public AboutViewModel(IAboutService service, IAdService adService) : base(adService)
    {
        _service = service;
        // Items starts as an empty collection, so bindings have a list before LoadData runs.
        _items = new ObservableCollection<Tipps>();
        Title = CommonResource.AboutTitle;
    }


    public ObservableCollection<Tipps> Items
    {
        get => _items;
        set => SetProperty(ref _items, value);
    }

    public string AppTitle
    {
        get => _appTitle;
        set => SetProperty(ref _appTitle, value);
    }

    public string Version
    {
        get => _version;
        set => SetProperty(ref _version, value);
    }

    public string Author
    {
        get => _author;
        set => SetProperty(ref _author, value);
    }

    public string Email
    {
        get => _email;
        set => SetProperty(ref _email, value);
    }

    public string Website
    {
        get => _website;
        set => SetProperty(ref _website, value);
    }

    /// <summary>
    /// Read from localized resources rather than the service, so it has no backing field and never
    /// raises a change notification.
    /// </summary>
    public string JalbeVelWeb => CommonResource.UrlJalbeVel;

    public string AppIcon
    {
        get => _appIcon;
        set => SetProperty(ref _appIcon, value);
    }
    public string BlogIcon
    {
        get => _blogIcon;
        set => SetProperty(ref _blogIcon, value);
    }

    public bool ShowTipps
    {
        get => _showTipps;
        set => SetProperty(ref _showTipps, value);
    }

    public string NoAdsInfoText
    {
        get => _noAdsInfoText;
        set => SetProperty(ref _noAdsInfoText, value);
    }

    public string NoAdsButtonText
    {
        get => _noAdsButtonText;
        set => SetProperty(ref _noAdsButtonText, value);
    }


    protected override async Task LoadData(bool forceReset = false)
    {
        try
        {
            IsBusy = true;

            var about = await _service.GetAsync();
            AppTitle = about.AppTitle;
            // Prefixes the raw version, for example "2.1" becomes "V 2.1".
            Version = "V " + about.Version;
            Author = about.Author;
            Email = about.Email;
            Website = about.Website;
            AppIcon = about.AppIcon;
            BlogIcon = about.BlogIcon;

            // Reads the AppTitle property set above, so both texts must be built after that
            // assignment.
            NoAdsInfoText = AppTitle + " " + CommonResource.WithoutAdsText;
            NoAdsButtonText = $"{AppTitle} {CommonResource.WithoutAdFreeText} {CommonResource.LoadText}";

            // Emptying the current collection first means that if GetTipps throws, the screen
            // shows no tips rather than stale ones.
            Items.Clear();
            var list = await _service.GetTipps();
            // False for an empty list, hiding the tips section.
            ShowTipps = list.Count > 0;
            Items = list.ToObservableCollection();
        }
        catch (Exception e)
        {
            // Only the message is written; the stack trace is dropped.
            Console.Error.WriteLine(e.Message);
        }
        finally
        {
            IsBusy = false;
        }
    }
}
