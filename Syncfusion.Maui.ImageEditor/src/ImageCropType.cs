using System;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Defines the crop method used in the image editor.
    /// </summary>
    /// <remarks>
    /// Determines how the image will be cropped in the image editor. It allows customization of the cropping behavior, including free, original, square, and ratio-based crops.
    /// </remarks>
    ///  <example>
    /// The following example demonstrates how to set the crop type.
    /// <code>
    /// [XAML]
    /// &lt;editor:SfImageEditor x:Name="editor"/&gt;
    /// </code>
    /// <code>
    /// [C#]
    /// editor.Crop(ImageCropType.Free);
    /// </code>
    /// </example>
    [Flags]
    public enum ImageCropType
    {
        /// <summary>
        /// Allowing free-form cropping.
        /// </summary>
        Free = 1,
        /// <summary>
        /// Cropping with the original aspect ratio.
        /// </summary>
        Original = 2,
        /// <summary>
        /// Cropping in a square shape.
        /// </summary>
        Square = 4,
        /// <summary>
        /// Cropping with a specified aspect ratio.
        /// </summary>
        Ratio = 8,
        /// <summary>
        /// Cropping in a circular shape.
        /// </summary>
        Circle = 16,
        /// <summary>
        /// Cropping in an ellipse shape.
        /// </summary>
        Ellipse = 32
    }
}
