/*
 * Code-behind for the settings screen that binds the injected view model and, each time the page
 * appears, marks its own submenu button orange, awaits the view model's initialization and
 * rebuilds a banner ad inside MyApps. Its focus handler clears a lone "0" or selects the whole
 * entry text.
 */
using meinhaushalt.Maui.ViewModel;
using Plugin.MauiMTAdmob.Controls;
using Plugin.MauiMTAdmob.Extra;

using Colors = Microsoft.Maui.Graphics.Colors;


namespace meinhaushalt.Maui.View;

public partial class SettingsPage : ContentPage
{
    private readonly SettingsViewModel _viewModel;

	public SettingsPage(SettingsViewModel viewModel)
	{
        _viewModel = viewModel;
		InitializeComponent();
        BindingContext = _viewModel;
    }

    protected async override void OnAppearing()
    {
        base.OnAppearing();

        SubMenu.FindByName<Button>("SettingsPageButton").Background
                       = Common.Maui.Helper.ResourceHelper.GetColorByResourceName("OrangeColor");

        // Must complete before the ad is built, because AdsId and ShowAd are read from the view
        // model afterwards.
        await _viewModel.Initialize();

        // Clearing first keeps repeated appearances from stacking banners.
        MyApps.Clear();
        var mTAdView = new MTAdView
        {
            AdsId = _viewModel.AdsId,
            IsVisible = _viewModel.ShowAd,
            BackgroundColor = Colors.Transparent,
            AdSize = BannerSize.SmartBanner,
        };
        mTAdView.LoadAd(CollapsibleBannerMode.None);

        MyApps.Add(mTAdView);
    }

    private void Entry_Focused(object sender, Microsoft.Maui.Controls.FocusEventArgs e)
    {
        Entry entry = (Entry)sender;
        if (entry != null && entry.Text != null)
        {
            // A lone "0" is emptied so typing replaces it; other text such as "12" is selected
            // from 0 over 2 characters.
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
}
