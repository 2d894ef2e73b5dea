namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// Based on the <see cref="DataFormDisplayMode" />, the item managers will be applied to the data form items. 
    /// Item managers (such as <see cref="EditorInitializer" /> and <see cref="LabelInitializer" />) enable you to seamlessly integrate built-in editor or label into data form items.
    /// </summary>
    public abstract class DataFormItemManager
    {
        /// <summary>
        /// Returns the edit value of the item manager.
        /// </summary>
        /// <param name="dataFormItem">The item to get the value.</param>
        /// <returns>The value of the item manager.</returns>
        public virtual object GetValue(DataFormItem dataFormItem)
        {
            // The base manager holds no editor state, so it always returns null here. A subclass
            // that uses an editor has to override this method to report that editor's value.
            // Without the override, the item's edit value is null, so anything reading it must
            // accept null.
            return null;
        }

        /// <summary>
        /// Sets the value of the item manager.
        /// </summary>
        /// <param name="dataFormItem">The item to get the value.</param>
        /// <param name="value">The value of an object to be set.</param>
        public virtual void SetValue(DataFormItem dataFormItem, object value)
        {
        }

        /// <summary>
        /// Initializes the item manager editor.
        /// </summary>
        /// <param name="dataFormItem">Initializes the editor for the data form item.</param>
        /// <param name="editor">A view that provides options for users to edit, modify, and update their data.</param>
        public virtual void InitializeDataEditor(DataFormItem dataFormItem, Microsoft.Maui.Controls.View editor)
        {
        }

        /// <summary>
        /// Initializes the item manager label.
        /// </summary>
        /// <param name="dataFormItem">Initializes the label for the data form item.</param>
        /// <param name="label">The label with required configurations.</param>
        public virtual void InitializeDataLabel(DataFormItem dataFormItem, Microsoft.Maui.Controls.Label label)
        {
        }
    }
}
