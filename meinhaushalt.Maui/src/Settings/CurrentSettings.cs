/*
 * Stores one barcode-scan setting as a string in platform preferences. Before any write, reading
 * it returns the default given in GetBarcodeScan.
 */
using Microsoft.Maui.Storage;

namespace meinhaushalt.Maui.Settings;

public static class CurrentSettings
{
    #region Settings Keys

    private const string SETTINGS_BARCODE_SCAN = "meinhaushalt_settings_barcode_scan";

    #endregion

    public static void SetBarcodeScan(string value)
    {
        Preferences.Set(SETTINGS_BARCODE_SCAN, value);
    }

    public static string GetBarcodeScan()
    {
        return Preferences.Get(SETTINGS_BARCODE_SCAN, "");
    }
}
