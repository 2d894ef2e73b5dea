/*
 * Binds the page to an injected view model; each time the page appears, it initializes the view
 * model, then replaces the MyApps content with a freshly loaded banner ad.
 */
using meinhaushalt.Maui.ViewModel;

namespace meinhaushalt.Maui.View;

public partial class StartPage : ContentPage
{
    private readonly StartViewModel _viewModel;

    public StartPage(StartViewModel viewModel)
    {
        _viewModel = viewModel;
        InitializeComponent();
        BindingContext = _viewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // Awaited first so AdsId and ShowAd hold their initialized values when the ad is built.
        await _viewModel.Initialize();

        // Clearing first keeps repeated appearances from stacking several ads.
        MyApps.Clear();

        var ad = new Plugin.MauiMTAdmob.Controls.MTAdView()
        {
            AdsId = _viewModel.AdsId,
            IsVisible = _viewModel.ShowAd,
            BackgroundColor = Colors.Transparent,
            AdSize = Plugin.MauiMTAdmob.Extra.BannerSize.AnchoredAdaptive
        };
        ad.LoadAd();
        MyApps.Add(ad);
    }
}
