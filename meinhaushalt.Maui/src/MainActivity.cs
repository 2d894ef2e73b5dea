/*
 * Android launcher activity that shows the MAUI app under a splash theme and starts ad support
 * when the activity is created.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Plugin.MauiMTAdmob;
using Android.Gms.Ads;

namespace meinhaushalt.Maui;

/// <summary>
/// Listed configuration changes, such as rotation, resizing, density and UI mode, are handled in
/// place rather than by recreating the activity.
/// </summary>
[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
public class MainActivity : MauiAppCompatActivity
{

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        
        // Initialize the Google Mobile Ads SDK at app launch
        MobileAds.Initialize(this);

        // Runs after the SDK call and passes the activity, an app identifier and null.
        CrossMauiMTAdmob.Current.Init(this, "ca-app-pub-0000000000000000~0000000000", null);
    }
}
