namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// Represents the view of an item in the layout of the <see cref="SfDataForm"/>: its editor with the label and the validation message.
    /// </summary>
    internal interface IDataFormItemView
    {
        /// <summary>
        /// Gets the item the view shows.
        /// </summary>
        DataFormViewItem DataFormItemBase { get; }

        /// <summary>
        /// Shows the result of the last validation of the item.
        /// </summary>
        /// <param name="isValid">Whether the value is valid.</param>
        /// <param name="message">The error message, or the valid message when the value is valid.</param>
        void UpdateValidationView(bool isValid, string message);
    }
}
