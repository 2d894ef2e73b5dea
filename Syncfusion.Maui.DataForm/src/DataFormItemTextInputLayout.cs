namespace Syncfusion.Maui.DataForm
{
    using Microsoft.Maui.Controls;
    using Syncfusion.Maui.Core;

    /// <summary>
    /// Represents the view of an item in the text input layout: its editor in a <see cref="SfTextInputLayout"/>
    /// that shows the label as hint and the validation error as error text.
    /// </summary>
    internal class DataFormItemTextInputLayout : SfTextInputLayout, IDataFormItemView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormItemTextInputLayout"/> class.
        /// </summary>
        /// <param name="dataFormItem">The item.</param>
        /// <param name="editorView">The view of the editor of the item.</param>
        internal DataFormItemTextInputLayout(DataFormItem dataFormItem, View editorView)
        {
            this.DataFormItemBase = dataFormItem;
            // The editor view becomes the content of this layout. ClearDataFormItemsViews later
            // detaches it again so the same editor view is not left inside two parents.
            this.Content = editorView;
        }

        /// <summary>
        /// Gets the item the view shows.
        /// </summary>
        public DataFormViewItem DataFormItemBase { get; }

        /// <summary>
        /// Shows the result of the last validation of the item; the layout shows only errors.
        /// </summary>
        /// <param name="isValid">Whether the value is valid.</param>
        /// <param name="message">The error message, or the valid message when the value is valid.</param>
        public void UpdateValidationView(bool isValid, string message)
        {
            // Only the error state is shown here. On success ErrorText is cleared and the valid
            // message is dropped, so a valid message never reaches the user in this layout.
            this.HasError = !isValid;
            this.ErrorText = isValid ? string.Empty : message;
        }
    }
}
