namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// Represents an item edited with a segmented control, one segment per item of its source.
    /// </summary>
    public class DataFormSegmentItem : DataFormListItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormSegmentItem"/> class.
        /// </summary>
        public DataFormSegmentItem()
        {
            // The editor type is fixed as Segment. Items and their display come from
            // DataFormListItem.
            this.EditorType = DataFormEditorType.Segment;
        }
    }
}
