// Stand-in for Syncfusion.Maui.Core.Hosting's ConfigureSyncfusionCore: the real one registers the
// controls' handlers; headless there is nothing to register.
namespace Syncfusion.Maui.Core.Hosting;

public static class SyncfusionCoreHostBuilderExtensions
{
    public static MauiAppBuilder ConfigureSyncfusionCore(this MauiAppBuilder builder) => builder;
}
