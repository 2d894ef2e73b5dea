// Stand-in for the .NET for Android API of intents and components the widget calls: Java objects and their
// class, Intent with its action, data, flags and extras, ComponentName, BroadcastReceiver, PendingIntent (as a
// current Android, API 34, it refuses one with neither FLAG_IMMUTABLE nor FLAG_MUTABLE, and only a mutable one
// takes the fill-in of a list row), the launch intent of the package, and Uri.
using Android.App;
using Android.OS;

namespace Java.Lang
{
    public class Object
    {
        /// <summary>The Java class of the object (here named as its .NET type).</summary>
        public Class Class => new(GetType());
    }

    public sealed class Class(Type type)
    {
        public string Name => type.FullName!;
    }
}

namespace Android.Net
{
    public sealed class Uri
    {
        private readonly string _text;

        private Uri(string text) => _text = text;

        public static Uri? Parse(string? uriString) => uriString == null ? null : new Uri(uriString);

        public override string ToString() => _text;

        /// <summary>The path part (for a file uri, the file's path).</summary>
        public string? Path => System.Uri.TryCreate(_text, UriKind.Absolute, out var uri) ? (uri.IsFile ? uri.LocalPath : uri.AbsolutePath) : _text;
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }

    public enum IntentUriType
    {
        None = 0,
        AndroidAppScheme = 2
    }

    public sealed class ComponentName(string pkg, string cls) : Java.Lang.Object
    {
        public string PackageName => pkg;

        public string ClassName => cls;
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";

        private Bundle? _extras;

        public Intent()
        {
        }

        /// <summary>
        /// The context is ignored here; Android takes the component's package from it.
        /// </summary>
        public Intent(Context? packageContext, Type? type) => ComponentType = type;

        /// <summary>The class of the component the intent is for.</summary>
        public Type? ComponentType { get; private set; }

        public string? Action { get; private set; }

        public string? Package { get; private set; }

        public Android.Net.Uri? Data { get; private set; }

        public ActivityFlags Flags { get; private set; }

        public Bundle? Extras => _extras == null ? null : new Bundle().With(_extras);

        public Intent SetAction(string? action)
        {
            Action = action;
            return this;
        }

        public Intent SetPackage(string? packageName)
        {
            Package = packageName;
            return this;
        }

        public Intent SetData(Android.Net.Uri? data)
        {
            Data = data;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent PutExtra(string? name, int value) => Put(name, value);

        public Intent PutExtra(string? name, int[]? value) => Put(name, value);

        public Intent PutExtra(string? name, Bundle? value) => Put(name, value);

        /// <summary>The intent as a URI: package, action, component and extras, so that intents with other extras differ.</summary>
        public string ToUri(IntentUriType flags)
        {
            // Flags are ignored and the android-app form is always returned; any non-int extra,
            // arrays and bundles too, becomes an S. string, which Android leaves out.
            var extras = string.Concat((_extras ?? []).Select(e => $"{(e.Value is int ? "i" : "S")}.{e.Key}={e.Value};"));
            return $"android-app://{Package ?? AndroidSystem.PackageName}#Intent;action={Action};component={ComponentType?.FullName};{extras}end";
        }

        /// <summary>A copy of the intent with the extras of the fill-in intent added, as a mutable PendingIntent is sent.</summary>
        internal Intent FilledIn(Intent? fillIn)
        {
            var intent = (Intent)MemberwiseClone();
            intent._extras = new Bundle().With(_extras).With(fillIn?._extras);
            return intent;
        }

        private Intent Put(string? name, object? value)
        {
            (_extras ??= new Bundle())[name!] = value;
            return this;
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context? context, Intent? intent);

        /// <summary>Keeps the broadcast going after OnReceive returns, until its result is finished; this device never ends a process early.</summary>
        public PendingResult GoAsync() => new();

        public sealed class PendingResult
        {
            public void Finish()
            {
            }
        }
    }

    internal static class BundleExtensions
    {
        public static Bundle With(this Bundle bundle, Bundle? other)
        {
            foreach (var (key, value) in other ?? [])
            {
                bundle[key] = value;
            }

            return bundle;
        }
    }
}

namespace Android.Content.PM
{
    public class PackageManager
    {
        /// <summary>The intent that starts the package's launcher activity, or null for a package that is not installed.</summary>
        public virtual Intent? GetLaunchIntentForPackage(string packageName) =>
            packageName == AndroidSystem.PackageName
                ? new Intent(AndroidSystem.Application, AndroidSystem.LauncherActivity).SetAction(Intent.ActionMain).SetFlags(ActivityFlags.NewTask)
                : null;
    }
}

namespace Android.App
{
    using Android.Content;

    [Flags]
    public enum PendingIntentFlags
    {
        Mutable = 0x02000000,
        Immutable = 0x04000000,
        UpdateCurrent = 0x08000000
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        private readonly Intent _intent;
        private readonly PendingIntentFlags _flags;

        private PendingIntent(Intent intent, PendingIntentFlags flags)
        {
            _intent = intent;
            _flags = flags;
        }

        /// <summary>
        /// The request code and UpdateCurrent are ignored: each call wraps its own intent, where
        /// Android returns the existing PendingIntent for an equal intent and code, with its old
        /// extras unless UpdateCurrent is set.
        /// </summary>
        public static PendingIntent? GetBroadcast(Context? context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            if ((flags & (PendingIntentFlags.Immutable | PendingIntentFlags.Mutable)) == 0)
            {
                throw new ArgumentException("Targeting S+ (version 31 and above) requires that one of FLAG_IMMUTABLE or FLAG_MUTABLE be specified when creating a PendingIntent.");
            }

            return new PendingIntent(intent, flags);
        }

        /// <summary>Sends the broadcast; a mutable one takes the extras of <paramref name="intent"/> in.</summary>
        public void Send(Context? context, int code, Intent? intent) =>
            AndroidSystem.SendBroadcast(_intent.FilledIn((_flags & PendingIntentFlags.Mutable) != 0 ? intent : null));
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string? Label { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute(string[] actions) : Attribute
    {
        public string[] Actions => actions;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class MetaDataAttribute(string name) : Attribute
    {
        public string Name => name;

        public string? Resource { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string? Permission { get; set; }
    }

    public abstract class Service : Context
    {
    }
}
