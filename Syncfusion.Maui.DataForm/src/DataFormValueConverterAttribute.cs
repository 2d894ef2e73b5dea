namespace Syncfusion.Maui.DataForm
{
    using System;

    /// <summary>
    /// Specifies the <see cref="Microsoft.Maui.Controls.IValueConverter"/> that converts the value of a property for its editor and back.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class DataFormValueConverterAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormValueConverterAttribute"/> class.
        /// </summary>
        /// <param name="converterType">The type of the converter; it needs a public parameterless constructor.</param>
        public DataFormValueConverterAttribute(Type converterType)
        {
            // Stored as given and not checked here. AttributeUsage allows only one such attribute
            // per property, so a property has at most one converter type.
            this.ConverterType = converterType;
        }

        /// <summary>
        /// Gets the type of the converter.
        /// </summary>
        public Type ConverterType { get; }
    }
}
