using System;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Represents the event arguments raised when the image editor saves the image.
    /// </summary>
    public class ImageSavedEventArgs : EventArgs
    {
        /// <summary>
        /// Initiate a instance of the <see cref="ImageSavedEventArgs"/> class.
        /// </summary>
        public ImageSavedEventArgs() : base()
        {
            // Starts as an empty string rather than null, so readers should test for empty.
            Location = string.Empty;
        }

        /// <summary>
        /// Gets a value indicating the location path of the saved image.
        /// </summary>
        public string Location { get; internal set; }
    }
}
