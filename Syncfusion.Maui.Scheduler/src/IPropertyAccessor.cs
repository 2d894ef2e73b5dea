namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Abstracts away delegates based on properties and fields.
    /// </summary>
    internal interface IPropertyAccessor
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="instance">Instance used for value. </param>
        /// <returns>value.</returns>
        object GetValue(object instance);

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="instance">Instance used for value.</param>
        /// <param name="value">value to be assign.</param>
        void SetValue(object instance, object value);
    }
}
