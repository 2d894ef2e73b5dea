namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// Represents an item edited with a one-line text entry.
    /// </summary>
    public class DataFormTextItem : DataFormTextEditorItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormTextItem"/> class.
        /// </summary>
        public DataFormTextItem()
        {
            // Set in the constructor, so every text item starts as a one-line text editor.
            this.EditorType = DataFormEditorType.Text;
        }
    }
}
