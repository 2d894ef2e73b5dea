using System.Linq;

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// Determines the mode for updating the property value when editor loses its focus.
    /// </summary>
    public enum DataFormCommitMode
    {
        /// <summary>
        /// Indicates the editor's current value will be committed to the data object when its lose focus.
        /// </summary>
        LostFocus,

        /// <summary>
        /// Indicates the editor's current value will be committed to the data object when its PropertyChanged event is fired.
        /// </summary>
        PropertyChanged,

        /// <summary>
        /// Indicates the editor's value will not be committed automatically. User can manually commit the editor's value when lose focus.
        /// </summary>
        Manual,
    }

    /// <summary>
    /// Defines the type of editor used to edit a data form item.
    /// </summary>
    public enum DataFormEditorType
    {
        /// <summary>
        /// Indicates the to use a standard single-line text editor for text input.
        /// </summary>
        Text,

        /// <summary>
        /// Indicates the to use a multi-line text editor for text input.
        /// </summary>
        MultilineText,

        /// <summary>
        /// Indicates the to use a text editor configured for password input.
        /// </summary>
        Password,

        /// <summary>
        /// Indicates the to use a date picker editor for date input. 
        /// </summary>
        Date,

        ///<summary>
        /// Indicates the to use a time picker editor for time input. 
        ///</summary>
        Time,

        ///<summary>
        /// Indicates the to use a picker editor for selection from a list of values.
        ///</summary>
        Picker,

        ///<summary>
        /// Indicates the to use a combobox editor for selection from a list of values.
        ///</summary>
        ComboBox,

        ///<summary>
        /// Indicates the to use an autocomplete editor with suggestion-based input.
        ///</summary>
        AutoComplete,

        ///<summary>
        /// Indicates the to use a radio group editor for selection from a list of values.
        ///</summary>
        RadioGroup,

        ///<summary>
        /// Indicates the to use a checkbox editor for boolean input.
        ///</summary>
        CheckBox,

        ///<summary>
        /// Indicates the to use a switch editor for boolean input.
        ///</summary>
        Switch,

        ///<summary>
        /// Indicates the to use a custom editor with user-defined behavior
        ///</summary>
        Custom,

        ///<summary>
        /// Indicates the to use a numeric editor for numeric input.
        ///</summary>
        Numeric,

        ///<summary>
        /// Indicates the to use a masked text editor for formatted input.
        ///</summary>
        MaskedText,

        ///<summary>
        /// Indicates the to use a segmented control editor for selection from a list of values.
        ///</summary>
        Segment
    }

    /// <summary>
    /// Describes the unit used in the length of a data form item.
    /// </summary>
    public enum DataFormItemLengthUnitType
    {
        /// <summary>
        /// Indicates the item's length as an absolute value. 
        /// </summary>
        Absolute,

        /// <summary>
        /// Indicates the item's length as a star value.
        /// </summary>
        Star,
    }

    /// <summary>
    /// Determines the position where the editor beside its label in the DataForm view.
    /// </summary>
    public enum DataFormLabelPosition
    {
        /// <summary>
        /// Indicates the editor's label will be displayed on the left side to the editor.
        /// </summary>
        Left,

        /// <summary>
        /// Indicates the editor's label will be displayed over the editor.
        /// </summary>
        Top,
    }

    /// <summary>
    /// Specifies the type of layout used to arrange editors in the DataForm.
    /// </summary>
    public enum DataFormLayoutType
    {
        /// <summary>
        /// Specifies the default layout for arranging the editors in the DataForm.
        /// <br/>
        /// The editors will be displayed in a grid cell at the specified row and column position.
        /// </summary>
        Default,

        /// <summary>
        /// Specifies a text input layout for arranging the editors in the DataForm.
        /// <br/>
        /// Label will be arranged as a hint text inside the editor border by using the SfTextInputLayout widget.
        /// </summary>
        TextInputLayout,
    }

    /// <summary>
    /// Specifies the mode used for text search and filtering in editors.
    /// </summary>
    public enum DataFormTextSearchMode
    {
        /// <summary>
        /// Searches for text that begins with the specified input.
        /// </summary>
        StartsWith,

        /// <summary>
        /// Searches for text that contains the specified input.
        /// </summary>
        Contains,
    }

    /// <summary>
    /// Determines the mode for validating a property value.
    /// </summary>
    public enum DataFormValidationMode
    {
        /// <summary>
        /// Indicates when the editor loses its focus, the value of the editor is validated.
        /// </summary>
        LostFocus,

        /// <summary>
        /// Indicates when editor's value is changed, the value of the editor is validated.
        /// </summary>
        PropertyChanged,

        /// <summary>
        /// Indicates the editor's value is not validate automatically. User can manually validate the editor's value.
        /// </summary>
        Manual,
    }
}
