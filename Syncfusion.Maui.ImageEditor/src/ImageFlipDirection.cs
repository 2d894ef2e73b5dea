namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Specifies the flip direction for the image editor.
    /// </summary>
    /// <example>
    /// The following example demonstrates how to flip an image.
    /// <code>
    ///[XAML]
    /// &lt;editor:SfImageEditor x:Name="editor"/&gt;
    /// </code>
    /// <code>
    ///[C#]
    /// editor.FlipImage(ImageFlipDirection.Horizontal);
    /// </code>
    /// </example>
    public enum ImageFlipDirection
    {
        /// <summary>
        /// Flipping the image horizontally.
        /// </summary>
        Horizontal,
        /// <summary>
        /// Flipping the image vertically.
        /// </summary>
        Vertical
    }
}
