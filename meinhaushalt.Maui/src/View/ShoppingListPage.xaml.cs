/*
 * Shopping list page that binds to the injected view model and gives it the edit popup; on each
 * appearance it initializes the view model, rebuilds the banner ad and, when ads are enabled,
 * waits for an interstitial before showing it.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Plugin.MauiMTAdmob;
using Plugin.MauiMTAdmob.Controls;
using Plugin.MauiMTAdmob.Extra;
using meinhaushalt.Maui.ViewModel;

namespace meinhaushalt.Maui.View;

public partial class ShoppingListPage : ContentPage
{
    private readonly ShoppingListViewModel _viewModel;

    public ShoppingListPage(ShoppingListViewModel viewModel)
    {
        _viewModel = viewModel;
        InitializeComponent();
        
        // Assigned after InitializeComponent, which creates the named EditPopup.
        _viewModel.EditPopup = EditPopup;
        BindingContext = _viewModel;
    }
    
    protected override async void OnAppearing()
    {
        base.OnAppearing();
        
        // Awaited first so AdsId and ShowAd hold initialized values.
        await _viewModel.Initialize();
        
        // Cleared so repeated appearances do not stack banners.
        MyApps.Clear();

        var adView = new MTAdView {
            AdsId = _viewModel.AdsId,
            IsVisible = _viewModel.ShowAd,
            BackgroundColor = Colors.Transparent,
            AdSize = (BannerSize)5
        };
        
        adView.LoadAd(CollapsibleBannerMode.None);
        // The banner is added even when ShowAd is false, just hidden.
        MyApps.Add(adView);
        
        if (!_viewModel.ShowAd)
        {
            return;
        }

        const int maxDelay = 10;
        CrossMauiMTAdmob.Current.LoadInterstitial("ca-app-pub-0000000000000000/0000000000");
        // Polls at most ten times at 500 ms, so waits up to about five seconds.
        for (var counter = 0; !CrossMauiMTAdmob.Current.IsInterstitialLoaded() && counter < maxDelay; counter++)
        {
            await Task.Delay(500);
        }
        
        if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
        {
            CrossMauiMTAdmob.Current.ShowInterstitial();
        }
    }
    
    void Entry_Focused(object sender, FocusEventArgs e)
    {
        var entry = (Entry)sender;

        if (entry == null || entry.Text == null)
        {
            return;
        }
        
        // A lone "0" is cleared; other text is selected so typing replaces it.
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
