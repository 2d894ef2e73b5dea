using System.IO;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    ///  Provides data for an event that occurs when an image is being saved as part of processing in the image editor.
    /// </summary>
    public class ImageSavingEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageSavingEventArgs"/> class, providing default data for an event related to the save operation.
        /// </summary>
        public ImageSavingEventArgs()
        {
            // Every property starts non-null, so a handler can read them without null checks.
            FilePath = string.Empty;
            FileName = string.Empty;
            FileType = ImageFileType.Png;
            // Stream.Null reads as empty and discards writes, so it stands in for "no image data."
            ImageStream = Stream.Null;
            // -1 means that no compression quality was specified, as the property's documentation
            // describes.
            CompressionQuality = -1F;
        }

        /// <summary>
        /// Gets the stream object containing the data of the image that is being saved or processed.
        /// This property cannot be accessed when in the Handled state.
        /// The default value is <see cref="Stream.Null"/>.
        /// </summary>
        public Stream ImageStream { get; internal set; }

        /// <summary>
        ///  Gets or sets a value indicating the location of the image or images that are being saved.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the name of the image or the first image in a multiframe image that is being saved. This property cannot be accessed when in the Handled state.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the file format for saving the image. This property cannot be accessed in the Handled state. By default it will be <see cref="ImageFileType.Png"/>.
        /// </summary>
        public ImageFileType FileType { get; set; }

        /// <summary>
        /// Gets or sets the compression level when saving the image as JPeg or PNG. This property cannot be accessed in the handled state. If a value for this property is not specified, then -1 is returned.
        /// </summary>
        public float CompressionQuality { get; set; }
    }
}
