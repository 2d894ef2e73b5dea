namespace Syncfusion.Maui.DataForm
{
    using System;

    /// <summary>
    /// Provides data for the <see cref="SfDataForm.GenerateDataFormItem"/> event.
    /// </summary>
    public class GenerateDataFormItemEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenerateDataFormItemEventArgs"/> class.
        /// </summary>
        /// <param name="dataFormItem">The generated item.</param>
        internal GenerateDataFormItemEventArgs(DataFormItem dataFormItem)
        {
            // The reference is stored, not a copy, so changes a handler makes to the item act on
            // the object that was passed in.
            this.DataFormItem = dataFormItem;
        }

        /// <summary>
        /// Gets the generated item, to be changed before its editor is made.
        /// </summary>
        public DataFormItem DataFormItem { get; }
    }
}
