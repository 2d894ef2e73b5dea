using System.Linq;

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// Determines the visibility of the clear button in the masked text editor.
    /// <para>
    /// This interface supports <b>.NET MAUI DataForm</b> infrastructure and is not intended to be used directly from your code.
    /// </para>
    /// </summary>
    public enum MaskedEditorClearButtonVisibility
    {
        /// <summary>
        /// Indicates that the clear button is never displayed.
        /// </summary>
        Never,

        /// <summary>
        /// The clear button is displayed only when the selected item is not null state.
        /// </summary>
        WhileEditing
    }

    /// <summary>
    /// Specifies the format of the text retrieved from the masked text editor.
    /// </summary>
    public enum MaskedEditorMaskFormat
    {
        /// <summary>
        /// Value will be extracted without literal and prompt symbols.
        /// </summary>
        ExcludePromptAndLiterals,

        /// <summary>
        /// Value will be extracted with literal symbols.
        /// </summary>
        IncludeLiterals,

        /// <summary>
        /// Value will be extracted with prompt symbols.
        /// </summary>
        IncludePrompt,

        /// <summary>
        /// Value will be extracted with both literals and prompt symbols.
        /// </summary>
        IncludePromptAndLiterals
    }

    /// <summary>
    /// Specifies the masking behavior types available for the SfMaskedEdit control.
    /// </summary>
    public enum MaskedEditorMaskType
    {
        /// <summary>
        /// Enables you to specify the text format using simple mask characters. Simple character masking accepts only alphabets and numbers. 
        /// Special characters and punctuations are ignored (not considered part of the valid value). Use Simple masking for simple entries of numbers or characters.
        /// </summary>
        Simple,

        /// <summary>
        /// Enables you to specify the text format using a regular expression. You don't need to use prompt and delimiter characters in your mask with regular expression masking. 
        /// The control handles this automatically. For example, you can create a mask for a time field using the regular expression
        /// <code>
        /// "^((0?[1-9]|1[012])(:[0-5]\d){0,2}(\u0020[AaPp][Mm]))$|^([01]\d|2[0-3])(:[0-5]\d){0,2}$"
        /// </code>
        /// </summary>
        Regex
    }
    /// <summary>
    /// Determines whether the numeric editor view's increment and decrement buttons can be shown or hidden. 
    /// <para>
    /// This interface supports <b>.NET MAUI DataForm</b> infrastructure and is not intended to be used directly from your code.
    /// </para>
    /// </summary>
    public enum NumericEditorUpDownPlacementMode
    {
        /// <summary>
        /// Hidden the increment and decrement buttons in the numeric editor view.
        /// </summary>
        Hidden,

        /// <summary>
        /// Indicates the increment and decrement buttons will displayed inline with the text editor in the numeric editor view.
        /// </summary>
        Inline,
    }

    /// <summary>
    /// Defines the container style options for a TextInputLayout, determining its visual appearance.
    /// </summary>
    public enum TextInputLayoutContainerType
    {
        /// <summary>
        /// It is used to set the TextInputLayoutContainerType to None.
        /// </summary>
        None,

        /// <summary>
        /// It is used to set the TextInputLayoutContainerType to Outlined.
        /// </summary>
        Outlined,

        /// <summary>
        /// It is used to set the TextInputLayoutContainerType to Filled.
        /// </summary>
        Filled,
    }

    /// <summary>
    /// Used to set the view position of the supporting text and character counter content in text input layout.
    /// </summary>
    public enum TextInputLayoutViewPosition
    {
        /// <summary>
        /// The supporting text content is arranged at the bottom of the container and the character counter content is arranged at the bottom of the container end.
        /// </summary>
        Outside,

        /// <summary>
        /// The supporting text content is arranged inside the container and the character counter content is arranged inside the container end.
        /// </summary>
        Inside,
    }
}
