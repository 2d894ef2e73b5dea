namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Defines the orientation options for the toolbar in the image editor.
    /// </summary>
    /// <remarks>
    /// This enumeration defines the orientation options for the toolbar in the image editor. 
    /// The available options include Horizontal and Vertical.
    /// </remarks>
    ///  <example>
    /// The following example demonstrates how to change the toolbar orientation.
    /// <code>
    /// [XAML]
    /// &lt;editor:SfImageEditor x:Name="editor" ImageSource="s70.jpg"&gt;
    ///     &lt;editor:SfImageEditor.ToolbarSettings&gt;
    ///         &lt;editor:ImageEditorToolbarSettings Background="#FF766F77" BarOrientation="Vertical"&gt;
    ///             &lt;editor:ImageEditorToolbarSettings.MainItems&gt;
    ///                 &lt;editor:Rotate Position="Start"/&gt;
    ///                 &lt;editor:Flip Position="Start"/&gt;
    ///                 &lt;editor:Crop Position="End"/&gt;
    ///                 &lt;editor:Shapes Position="End"/&gt;
    ///             &lt;/editor:ImageEditorToolbarSettings.MainItems&gt;
    ///         &lt;/editor:ImageEditorToolbarSettings&gt;
    ///     &lt;/editor:SfImageEditor.ToolbarSettings&gt;
    /// &lt;/editor:SfImageEditor&gt;
    /// </code>
    /// </example>
    public enum ToolbarOrientation
    {
        /// <summary>
        /// Changing the toolbar orientation to horizontal.
        /// </summary>
        Horizontal,
        /// <summary>
        /// Changing the toolbar orientation to vertical.
        /// </summary>
        Vertical
    }
}
