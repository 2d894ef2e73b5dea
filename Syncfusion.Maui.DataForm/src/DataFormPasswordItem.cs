namespace Syncfusion.Maui.DataForm
{
    using Microsoft.Maui.Controls;

    /// <summary>
    /// Represents an item edited with a text entry that hides the typed text.
    /// </summary>
    public class DataFormPasswordItem : DataFormTextEditorItem
    {
        /// <summary>
        /// Identifies the <see cref="EnablePasswordVisibilityToggle"/> bindable property.
        /// </summary>
        public static readonly BindableProperty EnablePasswordVisibilityToggleProperty =
            BindableProperty.Create(nameof(EnablePasswordVisibilityToggle), typeof(bool), typeof(DataFormPasswordItem), true, BindingMode.OneWay);

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormPasswordItem"/> class.
        /// </summary>
        public DataFormPasswordItem()
        {
            // The editor type is fixed as Password. EnablePasswordVisibilityToggle defaults to
            // true.
            this.EditorType = DataFormEditorType.Password;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text input layout shows a button that shows the password.
        /// </summary>
        public bool EnablePasswordVisibilityToggle
        {
            get { return (bool)this.GetValue(EnablePasswordVisibilityToggleProperty); }
            set { this.SetValue(EnablePasswordVisibilityToggleProperty, value); }
        }
    }
}
