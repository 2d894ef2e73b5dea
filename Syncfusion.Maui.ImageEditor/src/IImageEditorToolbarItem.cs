namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Defines the interface for toolbar items in the image editor.
    /// </summary>
    /// <remarks>
    /// This interface specifies the properties that are required for toolbar items used in the image editor. 
    /// It includes properties to check visibility and availability of the item.
    /// </remarks>
    /// <example>
    /// The following example demonstrates checks whether the toolbar item is visible.
    /// <code>
    /// [XAML]
    /// &lt;editor:SfImageEditor x:Name="editor" ImageSource="s70.jpg"&gt;
    ///     &lt;editor:SfImageEditor.ToolbarSettings&gt;
    ///         &lt;editor:ImageEditorToolbarSettings&gt;
    ///             &lt;editor:ImageEditorToolbarSettings.MainItems&gt;
    ///                 &lt;editor:Rotate Position="Start"/&gt;
    ///                 &lt;editor:Flip Position="Start"/&gt;
    ///            &lt;/editor:ImageEditorToolbarSettings.MainItems&gt;
    ///         &lt;/editor:ImageEditorToolbarSettings&gt;
    ///     &lt;/editor:SfImageEditor.ToolbarSettings&gt;
    /// &lt;/editor:SfImageEditor&gt;
    /// </code>
    /// <code>
    /// [C#]
    /// var toolItems = editor.ToolbarSettings.MainItems.Where(i => i.GetType() == typeof(Flip));
    /// var flipItem = toolItems.FirstOrDefault();
    /// if ((flipItem as IImageEditorToolbarItem)?.IsVisible)
    /// {
    ///     editor.FlipImage(ImageFlipDirection.Vertical);
    /// }
    /// </code>
    /// </example>
    public interface IImageEditorToolbarItem
    {
        /// <summary>
        /// Gets a value indicating whether the toolbar item is visible in the image editor.
        /// </summary>
        public bool IsVisible { get; }

        /// <summary>
        /// Gets a value indicating whether the toolbar item is enabled in the image editor.
        /// </summary>
        public bool IsEnabled { get; }

        /// <summary>
        /// Gets the name of the toolbar item in the image editor.
        /// </summary>
        public string Name { get; }
    }
}
