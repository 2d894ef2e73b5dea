/*
 * Keeps the local folder path in platform preferences. When nothing has been saved yet, it falls
 * back to the user's documents folder.
 */
using Microsoft.Maui.Storage;

namespace meinhaushalt.Maui.Settings;

public class MainSettings
{
    #region Settings Keys

    private const string SETTINGS_LOCAL_PATH = "meinhaushalt_settings_local_path";

    #endregion

    #region LocalPath

    public static string LocalPath
    {
        get
        {
            string defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
            {
                defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }

            // The default path is computed on every read but only returned when no value is
            // stored. The setter persists any string as given, without checking that the folder
            // exists.
            return Preferences.Get(SETTINGS_LOCAL_PATH, defaultPath);
        }

        set { Preferences.Set(SETTINGS_LOCAL_PATH, value); }
    }

    #endregion
}
