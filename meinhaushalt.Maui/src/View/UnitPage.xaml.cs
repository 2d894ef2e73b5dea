/*
 * Binds an injected view model to the page and hands it the EditPopup control. Each appearance
 * highlights the sub-menu button, awaits Initialize, then rebuilds the banner ad from AdsId and
 * ShowAd. Focused entries clear a lone "0" or select their text.
 */
using Common.Maui.Data;
using Common.Maui.Helper;
using Common.Maui.Localization;
using Microsoft.Extensions.DependencyInjection;
using meinhaushalt.Maui.ViewModel;
using Plugin.MauiMTAdmob.Controls;

namespace meinhaushalt.Maui.View;

public partial class UnitPage : ContentPage
{
    private readonly UnitViewModel _viewModel;
    
    public UnitPage(UnitViewModel viewModel)
    {
        _viewModel = viewModel;
        InitializeComponent();
        // EditPopup exists only after InitializeComponent, so this must follow it.
        _viewModel.EditPopup = EditPopup;
        BindingContext = _viewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        
        SubMenu.FindByName<Button>("UnitPageButton").Background = ResourceHelper.GetColorByResourceName("OrangeColor");
        
        await _viewModel.Initialize();
        
        // Clearing first keeps repeated appearances from stacking banners.
        MyApps.Clear();
        var ad = new MTAdView
        {
            AdsId = _viewModel.AdsId,
            IsVisible = _viewModel.ShowAd,
            BackgroundColor = Colors.Transparent,
            AdSize = Plugin.MauiMTAdmob.Extra.BannerSize.SmartBanner
        };
        ad.LoadAd();
        MyApps.Add(ad);
    }

    private void Entry_Focused(object sender, FocusEventArgs e)
    {
        if(sender is not Entry entry) return;
        if (entry.Text == null) return;
        // "0" becomes empty so typing replaces it; "12" is fully selected instead.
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
