using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System.Globalization;
using System.ComponentModel.DataAnnotations;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// The MaskedText item enables us to configure and hold a masked text input editor view, which can restrict user input to a defined format, accepting only valid characters like numbers or letters into the designated positions in the text field.
    /// </summary>
    public class DataFormMaskedTextItem : DataFormTextEditorItem
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets a value to display the mask for the masked text value display.
        /// </summary>
        public string? Mask
        {
            get => (string?)GetValue(MaskProperty);
            // The property is nullable and defaults to null.
            set => SetValue(MaskProperty, value);
        }

        /// <summary>
        /// Gets or sets a value to represent the information about the culture-specific behaviors such as culture-specific date, time and currency of the masked text format.
        /// </summary>
        public CultureInfo Culture
        {
            get => (CultureInfo)GetValue(CultureProperty);
            // The default CurrentUICulture is read once, when the static property field is
            // initialized. A later change to the thread culture does not change this default.
            set => SetValue(CultureProperty, value);
        }

        /// <summary>
        /// Gets or sets the prompt char to indicate the title displays to fill the respective position in the masked text.
        /// </summary>
        public char PromptChar
        {
            get => (char)GetValue(PromptCharProperty);
            // The default prompt is '_', which stands in each position of the mask that is not yet
            // filled.
            set => SetValue(PromptCharProperty, value);
        }

        /// <summary>
        /// Gets or sets the mask type enables you to mask text with culture-specific date, time, and currency formats or simple inputs, such as numbers, letters, or both.
        /// </summary>
        public MaskedEditorMaskType MaskType
        {
            get => (MaskedEditorMaskType)GetValue(MaskTypeProperty);
            // The default is Simple.
            set => SetValue(MaskTypeProperty, value);
        }

        /// <summary>
        /// Gets or sets the mask format property defines how the value is displayed in the MaskedTextEditor.
        /// </summary>
        public MaskedEditorMaskFormat ValueMaskFormat
        {
            get => (MaskedEditorMaskFormat)GetValue(ValueMaskFormatProperty);
            // The default is IncludePromptAndLiterals. Going by the name, the formatted value
            // keeps both the prompt characters and the mask literals.
            set => SetValue(ValueMaskFormatProperty, value);
        }

        /// <summary>
        ///  Gets or sets the clear button visibility for the masked text value display.
        ///  <value><see cref="MaskedEditorClearButtonVisibility"/>. The default value is <see cref="MaskedEditorClearButtonVisibility.Never"/> that specifies the clear button visibility as <see langword="Never"/>.</value>
        /// </summary>
        public MaskedEditorClearButtonVisibility ClearButtonVisibility
        {
            get => (MaskedEditorClearButtonVisibility)GetValue(ClearButtonVisibilityProperty);
            set => SetValue(ClearButtonVisibilityProperty, value);
        }

        #endregion

        #region Implementation

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="Mask"/> bindable property.
        /// </summary>
        public static readonly BindableProperty MaskProperty =
            BindableProperty.Create(nameof(Mask), typeof(string), typeof(DataFormMaskedTextItem), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="Culture"/> bindable property.
        /// </summary>
        public static readonly BindableProperty CultureProperty =
            BindableProperty.Create(nameof(Culture), typeof(CultureInfo), typeof(DataFormMaskedTextItem), CultureInfo.CurrentUICulture, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="PromptChar"/> bindable property.
        /// </summary>
        public static readonly BindableProperty PromptCharProperty =
            BindableProperty.Create(nameof(PromptChar), typeof(char), typeof(DataFormMaskedTextItem), '_', BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="MaskType"/> bindable property.
        /// </summary>
        public static readonly BindableProperty MaskTypeProperty =
            BindableProperty.Create(nameof(MaskType), typeof(MaskedEditorMaskType), typeof(DataFormMaskedTextItem), MaskedEditorMaskType.Simple, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="ValueMaskFormat"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ValueMaskFormatProperty =
            BindableProperty.Create(nameof(ValueMaskFormat), typeof(MaskedEditorMaskFormat), typeof(DataFormMaskedTextItem), MaskedEditorMaskFormat.IncludePromptAndLiterals, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="ClearButtonVisibility"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ClearButtonVisibilityProperty =
            BindableProperty.Create(nameof(ClearButtonVisibility), typeof(MaskedEditorClearButtonVisibility), typeof(DataFormMaskedTextItem), MaskedEditorClearButtonVisibility.Never, BindingMode.OneWay);

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormMaskedTextItem"/> class.
        /// </summary>
        public DataFormMaskedTextItem() : base()
        {
            EditorType = DataFormEditorType.MaskedText;
            // This runs after the DataFormTextEditorItem constructor, so Default replaces any
            // keyboard that constructor assigned.
            Keyboard = Keyboard.Default;
        }

        #endregion
        #endregion
    }
}
