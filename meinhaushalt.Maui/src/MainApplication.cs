/*
 * Android application class that hands startup to MauiProgram.CreateMauiApp.
 */
using Android.App;
using Android.Runtime;
using Android.OS;
using Android.Content;
using Android.Gms.Ads;

namespace meinhaushalt.Maui;

[Application]
public class MainApplication : MauiApplication
{
   
    /// <summary>
    /// The Android runtime calls this constructor with a JNI handle.
    /// </summary>
    public MainApplication(IntPtr handle, JniHandleOwnership ownership)
        : base(handle, ownership)
    {
    }


    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
