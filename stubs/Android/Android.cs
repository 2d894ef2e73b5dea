// Stand-in for the .NET for Android API the app's Platforms/Android code calls: Context, Application,
// Activity with their lifecycle (driven by Instrumentation, as Android does) and content view, Bundle, the
// manifest attributes, JNI handles, and the Google Mobile Ads start (an ad service: nothing is loaded).
namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }
}

namespace Android.OS
{
    /// <summary>Saved state of an activity or the extras of an intent: a map of keys to values.</summary>
    public sealed class Bundle : Dictionary<string, object?>
    {
        public Bundle? GetBundle(string? key) => key != null && TryGetValue(key, out var value) ? value as Bundle : null;

        public int GetInt(string? key) => key != null && TryGetValue(key, out var value) && value is int number ? number : 0;

        public int[]? GetIntArray(string? key) => key != null && TryGetValue(key, out var value) ? value as int[] : null;

        public void PutInt(string? key, int value) => this[key!] = value;
    }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        /// <summary>The package of the app's manifest.</summary>
        public virtual string PackageName => Android.App.AndroidSystem.PackageName;

        public virtual Android.Content.PM.PackageManager PackageManager { get; } = new();

        public virtual void StartActivity(Intent? intent) => Android.App.AndroidSystem.StartActivity(intent!);

        public virtual void SendBroadcast(Intent? intent) => Android.App.AndroidSystem.SendBroadcast(intent!);

        /// <summary>The media collections (files under the pictures folder).</summary>
        public ContentResolver? ContentResolver { get; } = new();
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        None = 0,
        Orientation = 128,
        ScreenLayout = 256,
        UiMode = 512,
        ScreenSize = 1024,
        SmallestScreenSize = 2048,
        Density = 4096
    }
}

namespace Android.App
{
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Runtime;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string? Label { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string? Label { get; set; }

        public string? Theme { get; set; }

        public bool MainLauncher { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : Context
    {
        public Application()
        {
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : Context
    {
        /// <summary>The views the activity shows (set with SetContentView).</summary>
        public Android.Views.View? ContentView { get; private set; }

        protected virtual void OnCreate(Bundle? savedInstanceState)
        {
        }

        public void SetContentView(int layoutResID) => ContentView = AndroidSystem.Inflate(layoutResID);

        public T? FindViewById<T>(int id) where T : Android.Views.View => ContentView?.FindViewById<T>(id);

        public virtual void Finish() => AndroidSystem.Finish(this);

        protected virtual void OnResume()
        {
        }

        internal void PerformCreate(Bundle? savedInstanceState) => OnCreate(savedInstanceState);

        internal void PerformResume() => OnResume();
    }

    /// <summary>Starts the application and its activities, as the system does.</summary>
    public class Instrumentation
    {
        public virtual void CallApplicationOnCreate(Application app)
        {
            AndroidSystem.Application = app;
            app.OnCreate();
        }

        public virtual void CallActivityOnCreate(Activity activity, Bundle? icicle) => AndroidSystem.Create(activity, icicle);

        public virtual void CallActivityOnResume(Activity activity) => activity.PerformResume();
    }
}

namespace Android.Gms.Ads
{
    /// <summary>Stand-in for the Google Mobile Ads SDK: it starts and never loads an ad.</summary>
    public static class MobileAds
    {
        public static bool IsInitialized { get; private set; }

        public static void Initialize(Android.Content.Context context) => IsInitialized = true;
    }
}
