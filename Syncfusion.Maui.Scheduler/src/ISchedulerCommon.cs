using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interface for scheduler common information in the scheduler.
    /// </summary>
    internal interface ISchedulerCommon
    {
        #region Properties
        /// <summary>
        /// Gets or sets the <see cref="SchedulerView"/>.
        /// </summary>
        /// <returns>Returns the scheduler view.</returns>
        SchedulerView View { get; set; }

        /// <summary>
        /// Gets the today's date text style.
        /// </summary>
        /// <returns>Returns the today text style settings.</returns>
        SchedulerTextStyle TodayTextStyle { get; }

        /// <summary>
        /// Gets the minimum date time.
        /// </summary>
        /// <returns>Returns the minimum date and time of schedular.</returns>
        DateTime MinimumDateTime { get; }

        /// <summary>
        /// Gets the maximum date time.
        /// </summary>
        /// <returns>Returns the maximum date and time of schedular.</returns>
        DateTime MaximumDateTime { get; }

        /// <summary>
        /// Gets the display date.
        /// </summary>
        /// <returns>Returns the display date time.</returns>
        DateTime DisplayDate { get; }

        /// <summary>
        /// Gets the today highlight brush for the today's date.
        /// </summary>
        /// <returns>Returns the brush color value.</returns>
        Brush TodayHighlightBrush { get; }

        /// <summary>
        /// Gets a value indicating whether the layout has to be displayed in right-to-left.
        /// </summary>
        /// <returns>Returns true if the layout direction is RTL otherwise false.</returns>
        bool IsRTLLayout { get; }

        /// <summary>
        /// Gets the cell border brush value.
        /// </summary>
        /// <returns>Returns the brush value for cell border.</returns>
        Brush CellBorderBrush { get; }

        /// <summary>
        /// Gets the value to determines the scheduler can navigate to other views from schedule dates or not.
        /// </summary>
        /// <returns>Returns true if the schedule view naviagtion from schedule dates is allowed; otherwise false.</returns>
        bool AllowViewNavigation { get; }

        /// <summary>
        /// Gets the scheduler culture calendar type.
        /// </summary>
        /// <returns>Returns calendar type of the scheduler.</returns>
        CalendarType CalendarType { get; }

        /// <summary>
        /// Gets the allowed views settings.
        /// </summary>
        /// <returns>Returns the scheduler view settings.</returns>
        SchedulerViews AllowedViews { get; }

        /// <summary>
        /// Gets the first day of week.
        /// </summary>
        /// <returns>Returns week first day.</returns>
        DayOfWeek FirstDayOfWeek { get; }

        /// <summary>
        /// Gets the scheduler's cell hover color.
        /// </summary>
        /// <returns>Returns the scheduler's cell hover color.</returns>
        Color SchedulerHoverColor { get; }

        /// <summary>
        /// Gets the agenda appointment text fill color.
        /// </summary>
        /// <returns>Returns the agenda's appointment text color.</returns>
        Color AgendaViewAppointmentTextColor { get; }
        #endregion
    }
}
