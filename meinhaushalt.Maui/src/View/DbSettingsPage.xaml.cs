/*
 * Page for database settings that passes three named layout containers to its view model, then
 * binds it, and on each appearance initializes the model and replaces the footer with a freshly
 * loaded banner ad.
 */
using Common.Maui.Localization;
using Common.Maui.Templates;

using meinhaushalt.Maui.ViewModel;


namespace meinhaushalt.Maui.View;

public partial class DbSettingsPage : ContentPage
{
    private readonly DbSettingsViewModel _viewModel;

    public DbSettingsPage(DbSettingsViewModel viewModel)
	{
        _viewModel = viewModel;
        InitializeComponent();
        // These containers exist only after InitializeComponent, so they are handed over here and
        // before the view model becomes the BindingContext.
        _viewModel.RegisterContainer = RegisterContainer;
        _viewModel.ChangePasswordContainer = ChangePasswordContainer;
        _viewModel.UpdateUserDataContainer = UpdateUserDataContainer;
        BindingContext = _viewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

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
        // The banner is loaded even when ShowAd is false and it stays hidden.
        adView.LoadAd(Plugin.MauiMTAdmob.Extra.CollapsibleBannerMode.None);
        MyApps.Add(adView);
    }
}
