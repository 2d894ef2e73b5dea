namespace Syncfusion.Maui.DataForm
{
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;

    /// <summary>
    /// Represents an item whose editor takes typed text: text, multi-line text, password and masked text.
    /// </summary>
    public abstract class DataFormTextEditorItem : DataFormItem
    {
        /// <summary>
        /// Identifies the <see cref="Keyboard"/> bindable property.
        /// </summary>
        public static readonly BindableProperty KeyboardProperty =
            BindableProperty.Create(nameof(Keyboard), typeof(Keyboard), typeof(DataFormTextEditorItem), Keyboard.Default, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="MaxLength"/> bindable property.
        /// </summary>
        public static readonly BindableProperty MaxLengthProperty =
            BindableProperty.Create(nameof(MaxLength), typeof(int), typeof(DataFormTextEditorItem), int.MaxValue, BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the keyboard shown for the editor.
        /// </summary>
        public Keyboard Keyboard
        {
            // Defaults to Keyboard.Default. OnInitializeView copies it to the input view's
            // Keyboard.
            get { return (Keyboard)this.GetValue(KeyboardProperty); }
            set { this.SetValue(KeyboardProperty, value); }
        }

        /// <summary>
        /// Gets or sets the most characters the editor takes.
        /// </summary>
        public int MaxLength
        {
            // Defaults to int.MaxValue, so text of any length is taken until a limit is set.
            // OnInitializeView copies it to the input view's MaxLength.
            get { return (int)this.GetValue(MaxLengthProperty); }
            set { this.SetValue(MaxLengthProperty, value); }
        }
    }
}
