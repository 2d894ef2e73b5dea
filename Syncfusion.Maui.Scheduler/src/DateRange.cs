using System;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents a range of dates with a start and an end date.
    /// </summary>
    internal class DateRange
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DateRange"/> class.
        /// </summary>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        internal DateRange(DateTime startDate, DateTime endDate)
        {
            // Both dates are stored exactly as passed. Nothing checks that the end falls on or
            // after the start, and no time-zone conversion is applied.
            this.StartDate = startDate;
            this.EndDate = endDate;
        }

        /// <summary>
        /// Gets or sets the start date of the range.
        /// </summary>
        internal DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date of the range.
        /// </summary>
        internal DateTime EndDate { get; set; }
    }
}
