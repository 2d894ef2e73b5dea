using System.Collections.Generic;
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// Internally used class.
    /// </summary>
    internal interface IDataFormItemInfo : IDataFormInfo
    {
        /// <summary>
        /// Gets the list of data form items view.
        /// </summary>
        List<DataFormItemView> DataFormItemsView { get; }

        /// <summary>
        /// Get the text input layout collection.
        /// </summary>
        List<DataFormItemTextInputLayout> TextInputLayoutsView { get; }

        /// <summary>
        /// Invoked from the <see cref="DataFormItemManager"/> to raise <see cref="SfDataForm.GenerateDataFormItem"/> event.
        /// </summary>
        /// <param name="e">
        /// The <see cref="SfDataForm.GenerateDataFormItem"/> event data.
        /// </param>
        GenerateDataFormItemEventArgs RaiseGenerateDataFormItemEvent(GenerateDataFormItemEventArgs e);

        /// <summary>
        /// Used to check whether to raise the ValidateProperty event or not.
        /// </summary>
        bool CanRaiseValidatePropertyEvent();

        /// <summary>
        /// Used to raise the <see cref="SfDataForm.ValidateProperty"/> event.
        /// </summary>
        /// <param name="e">
        /// The <see cref="SfDataForm.ValidateProperty"/> event data.
        /// </param>
        DataFormValidatePropertyEventArgs RaiseValidatePropertyEvent(DataFormValidatePropertyEventArgs e);

        /// <summary>
        /// Used to remove the current layout children.       
        /// </summary>
        /// <param name="itemView">
        /// The DataFormItemView which contains the current layout.
        /// </param>
        void RemoveLayoutChildren(View itemView);

        /// <summary>
        /// Used to expand/collapse the group.
        /// </summary>
        /// <param name="groupItem">
        /// The <see cref="DataFormGroupItem"/> used to expand/collapse.
        /// </param>
        void ExpandCollapseGroup(DataFormGroupItem groupItem);

        /// <summary>
        /// Used to update scroll position on key down event.
        /// </summary>
        /// <param name="nextEditorView">
        /// The editor view of the next <see cref="DataFormItem"/> to scroll into. 
        /// </param>
        void UpdateScrollOnKeyDown(IDataFormItemView nextEditorView);
    }
}
