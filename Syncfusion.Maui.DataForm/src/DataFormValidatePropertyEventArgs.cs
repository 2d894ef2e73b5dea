namespace Syncfusion.Maui.DataForm
{
    using System;

    /// <summary>
    /// Provides data for the <see cref="SfDataForm.ValidateProperty"/> event, raised when the value of an editor is validated.
    /// </summary>
    public class DataFormValidatePropertyEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormValidatePropertyEventArgs"/> class.
        /// </summary>
        /// <param name="propertyName">The name of the validated property.</param>
        /// <param name="newValue">The value of the editor that is validated.</param>
        /// <param name="isValid">Whether the value is valid.</param>
        /// <param name="errorMessage">The message shown when the value is not valid.</param>
        /// <param name="validMessage">The message shown when the value is valid.</param>
        internal DataFormValidatePropertyEventArgs(string propertyName, object? newValue, bool isValid, string errorMessage, string validMessage)
        {
            this.PropertyName = propertyName;
            // This is the raw editor value, before it is converted to the property type.
            this.NewValue = newValue;
            // These three are settable. ValidateView reads them back after the event, so a
            // handler's changes decide what is stored and shown.
            this.IsValid = isValid;
            this.ErrorMessage = errorMessage;
            this.ValidMessage = validMessage;
        }

        /// <summary>
        /// Gets the name of the validated property.
        /// </summary>
        public string PropertyName { get; }

        /// <summary>
        /// Gets the value of the editor that is validated.
        /// </summary>
        public object? NewValue { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the value is valid; a handler can overrule the result.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Gets or sets the message shown when the value is not valid.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the message shown when the value is valid.
        /// </summary>
        public string ValidMessage { get; set; }
    }
}
