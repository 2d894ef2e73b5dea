// Stand-in for Microsoft.Maui.Hosting.MauiApp / MauiAppBuilder on Microsoft.Extensions.DependencyInjection.
// Building the app first plugs the device services into Essentials, as the platform start does.
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.Maui.Hosting;

public sealed class MauiApp : IDisposable
{
    internal MauiApp(IServiceProvider services)
    {
        Services = services;
    }

    public IServiceProvider Services { get; }

    public static MauiAppBuilder CreateBuilder(bool useDefaults = true)
    {
        DevicePlatformServices.Init();
        return new MauiAppBuilder();
    }

    public void Dispose() => (Services as IDisposable)?.Dispose();
}

public sealed class MauiAppBuilder
{
    public IServiceCollection Services { get; } = new ServiceCollection();

    public MauiApp Build() => new(Services.BuildServiceProvider());
}
