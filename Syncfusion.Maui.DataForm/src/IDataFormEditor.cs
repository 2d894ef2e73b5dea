using System.Linq;
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// Represents an interface for defining custom editor functionality in the DataForm control.
    /// </summary>
    public interface IDataFormEditor
    {
        /// <summary>
        /// Invoke this method when create a view for editor. This method creates an editor view from the given data form item settings.
        /// </summary>
        /// <param name="dataFormItem">
        /// DataFormItem which will contains the editor creation settings.
        /// </param>
        /// <returns>
        /// View according to the editor creation.
        /// </returns>
        View CreateEditorView(DataFormItem dataFormItem);

        /// <summary>
        /// Used to commit the editor value to the associated property value of the data object.
        /// </summary>
        /// <param name="dataFormItem">
        /// Data form item that contains the editor settings.
        /// </param>
        /// <param name="view">
        /// View that holds the editor value.
        /// </param>
        void CommitValue(DataFormItem dataFormItem, View view);

        /// <summary>
        /// For updating the read only view.
        /// </summary>
        /// <param name="dataFormItem">
        /// Data form item that contains the editor settings.
        /// </param>
        void UpdateReadyOnly(DataFormItem dataFormItem);
    }
}
