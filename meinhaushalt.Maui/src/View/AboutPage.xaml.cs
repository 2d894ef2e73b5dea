/*
 * Shows the about page bound to its view model, and rebuilds a banner ad each time the page
 * appears. Tap handlers take the text of a tapped label's first span and open it as a web link or
 * as an email recipient.
 */
using System;
using System.Collections.Generic;
using Common.Maui.Helper;
using Common.Maui.ViewModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Plugin.MauiMTAdmob.Controls;

namespace meinhaushalt.Maui.View;

public partial class AboutPage : ContentPage
{
    private readonly AboutViewModel _viewModel;
	public AboutPage(AboutViewModel viewModel)
	{
        _viewModel = viewModel;
		InitializeComponent();
		BindingContext = _viewModel;
	}    
    
    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // Awaited first so that AdsId and ShowAd hold initialized values when the banner is built.
        await _viewModel.Initialize();
        // Clearing before adding keeps repeated appearances from stacking several banners.
        MyApps.Clear();

        var ad = new MTAdView
        {
            AdsId = _viewModel.AdsId,
            IsVisible = _viewModel.ShowAd,
            BackgroundColor = Colors.Transparent,
            AdSize = Plugin.MauiMTAdmob.Extra.BannerSize.Default,
        };

        ad.LoadAd();
        MyApps.Add(ad);
    }
    
    private async void OpenWebsite(object sender, EventArgs e)
    {
        var lbl = sender as Label;
        // A label with no spans has no address, so the tap does nothing.
        if (lbl.FormattedText.Spans.Count < 1) return;
        var url = lbl.FormattedText.Spans[0].Text;
        await UrlHelper.OpenWebsite(url);
    }
    
    private async void SendEmail(object sender, EventArgs e)
    {
        Label  lbl = sender as Label;
        if (lbl.FormattedText.Spans.Count < 1) return;
        var to = lbl.FormattedText.Spans[0].Text;
        // The helper takes a list of recipients, so the single address is wrapped in one.
        var list = new List<string>
        {
            to
        };

        await UrlHelper.SendEmail("Ski Alpin Weltcup Tippspiel", list);
    }
}
