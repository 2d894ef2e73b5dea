namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Provides data for an event that occurs when a Toolbaritem is selected in the image editor.
    /// </summary>
    public class ToolbarItemSelectedEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating the tappedToolbarItem.
        /// </summary>
        /// <Value>A <see cref="ImageEditorToolbarItem"/> This property cannot be accessed when in the handled state.</Value>
        public ImageEditorToolbarItem ToolbarItem { get; internal set; }
    }
}
