using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// Internally used class.
    /// Represents an interface for defining custom editor functionality in the DataForm control with base features.
    /// </summary>
    internal interface IDataFormEditorBase : IDataFormEditor
    {
        /// <summary>
        /// For initialize the clear button functionalities.
        /// </summary>
        /// <param name="dataFormItem">
        /// Data form item that contains the editor settings.
        /// </param>
        /// <param name="view">
        /// View used for set the editor value.
        /// </param>
        void InitializeView(DataFormItem dataFormItem, View view);

        /// <summary>
        /// For validating the editor value.
        /// </summary>
        /// <param name="dataFormItem">
        /// Data form item that contains the editor settings.
        /// </param>
        /// <param name="view">View used for set the editor value.</param>
        bool ValidateValue(DataFormItem dataFormItem, View view);

        /// <summary>
        /// For unwire the required events.
        /// </summary>
        /// <param name="view">
        /// The view to unwire the events.
        /// </param>
        void UnWireEvents(View view);

        /// <summary>
        /// For updating the view when property changed on <see cref="DataFormItem"/>.
        /// </summary>
        /// <param name="dataFormItem">Data form item that contains the editor settings. </param>

        /// <param name="view">
        /// The View need to be updated.
        /// </param>
        void UpdateEditorView(DataFormItem dataFormItem, View view);

        /// <summary>
        /// Used to update the text style of the editor based on the provided property name.
        /// </summary>
        /// <param name="dataFormItem">
        /// The <see cref="DataFormItem"/> associated with the text style change.
        /// </param>
        /// <param name="view">
        /// The editor view to be updated.
        /// </param>
        /// <param name="propertyName">
        /// The property name indicating which part of the text style needs updating.
        /// </param>
        void OnUpdateEditorTextStyle(DataFormItem dataFormItem, View view, string propertyName);
    }
}
