namespace Syncfusion.Maui.DataForm
{
    using System;

    /// <summary>
    /// Specifies the range of dates and the display format of the date editor of a property in the <see cref="SfDataForm"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class DataFormDateRangeAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the earliest date that can be picked, as a date string.
        /// </summary>
        public string MinimumDate { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the latest date that can be picked, as a date string.
        /// </summary>
        public string MaximumDate { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the format the date is shown in.
        /// </summary>
        public string DisplayFormat { get; set; } = "d";
    }
}
