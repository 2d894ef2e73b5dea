namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// Represents an item edited with a multi-line text editor.
    /// </summary>
    public class DataFormMultilineItem : DataFormTextEditorItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormMultilineItem"/> class.
        /// </summary>
        public DataFormMultilineItem()
        {
            // Makes the form use the multi-line text editor for this item.
            this.EditorType = DataFormEditorType.MultilineText;
        }
    }
}
