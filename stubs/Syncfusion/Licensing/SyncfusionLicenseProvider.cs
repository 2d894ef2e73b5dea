// Stand-in for Syncfusion.Licensing.SyncfusionLicenseProvider: keeps the key the app registers.
// No key is valid here, so nothing ever checks it (see Syncfusion.Maui.Core.LicenseHelper).
namespace Syncfusion.Licensing;

public static class SyncfusionLicenseProvider
{
    private static string? _licenseKey;

    public static void RegisterLicense(string licenseKey) => _licenseKey = licenseKey;
}
