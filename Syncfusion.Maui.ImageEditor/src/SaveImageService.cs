using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Provider;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Asks where a picture is saved (the system's save picker): the picture gets a new entry, under its name, in the
    /// pictures collection of the media store.
    /// </summary>
    internal class SaveImageService
    {
        /// <summary>
        /// Created on first use and shared afterwards.
        /// </summary>
        private static SaveImageService? instance;

        /// <summary>Gets the service.</summary>
        internal static SaveImageService Instance => instance ??= new SaveImageService();

        /// <summary>
        /// Gets the uri of a new picture entry with the name and MIME type; null when the entry cannot be made.
        /// </summary>
        internal Task<Android.Net.Uri?> GetImageUriAsync(string fileName, string mimeType, Activity activity)
        {
            var contentUri = MediaStore.Images.Media.ExternalContentUri;
            if (contentUri == null || activity.ContentResolver == null)
            {
                return Task.FromResult<Android.Net.Uri?>(null);
            }

            var values = new ContentValues();
            // The extension comes from the MIME type, so "image/png" gives "png".
            values.Put(MediaStore.IMediaColumns.DisplayName, fileName + "." + mimeType.Replace("image/", string.Empty));
            values.Put(MediaStore.IMediaColumns.MimeType, mimeType);
            // The insert runs synchronously, and the returned task is already completed.
            return Task.FromResult(activity.ContentResolver.Insert(contentUri, values));
        }
    }
}
