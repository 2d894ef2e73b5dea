/*
 * Page for data export that binds its view model and, each time it appears, initializes that
 * model, rebuilds the footer banner ad and, when ads are enabled, loads an interstitial ad and
 * shows it once ready.
 */
using Common.Maui.Templates;

using meinhaushalt.Maui.ViewModel;

namespace meinhaushalt.Maui.View;

public partial class DataExportPage : ContentPage
{
    private readonly DataExportViewModel _viewModel;

    public DataExportPage(DataExportViewModel viewModel)
	{
        _viewModel = viewModel;
        InitializeComponent();
        BindingContext = _viewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        // Awaited first so that AdsId and ShowAd hold their current values when the banner is
        // built below.
        await _viewModel.Initialize();

        //Inhalt von MyApp löschen
        MyApps.Clear();

        //Fußzeile anzeigen
        var adView = new Plugin.MauiMTAdmob.Controls.MTAdView()
        {
            AdsId = _viewModel.AdsId,
            IsVisible = _viewModel.ShowAd,
            BackgroundColor = Colors.Transparent,
            AdSize = Plugin.MauiMTAdmob.Extra.BannerSize.SmartBanner
        };
        adView.LoadAd(Plugin.MauiMTAdmob.Extra.CollapsibleBannerMode.None);
        MyApps.Add(adView);

        // The banner is still added, though hidden, when ShowAd is false; only the interstitial is
        // skipped.
        if (!_viewModel.ShowAd)
            return;

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.LoadInterstitial("ca-app-pub-0000000000000000/0000000000");
        // Polls at most 10 times with 500 ms pauses, so it waits about 5 seconds before giving up
        // without showing the ad.
        for(int maxDelay = 10, counter = 0; !Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.IsInterstitialLoaded() && counter < maxDelay; counter++)
        {
            await Task.Delay(500);
        }
        if (Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.IsInterstitialLoaded())
            Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }
}
