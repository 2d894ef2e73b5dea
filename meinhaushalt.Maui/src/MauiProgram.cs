/*
 * Builds the MAUI app on one builder. The chain adds the toolkit, the App root, services, view
 * models and pages, then Syncfusion, the barcode reader, the ad plugin and the fonts. Services and
 * view models are singletons, so each keeps its state for the app's lifetime. Pages are transient,
 * so each resolve creates a new page. The database goes into DependencyService instead of the DI
 * container, so code must fetch it from there.
 */
using CommunityToolkit.Maui;
using Microsoft.Extensions.DependencyInjection;
using Plugin.MauiMTAdmob;
using Syncfusion.Maui.Core.Hosting;
using ZXing.Net.Maui;

namespace meinhaushalt.Maui;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        
        var builder = MauiApp.CreateBuilder();
        // Each chained call returns the same builder, which is why RegisterAppServices,
        // RegisterViewModels and RegisterViews return it.
        builder
            .UseMauiCommunityToolkit()
            .UseMauiApp<App>()
            .RegisterAppServices()
            .RegisterViewModels()
            .RegisterViews()
            .ConfigureSyncfusionCore()
            .UseBarcodeReader()
            .UseMauiMTAdmob()
            .ConfigureFonts(fonts =>
            {
                // The second argument is the alias that views use as FontFamily. For example,
                // "Fa-Solid" selects the solid icon font.
                fonts.AddFont("ComicNeue-Bold.ttf", "ComicNeue-Bold");
                fonts.AddFont("ComicNeue-Regular.ttf", "ComicNeue-Regular");
                fonts.AddFont("Font Awesome 5 Free-Solid-900.otf", "Fa-Solid");
            });
        
        return builder.Build();
    }
    
    /// <summary>
    /// Registers services as singletons, so every consumer shares one instance of each.
    /// </summary>
    public static MauiAppBuilder RegisterAppServices(this MauiAppBuilder builder)
    {
        builder.Services.AddSingleton<Common.Maui.Navigation.INavigationService, Common.Maui.Navigation.NavigationService>();
        builder.Services.AddSingleton<Common.Maui.Service.IAboutService, Service.AboutService>();
        builder.Services.AddSingleton<Common.Maui.Service.IAdService, Service.AdService>();
        builder.Services.AddSingleton<Service.IDataService, Service.DataService>();
        
        // The SqLiteDatabase instance is built here right away, around a new DatabaseService, and
        // one instance is shared through DependencyService.
        DependencyService.RegisterSingleton(new Common.Maui.Database.SqLiteDatabase(new meinhaushalt.Service.DatabaseService()));
        return builder;
    }

    /// <summary>
    /// View models are singletons, so one instance is shared by every page that takes it and keeps
    /// its data between navigations.
    /// </summary>
    public static MauiAppBuilder RegisterViewModels(this MauiAppBuilder builder)
    {
        builder.Services.AddSingleton<Common.Maui.ViewModel.AboutViewModel>();
        builder.Services.AddSingleton<ViewModel.DbSettingsViewModel>();
        builder.Services.AddSingleton<ViewModel.SettingsViewModel>();
        builder.Services.AddSingleton<ViewModel.DataExportViewModel>();
        builder.Services.AddSingleton<ViewModel.ShoppingListViewModel>();
        builder.Services.AddSingleton<ViewModel.StorageListViewModel>();
        builder.Services.AddSingleton<ViewModel.StartViewModel>();
        builder.Services.AddSingleton<ViewModel.StoragePlaceViewModel>();
        builder.Services.AddSingleton<ViewModel.UnitViewModel>();
        return builder;
    }
  
    /// <summary>
    /// Pages are transient, so each navigation gets a fresh page bound to the shared singleton view
    /// model.
    /// </summary>
    public static MauiAppBuilder RegisterViews(this MauiAppBuilder builder)
    {
        builder.Services.AddTransient<View.AboutPage>();
        builder.Services.AddTransient<View.DbSettingsPage>();
        builder.Services.AddTransient<View.SettingsPage>();
        builder.Services.AddTransient<View.DataExportPage>();
        builder.Services.AddTransient<View.ShoppingListPage>();
        builder.Services.AddTransient<View.StorageListPage>();
        builder.Services.AddTransient<View.StartPage>();
        builder.Services.AddTransient<View.StoragePlacePage>();
        builder.Services.AddTransient<View.UnitPage>();
        return builder;
    }

}
