namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Specifies the position options for toolbar items in the image editor.
    /// </summary>
    /// <remarks>
    /// This enumeration defines the position options for toolbar items in the image editor. 
    /// The available options include Start and End.
    /// </remarks>
    ///  <example>
    /// The following example demonstrates how to set the toolbar position.
    /// <code>
    /// [XAML]
    /// &lt;editor:SfImageEditor x:Name="editor" ImageSource="s70.jpg"&gt;
    ///     &lt;editor:SfImageEditor.ToolbarSettings&gt;
    ///         &lt;editor:ImageEditorToolbarSettings&gt;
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
    public enum ToolbarPosition
    {
        /// <summary>
        /// Changing the toolbar position to start.
        /// </summary>
        Start,
        /// <summary>
        /// Changing the toolbar position to end.
        /// </summary>
        End
    }
}
