// Stand-in for Microsoft.Maui.Controls.Hosting.AppHostBuilderExtensions: registers the app's Application class.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui.Controls.Hosting;

/// <summary>
/// Only registers the app, unlike MAUI's, which also sets up handlers and defaults.
/// </summary>
public static class AppHostBuilderExtensions
{
    public static MauiAppBuilder UseMauiApp<TApp>(this MauiAppBuilder builder) where TApp : Application
    {
        builder.Services.AddSingleton<TApp>();
        builder.Services.AddSingleton<Application>(services => services.GetRequiredService<TApp>());
        builder.Services.AddSingleton<IApplication>(services => services.GetRequiredService<TApp>());
        return builder;
    }
}
