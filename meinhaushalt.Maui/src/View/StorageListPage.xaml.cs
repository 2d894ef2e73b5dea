/*
 * Sets up a storage list page whose bindings come from the injected view model, which also
 * receives the page's edit popup. Each time the page appears, it initializes the view model,
 * rebuilds the banner ad and, when ads are enabled, waits up to about five seconds for an
 * interstitial before showing it. A scan button opens the camera reader; the first detected
 * barcode is stored in settings and the add-or-edit popup opens. Focusing an entry clears a lone
 * "0" or selects all of its text.
 */
using meinhaushalt.Maui.ViewModel;
using Microsoft.Maui.Devices;
using Plugin.MauiMTAdmob;
using Plugin.MauiMTAdmob.Controls;
using Plugin.MauiMTAdmob.Extra;
using Syncfusion.Maui.Popup;
using ZXing.Net.Maui;
using meinhaushalt.Maui.MyLogger;

namespace meinhaushalt.Maui.View;

public partial class StorageListPage : ContentPage
{
    private readonly StorageListViewModel _viewModel;

    public StorageListPage(StorageListViewModel viewModel)
    {
        _viewModel = viewModel;

        InitializeComponent();
        EditPopup.ContentTemplate = new DataTemplate(new StorageEditTemplate(this).LoadDataTemplate);
        ItemsList.ItemTemplate = new DataTemplate(new StorageItemTemplate().LoadDataTemplate);

        // The view model holds this popup instance so its own methods can open and fill it.
        _viewModel.EditPopup = EditPopup;

        BindingContext = _viewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        // Initialize completes before the banner reads AdsId and ShowAd.
        await _viewModel.Initialize();

        
        // Clearing first stops repeated appearances from stacking banners.
        MyApps.Clear();
        MTAdView multiBanner = new MTAdView();
        multiBanner.AdsId = _viewModel.AdsId;
        multiBanner.IsVisible = _viewModel.ShowAd;
        multiBanner.BackgroundColor = Colors.Transparent;
        multiBanner.AdSize = BannerSize.Banner;
        multiBanner.LoadAd(CollapsibleBannerMode.None);
        MyApps.Add(multiBanner);

        
        // The banner is still added when hidden, and only the interstitial depends on this check.
        if (!_viewModel.ShowAd)
        {
            return;
        }

        CrossMauiMTAdmob.Current.LoadInterstitial("ca-app-pub-0000000000000000/0000000000");

        var maxDelay = 10;
        var counter = 0;

        // At most 10 polls of 500 ms each. If the ad has not loaded after about 5 seconds, nothing
        // is shown.
        while (!CrossMauiMTAdmob.Current.IsInterstitialLoaded() && counter < maxDelay)
        {
            await Task.Delay(500);
            counter++;
        }
        if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
        {
            CrossMauiMTAdmob.Current.ShowInterstitial();
        }
    }


    private void ScanBarcode(object sender, EventArgs arg)
    {
        try
        {
            if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
            {
                return;
            }

            _viewModel.BarcodeReaderVisible = true;
            _viewModel.ScrollContainerVisible = false;

            CameraBarcodeReaderView.Options = new BarcodeReaderOptions
            {
                AutoRotate = true,
                Multiple = true,
                TryHarder = true
            };

            // This flips the torch state on each tap instead of always turning it on.
            CameraBarcodeReaderView.IsTorchOn = !CameraBarcodeReaderView.IsTorchOn;
            CameraBarcodeReaderView.CameraLocation = CameraLocation.Rear;
        }
        catch (Exception ex)
        {
            MyLog.Instance.Error(ex);
        }
    }

    protected void BarcodesDetected(object sender, BarcodeDetectionEventArgs arg)
    {
        // Although Multiple is enabled, only the first result is used.
        if (arg.Results != null && arg.Results.Count() > 0)
        {
            Settings.CurrentSettings.SetBarcodeScan(arg.Results[0].Value.ToUpper().Trim());

            // The popup task is not awaited, so the reader is hidden right away.
            _ = _viewModel.ShowAddOrEditWithBarcodePopup();
        }

        // This also runs when nothing was detected, so the reader always closes and the list
        // returns.
        _viewModel.BarcodeReaderVisible = false;
        _viewModel.ScrollContainerVisible = true;
    }

    private void Entry_Focused(object sender, FocusEventArgs e)
    {
        var entry = (Entry)sender;
        if (entry == null || entry.Text == null)
        {
            return;
        }

        // A lone "0" is cleared so typing replaces it. Any other text is fully selected so new
        // input overwrites it.
        if (entry.Text.Equals("0"))
        {
            entry.Text = string.Empty;
        }
        else
        {
            entry.CursorPosition = 0;
            entry.SelectionLength = entry.Text.Length;
        }
    }
}
