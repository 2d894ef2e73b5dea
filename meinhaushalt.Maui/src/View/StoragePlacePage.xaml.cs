/*
 * Binds the page to its view model and gives the view model the edit popup and color menu
 * controls. On each appearance it highlights the submenu button, awaits view model setup, then
 * builds a new banner ad. Focusing an entry empties a "0" or selects all its text.
 */
using Common.Maui.Templates;
using meinhaushalt.Maui.ViewModel;
using Plugin.MauiMTAdmob.Controls;
using Plugin.MauiMTAdmob.Extra;
using Syncfusion.Maui.Popup;

namespace meinhaushalt.Maui.View;

public partial class StoragePlacePage : ContentPage
{
    private readonly StoragePlaceViewModel _viewModel;

    public StoragePlacePage(StoragePlaceViewModel viewModel)
    {
        _viewModel = viewModel;
        InitializeComponent();
        // These named controls exist only after InitializeComponent has run.
        _viewModel.EditPopup = EditPopup;
        _viewModel.ColorMenuContainer = ColorMenuContainer;
        BindingContext = _viewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        SubMenu.FindByName<Button>("StoragePlacePageButton").Background = Common.Maui.Helper.ResourceHelper.GetColorByResourceName("OrangeColor");
        // Awaited first so AdsId and ShowAd hold the loaded values when the ad is built.
        await _viewModel.Initialize();
        // Clearing before adding keeps a single ad view when the page appears again.
        MyApps.Clear();

        var AdView = new MTAdView
        {
            AdsId = _viewModel.AdsId,
            IsVisible = _viewModel.ShowAd,
            BackgroundColor = Colors.Transparent,
            AdSize = BannerSize.Banner
        };
        AdView.LoadAd();
        MyApps.Add(AdView);
    }

    private void Entry_Focused(object sender, FocusEventArgs e)
    {
        if (sender is not Entry entry || entry.Text == null)
        {
            return;
        }
        // An entry showing "0" is emptied so typing starts fresh; any other text, such as "12", is
        // fully selected so typing replaces it.
        if (entry.Text.Equals("0"))
        {
            entry.Text = string.Empty;
            return;
        }

        entry.CursorPosition = 0;
        entry.SelectionLength = entry.Text.Length;
    }
}
