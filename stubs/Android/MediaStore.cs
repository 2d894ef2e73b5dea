// Stand-in for the .NET for Android storage API the image editor saves through: MediaStore (the pictures
// collection, a "Pictures" folder under the user's home), ContentResolver (Insert makes the file's uri, OpenOutputStream
// writes it, Query reads its display name, Delete removes it), ContentValues, ICursor, Java.IO.File on System.IO,
// AndroidX AppCompatEditText, Build.VERSION.SdkInt and Essentials' Android-only Platform.WaitForActivityAsync.
namespace Android.Provider
{
    public static class MediaStore
    {
        /// <summary>The folder the pictures collection keeps its files in.</summary>
        internal static string PicturesFolder =>
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Pictures");

        public interface IMediaColumns
        {
            public const string DisplayName = "_display_name";
            public const string MimeType = "mime_type";
            public const string RelativePath = "relative_path";
        }

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri? ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/images/media");
            }
        }
    }
}

namespace Android.Database
{
    /// <summary>Rows of a query.</summary>
    public interface ICursor : IDisposable
    {
        int GetColumnIndex(string columnName);

        bool MoveToFirst();

        string? GetString(int columnIndex);
    }
}

namespace Android.Content
{
    using Android.Provider;

    public sealed class ContentValues : Java.Lang.Object
    {
        internal Dictionary<string, string?> Values { get; } = new();

        public void Put(string? key, string? value) => this.Values[key!] = value;
    }

    /// <summary>Files of the media collections, kept as files under the pictures folder.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        public Android.Net.Uri? Insert(Android.Net.Uri url, ContentValues? values)
        {
            string? name = null;
            string? relative = null;
            values?.Values.TryGetValue(MediaStore.IMediaColumns.DisplayName, out name);
            values?.Values.TryGetValue(MediaStore.IMediaColumns.RelativePath, out relative);
            var folder = relative == null || relative == "Pictures" ? MediaStore.PicturesFolder : System.IO.Path.Combine(MediaStore.PicturesFolder, relative);
            Directory.CreateDirectory(folder);
            var path = System.IO.Path.Combine(folder, name ?? DateTime.Now.Ticks.ToString());
            File.Create(path).Dispose();
            return Android.Net.Uri.Parse(new System.Uri(path).AbsoluteUri);
        }

        public Stream? OpenOutputStream(Android.Net.Uri uri) => File.Create(uri.Path!);

        public Android.Database.ICursor? Query(Android.Net.Uri uri, string[]? projection, string? selection, string[]? selectionArgs, string? sortOrder) =>
            File.Exists(uri.Path) ? new FileCursor(System.IO.Path.GetFileName(uri.Path!)) : null;

        public int Delete(Android.Net.Uri url, string? where, string[]? selectionArgs)
        {
            if (!File.Exists(url.Path))
            {
                return 0;
            }

            File.Delete(url.Path!);
            return 1;
        }

        private sealed class FileCursor(string displayName) : Android.Database.ICursor
        {
            public int GetColumnIndex(string columnName) => columnName == MediaStore.IMediaColumns.DisplayName ? 0 : -1;

            public bool MoveToFirst() => true;

            public string? GetString(int columnIndex) => columnIndex == 0 ? displayName : null;

            public void Dispose()
            {
            }
        }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Q = 29,
        Tiramisu = 33,
        UpsideDownCake = 34
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The device's Android version: 34, as the device stand-in plays it.</summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
        }
    }
}

namespace Java.IO
{
    /// <summary>A file or folder path.</summary>
    public class File : Java.Lang.Object
    {
        private readonly string path;

        public File(string? path) => this.path = System.IO.Path.GetFullPath(path!);

        public File(string? parent, string? child) => this.path = System.IO.Path.GetFullPath(System.IO.Path.Combine(parent!, child!));

        public string AbsolutePath => this.path;

        public bool Exists() => System.IO.File.Exists(this.path) || Directory.Exists(this.path);

        public bool Mkdirs() => Directory.CreateDirectory(this.path).Exists;

        public bool CreateNewFile()
        {
            if (this.Exists())
            {
                return false;
            }

            System.IO.File.Create(this.path).Dispose();
            return true;
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatEditText : Android.Widget.EditText
    {
        public Android.Graphics.Color BackgroundColor { get; private set; }

        public void SetBackgroundColor(Android.Graphics.Color color) => this.BackgroundColor = color;
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    /// <summary>Essentials' Android-only Platform.WaitForActivityAsync, as an extension of Essentials' Platform.</summary>
    public static class PlatformActivityExtensions
    {
        extension(Platform)
        {
            /// <summary>The activity in front (the last one started), or a new one when the app shows none.</summary>
            public static Task<Android.App.Activity> WaitForActivityAsync(CancellationToken cancelToken = default) =>
                Task.FromResult(Android.App.AndroidSystem.Activities.LastOrDefault() ?? new Android.App.Activity());
        }
    }
}
