namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// Represents the width of a label or an editor in the default layout of the <see cref="SfDataForm"/>,
    /// in device-independent units or as a share (star) of the width of the item.
    /// </summary>
    public readonly struct DataFormItemLength
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormItemLength"/> struct.
        /// </summary>
        /// <param name="value">The length.</param>
        /// <param name="unitType">The unit of the length.</param>
        public DataFormItemLength(double value, DataFormItemLengthUnitType unitType)
        {
            // Value is stored as given, with no range check; the unit type alone decides whether
            // it counts as device-independent units or as a star share of the item width.
            this.Value = value;
            this.UnitType = unitType;
        }

        /// <summary>
        /// Gets the length.
        /// </summary>
        public double Value { get; }

        /// <summary>
        /// Gets the unit of the length.
        /// </summary>
        public DataFormItemLengthUnitType UnitType { get; }
    }
}
