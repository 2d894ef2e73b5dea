namespace Syncfusion.Maui.DataForm
{
    using Microsoft.Maui.Controls;

    /// <summary>
    /// Represents the view of an item in the default layout: its label, its editor and below them the validation message.
    /// </summary>
    internal class DataFormItemView : VerticalStackLayout, IDataFormItemView
    {
        private readonly Label messageLabel;

        private bool isValid = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormItemView"/> class.
        /// </summary>
        /// <param name="dataFormItem">The item.</param>
        /// <param name="editorView">The view of the editor of the item.</param>
        internal DataFormItemView(DataFormItem dataFormItem, View editorView)
        {
            this.DataFormItemBase = dataFormItem;
            this.Padding = dataFormItem.Padding;
            // The label is made only when it is shown and has text, so Label stays null otherwise
            // and every caller has to check it.
            if (dataFormItem.ShowLabel && !string.IsNullOrEmpty(dataFormItem.LabelText))
            {
                this.Label = new Label { Text = dataFormItem.LabelText };
                DataFormItemHelper.UpdateDefaultLayoutLabelStyle(dataFormItem, this.Label);
                dataFormItem.DataFormInfo?.ItemManager?.InitializeDataLabel(dataFormItem, this.Label);
                this.Add(this.Label);
            }

            // Children are added as label, editor, message, so the message always sits below the
            // editor.
            this.Add(editorView);
            // The message label exists from the start but stays hidden until a non-empty message
            // arrives.
            this.messageLabel = new Label { IsVisible = false };
            this.Add(this.messageLabel);
        }

        /// <summary>
        /// Gets the item the view shows.
        /// </summary>
        public DataFormViewItem DataFormItemBase { get; }

        /// <summary>
        /// Gets the label of the item, if it shows one.
        /// </summary>
        internal Label? Label { get; }

        /// <summary>
        /// Shows the result of the last validation of the item.
        /// </summary>
        /// <param name="isValid">Whether the value is valid.</param>
        /// <param name="message">The error message, or the valid message when the value is valid.</param>
        public void UpdateValidationView(bool isValid, string message)
        {
            // The result is kept so UpdateMessageStyle can pick the right style again when a form
            // style changes, without running validation again.
            this.isValid = isValid;
            this.messageLabel.Text = message;
            this.messageLabel.IsVisible = !string.IsNullOrEmpty(message);
            this.UpdateMessageStyle();
        }

        /// <summary>
        /// Applies the error or valid message text style of the form to the message.
        /// </summary>
        internal void UpdateMessageStyle()
        {
            var dataFormInfo = this.DataFormItemBase.DataFormInfo;
            var textStyle = this.isValid ? dataFormInfo?.ValidMessageLabelTextStyle : dataFormInfo?.ErrorLabelTextStyle;
            // With no style set on the form, the label keeps the colour and font it already has.
            if (textStyle == null)
            {
                return;
            }

            this.messageLabel.TextColor = textStyle.TextColor;
            this.messageLabel.FontFamily = textStyle.FontFamily;
            this.messageLabel.FontAttributes = textStyle.FontAttributes;
            // A font size of zero or less counts as unset and leaves the current size.
            if (textStyle.FontSize > 0)
            {
                this.messageLabel.FontSize = textStyle.FontSize;
            }
        }
    }
}
