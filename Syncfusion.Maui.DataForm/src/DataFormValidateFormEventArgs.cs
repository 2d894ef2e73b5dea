namespace Syncfusion.Maui.DataForm
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides data for the <see cref="SfDataForm.ValidateForm"/> event, raised when the whole form is validated.
    /// </summary>
    public class DataFormValidateFormEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the data object of the form.
        /// </summary>
        public object? DataObject { get; internal set; }

        /// <summary>
        /// Gets the error messages of the properties whose values are not valid, by property name.
        /// </summary>
        public IReadOnlyDictionary<string, string> ErrorMessage { get; internal set; } = new Dictionary<string, string>();

        /// <summary>
        /// Gets the values of the editors, by property name.
        /// </summary>
        public IReadOnlyDictionary<string, object> NewValues { get; internal set; } = new Dictionary<string, object>();
    }
}
