namespace Syncfusion.Maui.DataForm
{
    using System;

    /// <summary>
    /// Specifies how a property of the data object is shown in the <see cref="SfDataForm"/>: the columns its editor spans
    /// and the message shown when its value is valid.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class DataFormDisplayOptionsAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the number of columns the editor of the property spans.
        /// </summary>
        public int ColumnSpan { get; set; } = 1;

        /// <summary>
        /// Gets or sets the message shown when the value of the property is valid.
        /// </summary>
        public string ValidMessage { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the number of rows the editor of the property spans.
        /// </summary>
        public int RowSpan { get; set; } = 1;

        /// <summary>
        /// Gets or sets the row the editor of the property is placed in; -1 keeps the order of the properties.
        /// </summary>
        public int RowOrder { get; set; } = -1;

        /// <summary>
        /// Gets or sets the place of the editor among the editors of its row; -1 keeps the order of the properties.
        /// </summary>
        public int ItemsOrderInRow { get; set; } = -1;

        /// <summary>
        /// Gets or sets a value indicating whether the label of the property is shown.
        /// </summary>
        public bool ShowLabel { get; set; } = true;
    }
}
