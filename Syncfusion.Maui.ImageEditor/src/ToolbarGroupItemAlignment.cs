namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Specifies the alignment options for toolbar items in the image editor.
    /// </summary>
    /// <remarks>
    /// This enumeration defines the alignment options for toolbar items in the image editor. 
    /// The available options include Start, Center, and End.
    /// </remarks>
    ///  <example>
    /// The following example demonstrates how to show toolbar item alignment.
    ///  <code>
    /// [XAML]
    ///  &lt;editor:SfImageEditor x:Name="editor"&gt;
    ///     &lt;editor:SfImageEditor.ToolbarSettings&gt;
    ///         &lt;editor:ImageEditorToolbarSettings&gt;
    ///             &lt;editor:ImageEditorToolbarSettings.MainItems&gt;
    ///                   &lt;editor:ToolbarGroupItem Alignment="Start"&gt;
    ///                         &lt;editor:Rotate/&gt;
    ///                         &lt;editor:Flip /&gt;
    ///                    &lt;/editor:ToolbarGroupItem&gt;
    ///                    &lt;editor:ToolbarGroupItem Alignment="End"&gt;
    ///                         &lt;editor:Crop /&gt;
    ///                         &lt;editor:CustomizeMenu /&gt;
    ///                    &lt;/editor:ToolbarGroupItem&gt;
    ///             &lt;/editor:ImageEditorToolbarSettings.MainItems&gt;
    ///         &lt;/editor:ImageEditorToolbarSettings&gt;
    ///     &lt;/editor:SfImageEditor.ToolbarSettings&gt;
    /// &lt;/editor:SfImageEditor&gt;
    /// </code>
    /// </example>
    public enum ToolbarGroupItemAlignment
    {
        /// <summary>
        /// Aligning the toolbar items to the start.
        /// </summary>
        Start,
        /// <summary>
        /// Aligning the toolbar items to the center.
        /// </summary>
        Center,
        /// <summary>
        /// Aligning the toolbar items to the end.
        /// </summary>
        End
    }
}
