/*
 * Flattens the image together with a drawn overlay view into an encoded stream on Android, writes
 * that stream out through the MediaStore content resolver or a plain file path, and produces PNG
 * crops of an annotation layer. SaveImage is the entry point for saving: it takes a stream already
 * built by GetMergedStream and calls GetMergedStream again only when the ImageSaving handler asks
 * for a different format or a compression quality. GetImageURIPath and CreateEmptyBitmap are
 * private helpers for the saving and cropping paths.
 */
using Android.Content;
using Android.Provider;
using AndroidX.AppCompat.Widget;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.ImageEditor
{
    internal static class NativeHelper
    {
        #region Image Saving

        /// <summary>
        /// Returns a stream positioned at 0 for PNG, JPEG or BMP, and Stream.Null when merging
        /// fails or another file type is requested.
        /// </summary>
        internal static Stream GetMergedStream(Android.Graphics.Bitmap imageBitmap, View drawingPanel, ImageFileType imageFileType, Size? customSize = null, float compressionQuality = -1.0f)
        {
            // Reuses the source bitmap's pixel configuration so the merged bitmap matches it, and
            // falls back to ARGB_8888 when there is no source bitmap or it reports no
            // configuration.
            Android.Graphics.Bitmap.Config? bitMapConfiguration = imageBitmap?.GetConfig()?? Android.Graphics.Bitmap.Config.Argb8888;
            if(bitMapConfiguration == null)
                return Stream.Null;
            Android.Graphics.Bitmap? mergedImageBitmap = ImageEditorHelper.GetMergedBitmap(imageBitmap, drawingPanel,customSize, bitMapConfiguration);
            if(mergedImageBitmap != null)
            {
                // PNG and JPEG go through Android's encoder, while BMP has no Android encoder and
                // is written by hand below.
                if(imageFileType == ImageFileType.Png || imageFileType == ImageFileType.Jpeg)
                {
                    Android.Graphics.Bitmap.CompressFormat format = (imageFileType == ImageFileType.Jpeg) ? Android.Graphics.Bitmap.CompressFormat.Jpeg : Android.Graphics.Bitmap.CompressFormat.Png;
                    if (format != null)
                    {
                        MemoryStream stream = new MemoryStream();
                        // A quality in the 0 to 1 range is scaled to Android's 0 to 100 scale, so
                        // 0.8 becomes 80; the default of -1 or any out-of-range value encodes at
                        // 100.
                        if (compressionQuality >= 0 && compressionQuality <= 1.0)
                        {                            
                            mergedImageBitmap.Compress(format, (int)(compressionQuality * 100), stream);
                        }
                        else
                        {
                            mergedImageBitmap.Compress(format, 100, stream);
                        }

                        // Rewinds the stream so callers read from the first encoded byte.
                        stream.Position = 0;
                        return stream;
                    }
                }
                else if (imageFileType == ImageFileType.Bmp)
                {
                    MemoryStream bmpStream = new MemoryStream();
                    int width = mergedImageBitmap.Width;
                    int height = mergedImageBitmap.Height;

                    const int bytesPerPixel = 3; // 1 byte each for the B, G, and R components
                    int padding = 0;
                    int fileSizeInBytes = 0;

                    // BMP Header
                    byte[] bmpHeader = new byte[54];
                    bmpHeader[0] = (byte)'B';
                    bmpHeader[1] = (byte)'M';
                    // BMP rows must be padded to a multiple of 4 bytes; for a width of 5 the row
                    // size is 15 bytes, the padding is (4 - 3) % 4 = 1, and each stored row is 16
                    // bytes.
                    int rowSize = width * bytesPerPixel;
                    padding = (4 - (rowSize % 4)) % 4; // Calculate padding
                    int rowSizeWithPadding = rowSize + padding;
                    // The stored image size covers every padded row, so a 5 by 2 image takes 32
                    // bytes of pixel data and the file size becomes 54 + 32 = 86.
                    int imageSize = rowSizeWithPadding * height;
                    fileSizeInBytes = 54 + imageSize;
                    // Multi-byte header fields are little-endian, lowest byte first, so a file
                    // size of 86 is stored as 86, 0, 0, 0.
                    bmpHeader[2] = (byte)(fileSizeInBytes & 0xff);
                    bmpHeader[3] = (byte)((fileSizeInBytes >> 8) & 0xff);
                    bmpHeader[4] = (byte)((fileSizeInBytes >> 16) & 0xff);
                    bmpHeader[5] = (byte)((fileSizeInBytes >> 24) & 0xff);
                    bmpHeader[10] = 54; // Pixel Data Starting Position
                    bmpHeader[14] = 40; // Bitmap Header Size
                    bmpHeader[18] = (byte)(width & 0xff); // Width of the Image                 
                    bmpHeader[19] = (byte)((width >> 8) & 0xff);
                    bmpHeader[20] = (byte)((width >> 16) & 0xff);
                    bmpHeader[21] = (byte)((width >> 24) & 0xff);
                    bmpHeader[22] = (byte)(height & 0xff); // Height of the Image
                    bmpHeader[23] = (byte)((height >> 8) & 0xff);
                    bmpHeader[24] = (byte)((height >> 16) & 0xff);
                    bmpHeader[25] = (byte)((height >> 24) & 0xff);
                    bmpHeader[26] = 1; // Number of Color Planes
                    bmpHeader[28] = 24; // Color Depth in Bits-Per-Pixel
                    bmpStream.Write(bmpHeader, 0, 54);

                    // Write pixel data
                    for (int y = height - 1; y >= 0; y--)
                    {
                        // A positive height in the header marks a bottom-up BMP, so the outer loop
                        // writes the last image row first.
                        for (int x = 0; x < width; x++)
                        {
                            // GetPixel returns a packed ARGB int; the low byte is blue, the next
                            // is green and the next is red, and alpha is dropped because the file
                            // is 24-bit.
                            var pixel = mergedImageBitmap.GetPixel(x, y);
                            byte b = (byte)(pixel & 0xFF);
                            byte g = (byte)((pixel >> 8) & 0xFF);
                            byte r = (byte)((pixel >> 16) & 0xFF);
                            bmpStream.WriteByte(b);
                            bmpStream.WriteByte(g);
                            bmpStream.WriteByte(r);
                        }

                        // Add padding
                        for (int i = 0; i < padding; i++)
                        {
                            // Zero bytes fill each row up to its 4-byte boundary.
                            bmpStream.WriteByte(0);
                        }
                    }

                    // Reset position to the beginning of the stream
                    bmpStream.Flush();
                    // Flush and rewind so the caller can read the BMP from its header onward.
                    bmpStream.Position = 0;
                    return bmpStream;
                }
            }
            return Stream.Null;
        }

        /// <summary>
        /// Saves only when a real stream is given, raises ImageSaving so a handler can change the
        /// name, folder, type or quality or cancel the save, and raises the saved event with the
        /// final path.
        /// </summary>
        internal async static Task SaveImage(Stream imageStream, Android.Graphics.Bitmap? imageBitmap, View layoutView, IImageEditor imageEditorInfo, ImageFileType imageFileType, string? filePath, string? fileName, Size? requiredSize)
        {
            // If the stream is empty or null, return without further action.
            if (imageStream == null || imageStream == Stream.Null)
            {                
                return;
            }

            fileName = !string.IsNullOrEmpty(fileName) ? fileName : "EditedImage";
            Android.Net.Uri? imageUri = null;
            string extension = ImageHelper.GetImageExtension(imageFileType);

            // Waits for a running activity because both the content resolver and the save picker
            // need one.
            var currentActivity = await Microsoft.Maui.ApplicationModel.Platform.WaitForActivityAsync();
            var resolver = currentActivity.ContentResolver;
            // Without a caller-supplied path, the save picker flow runs only when
            // RaiseSavePickerOpening returns false; a null URI from the picker ends the save.
            if(filePath == null && !imageEditorInfo.RaiseSavePickerOpening())
            {
                imageUri = await SaveImageService.Instance.GetImageUriAsync(fileName, "image/" + extension, currentActivity);
                if (imageUri == null)
                {
                    return;
                }

                // Reads the display name the picker actually stored, since the user may have
                // renamed the file there.
                string[] projection = new string[] { MediaStore.IMediaColumns.DisplayName };
                var cursor = resolver?.Query(imageUri, projection, null, null, null);
                int? nameIndex = cursor?.GetColumnIndex(MediaStore.IMediaColumns.DisplayName);
                if (cursor != null && cursor.MoveToFirst() && nameIndex >= 0)
                {
                    fileName = cursor.GetString(nameIndex.Value);
                    if (fileName != null)
                    {
                        // The extension is stripped because it is appended again from the file
                        // type when a path or MediaStore entry is built.
                        fileName = Path.GetFileNameWithoutExtension(fileName);
                    }
                }
            }

            // A picker entry with no readable name leaves fileName null, so the default name is
            // applied a second time.
            fileName = !string.IsNullOrEmpty(fileName) ? fileName : "EditedImage";
            if(filePath == null)
            {
                // When no picker URI exists, a MediaStore entry is inserted now so the event
                // receives a path.
                imageUri = imageUri ?? GetImageURIPath(imageFileType, fileName, resolver);
                filePath = imageUri?.Path ?? string.Empty;                
            }

            ImageSavingEventArgs eventArgs = new ImageSavingEventArgs { ImageStream = imageStream, FileType = imageFileType, FileName = fileName, FilePath = filePath! };
            eventArgs = imageEditorInfo.RaiseImageSaving(eventArgs);
            // A cancelled save or a handler that cleared the path deletes the inserted MediaStore
            // entry so no empty image is left behind.
            if(eventArgs.Cancel == true || string.IsNullOrEmpty(eventArgs.FilePath))
            {
                if(imageUri != null)
                {
                    resolver?.Delete(imageUri, null, null);
                }
                return;
            }
            // The stream is rebuilt only when the handler set a valid compression quality or
            // changed the file type, because the first stream was encoded with the original
            // settings.
            if ((eventArgs.CompressionQuality >= 0 && eventArgs.CompressionQuality <= 1) || eventArgs.FileType != imageFileType)
            {
                imageStream = GetMergedStream(imageBitmap!, layoutView!, eventArgs.FileType, requiredSize, eventArgs.CompressionQuality);
            }
            extension = ImageHelper.GetImageExtension(eventArgs.FileType);
            // Writes to the file system when there is no MediaStore URI but there is a path, or
            // when the handler changed the path; the MediaStore entry is then removed.
            if ((imageUri == null && !string.IsNullOrEmpty(eventArgs.FilePath)) || eventArgs.FilePath != filePath)
            {
                if(imageUri != null)
                {
                    resolver?.Delete(imageUri, null, null);
                }
                // The handler's FilePath is treated as a directory and created, along with any
                // missing parents, if absent.
                Java.IO.File directory = new Java.IO.File(eventArgs.FilePath);
                if (!directory.Exists())
                {
                    directory.Mkdirs();
                }
                // The file name is rebuilt from the handler's name and the extension of the
                // possibly changed type.
                var file = new Java.IO.File(eventArgs.FilePath, eventArgs.FileName + "." + extension);                
                file.CreateNewFile();

                if (file.Exists())
                {
                    filePath = file.AbsolutePath;
                    using (var localFileStream = System.IO.File.Create(file.AbsolutePath))
                    {
                        await imageStream.CopyToAsync(localFileStream);
                    }
                }
            }
            else
            {
                // A changed type or name needs a new MediaStore entry with the matching display
                // name and MIME type.
                if(eventArgs.FileType != (imageFileType) || eventArgs.FileName != fileName)
                {
                    imageUri = GetImageURIPath(eventArgs.FileType, eventArgs.FileName, resolver);
                }
                if(imageUri != null && resolver != null)
                {
                    filePath = imageUri.Path;
                    // The image is buffered fully in memory before one write to the resolver's
                    // output stream.
                    using (var memoryStream = new MemoryStream())
                    {
                        using (var newStream = resolver.OpenOutputStream(imageUri))
                        {
                            await imageStream.CopyToAsync(memoryStream);

                            newStream?.Write(memoryStream.ToArray(), 0, (int)memoryStream.Length);
                        }
                    }
                }
            }                
            // When filePath is still null, a full path is built from the handler's folder, name
            // and extension.
            if (filePath == null)
            {
                filePath = Path.GetFullPath(Path.Combine(eventArgs.FilePath, eventArgs.FileName + "." + extension));
            }

            ImageHelper.RaiseImageSavedEvent(filePath, imageEditorInfo);            
        }

        /// <summary>
        /// Renders the annotation layout to a bitmap, crops it by the crop rectangle and type
        /// against the rendered image size, and returns PNG data rewound to the start, or
        /// Stream.Null if any step yields no bitmap.
        /// </summary>
        internal static Stream GetCroppedImageStream(View annotationLayout, Rect cropRect, Size imageRenderedSize, string cropType, string imageFormat)
        {
            Android.Graphics.Bitmap? annotationBitmap;
            Android.Graphics.Bitmap.Config? bitMapConfiguration = Android.Graphics.Bitmap.Config.Argb8888;
            if (annotationLayout == null || bitMapConfiguration == null)
                return Stream.Null;
            annotationBitmap = ImageEditorHelper.GetAnnotationBitmap(null, annotationLayout,null, bitMapConfiguration);
            if(annotationBitmap == null)
                return Stream.Null;
            // The blank bitmap matches the annotation bitmap in size, configuration and density
            // and is handed to the crop helper with it.
            Android.Graphics.Bitmap? emptyBitmap = CreateEmptyBitmap(annotationBitmap, bitMapConfiguration);
            Android.Graphics.Bitmap? croppedBitmap = ImageEditorHelper.GetCroppedBitmap(cropRect, imageRenderedSize, cropType, annotationBitmap, emptyBitmap);
            if(croppedBitmap == null)
                return Stream.Null;
            Android.Graphics.Bitmap.CompressFormat? format = Android.Graphics.Bitmap.CompressFormat.Png;
            if (format != null)
            {
                MemoryStream s = new MemoryStream();

                // PNG is lossless, so the quality value of 100 does not change the output.
                croppedBitmap.Compress(format, 100, s);
                s.Seek(0, SeekOrigin.Begin);
                return s;
            }
            else
            {
                return Stream.Null;
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Sets a native text field's background color, keeping Transparent as is and scaling the
        /// alpha of other colors by the opacity.
        /// </summary>
        internal static void SetEditorBackground(Color color, AppCompatEditText androidEntry, double opacity)
        {
            var androidColor = Android.Graphics.Color.ParseColor(color.ToHex());

            if (color != Colors.Transparent)
            {
                // The alpha is multiplied by the opacity, so an opaque color (255) at opacity 0.5
                // gets an alpha of 127 after the cast truncates.
                androidColor.A = (byte)(androidColor.A * opacity);
                androidEntry.SetBackgroundColor(androidColor);
            }
            else
            {
                androidEntry.SetBackgroundColor(Android.Graphics.Color.Transparent);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Inserts a new row in the shared external image store with the display name and MIME type
        /// for the file type, and returns its content URI, or null when the store URI or the
        /// resolver is unavailable.
        /// </summary>
        private static Android.Net.Uri? GetImageURIPath(ImageFileType imageFileType, string fileName, Android.Content.ContentResolver? resolver)
        {
            string extension = ImageHelper.GetImageExtension(imageFileType);
            Android.Net.Uri? contentUri = MediaStore.Images.Media.ExternalContentUri;
            if (contentUri == null || resolver == null)
            {
                return null;
            }
            var values = new ContentValues();
            values.Put(MediaStore.IMediaColumns.DisplayName, fileName + "." + extension);
            values.Put(MediaStore.IMediaColumns.MimeType, "image/" + extension);
#pragma warning disable CA1416 // Validate platform compatibility
            // The RelativePath column exists only from API level 29, so older versions store the
            // image in the default location.
            if (OperatingSystem.IsAndroidVersionAtLeast(29))
            {
                values.Put(MediaStore.IMediaColumns.RelativePath, "Pictures");
            }
#pragma warning restore CA1416 // Validate platform compatibility
            return resolver.Insert(contentUri, values);
        }

        /// <summary>
        /// Returns null when no bitmap or configuration is given.
        /// </summary>
        private static Android.Graphics.Bitmap? CreateEmptyBitmap(Android.Graphics.Bitmap? inputBitmap = null, Android.Graphics.Bitmap.Config? config = null)
        {
            if (inputBitmap == null || config == null)
                return null;
            Android.Graphics.Bitmap? output = Android.Graphics.Bitmap.CreateBitmap(inputBitmap.Width, inputBitmap.Height, config);
            if (output != null)
            {
                // Copying the density keeps the blank bitmap scaled the same as the source when
                // the two are drawn together.
                output.Density = inputBitmap.Density;
            }
            return output;
        }

        #endregion
    }
}
