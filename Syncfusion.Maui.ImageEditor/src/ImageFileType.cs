namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Specifies the file format for saving images.
    /// </summary>
    /// <remarks>
    /// This enumeration defines the supported file formats for saving images in the image editor. 
    /// The available options include PNG, JPEG, and BMP.
    /// </remarks>
    ///  <example>
    /// The following example demonstrates how to set the image file type option.
    ///  <code>
    /// [XAML]
    /// &lt;editor:SfImageEditor x:Name="editor"/&gt;
    /// </code>
    /// <code>
    /// [C#]
    /// editor.Save(ImageFileType.Png);
    /// </code>
    /// </example>
     public enum ImageFileType
    {
        /// <summary>
        /// Changing the image file type to PNG.
        /// </summary>
        Png,
        /// <summary>
        /// Changing the image file type to JPEG format.
        /// </summary>
        Jpeg,
        /// <summary>
        /// Changing the image file type to BMP format.
        /// </summary>
        Bmp
    }
}
