using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// Internally used class.
    /// </summary>
    internal interface IDataFormInfo
    {
        /// <summary>
        /// Get the data object associated with DataForm.
        /// </summary>
        object DataObject { get; }

        /// <summary>
        /// Get the data template for group header.
        /// </summary>
        DataTemplate GroupHeaderTemplate { get; }

        /// <summary>
        /// Get the data form items collection.
        /// </summary>
        ObservableCollection<DataFormViewItem> Items { get; }

        /// <summary>
        /// Get whether DataForm is in ReadOnly mode.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// Get whether the border color is set to item from <see cref="SfDataForm"/> theme.
        /// </summary>
        public bool IsAppliedTheme { get; }

        /// <summary>
        /// Gets whether the data form items should automatically generated the type of the Data object.
        /// </summary>
        public bool AutoGenerateItems { get; }

        /// <summary>
        /// Get the editor text style for <see cref="SfDataForm"/>.
        /// </summary>
        DataFormTextStyle EditorTextStyle { get; }

        /// <summary>
        /// Gets the focused border color for <see cref="SfDataForm"/> .
        /// </summary>
        Color FocusedBorderColor { get; }

        /// <summary>
        ///  Gets the hint label text color for <see cref="SfDataForm"/> .
        /// </summary>
        Color HintlabelTextColor { get; }

        /// <summary>
        /// Gets the disabled editor border color for <see cref="SfDataForm"/> .
        /// </summary>
        Color DisabledEditorBorderColor { get; }

        /// <summary>
        /// Gets the editor border color for <see cref="SfDataForm"/> .
        /// </summary>
        Color EditorBorderColor { get; }

        /// <summary>
        /// Gets the column count used for providing column span for editors in the DataForm.
        /// </summary>
        int ColumnCount { get; }

        /// <summary>
        /// Get the dynamic item source provider for <see cref="SfDataForm"/>.
        /// </summary>
        IDataFormSourceProvider ItemsSourceProvider { get; }

        /// <summary>
        /// Gets the default layout settings for DataForm.
        /// </summary>
        DataFormDefaultLayoutSettings DefaultLayoutSettings { get; }

        /// <summary>
        /// Get the label text style for <see cref="SfDataForm"/>.
        /// </summary>
        DataFormTextStyle LabelTextStyle { get; }

        /// <summary>
        /// Get the valid message label text style for <see cref="SfDataForm"/>.
        /// </summary>
        DataFormTextStyle ValidMessageLabelTextStyle { get; }

        /// <summary>
        /// Used to get the text style for error in the DataForm.
        /// </summary>
        DataFormTextStyle ErrorLabelTextStyle { get; }

        /// <summary>
        /// Gets the commit mode associated for <see cref="SfDataForm"/>.
        /// </summary>
        DataFormCommitMode CommitMode { get; }

        /// <summary>
        /// Defines the validation mode of a DataForm. 
        /// </summary>
        DataFormValidationMode ValidationMode { get; }

        /// <summary>
        /// Specifies the type of layout used to arrange editors in the DataForm.
        /// </summary>
        DataFormLayoutType LayoutType { get; }

        /// <summary>
        /// Specifies the properties which customize the text input layout. 
        /// </summary>
        TextInputLayoutSettings TextInputLayoutSettings { get; }

        /// <summary>
        /// Used to get the <see cref="DataFormItemManager"/>.
        /// </summary>
        DataFormItemManager ItemManager { get; }

        /// <summary>
        /// Used to update the layout of <see cref="SfDataForm"/>.
        /// </summary>
        void UpdateLayout();

        /// <summary>
        /// Used to update when group item property changes.
        /// </summary>
        /// <param name="dataFormGroupItem">Data form group item.</param>
        /// <param name="propertyName">Property which was changed.</param>
        void UpdateGroupHeaderChanged(DataFormGroupItem dataFormGroupItem, string propertyName);
    }
}
