using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// This gathers the header's settings and actions: navigation, the today button, the
    /// allowed-views drop-down, the date picker and the displayed date. It also inherits touch
    /// callbacks, common view state and week-number settings, so the header needs only one
    /// reference to its host. ISchedulerView also declares a VisibleDates property with the same
    /// type. A class implementing both interfaces satisfies both with one public property unless it
    /// implements one explicitly.
    /// </summary>
    internal interface IHeader : ISchedulerTouchGesture, ISchedulerCommon, IWeekHeader
    {
        #region Properties
        /// <summary>
        /// Gets the <see cref="SchedulerHeaderView"/>.
        /// </summary>
        /// <returns>The header view settings.</returns>
        SchedulerHeaderView HeaderView { get; }

        /// <summary>
        /// Gets a value indicating whether the navigation arrow must be shown in scheduler or not.
        /// </summary>
        /// <returns>Returns true if navigation arrow is set to show otherwise false.</returns>
        bool ShowNavigationArrows { get; }

        /// <summary>
        /// Gets a value indicating whether the 'show datepicker' calendar button must be shown in scheduler or not.
        /// </summary>
        /// <returns>Returns true if 'show datepicker' calendar button is set to show otherwise false.</returns>
        bool ShowDatePickerButton { get; }

        /// <summary>
        /// Gets a value indicating whether the 'today' button has to be shown in scheduler or not.
        /// </summary>
        /// <returns>Returns true if 'today' button is set to show otherwise false.</returns>
        bool ShowTodayButton { get; }

        /// <summary>
        /// Gets the scheduler's navigation direction.
        /// </summary>
        /// <returns>Returns the scheduler's navigation direction either horizontal or vertical.</returns>
        SchedulerMonthNavigationDirection NavigationDirection { get; }

        /// <summary>
        /// Gets the scheduler's visible weeks count if the scheduler navigation direction is vertical.
        /// </summary>
        /// <returns>Returns the scheduler's number of visible weeks.</returns>
        int NumberOfVisibleWeeks { get; }

        /// <summary>
        /// Gets the scheduler's visible dates.
        /// </summary>
        /// <returns>Returns the scheduler's visible dates collection.</returns>
        List<DateTime> VisibleDates { get; }

        /// <summary>
        /// Gets the scheduler's day view visible days count.
        /// </summary>
        /// <returns>Returns the scheduler's day view visible days count.</returns>
        int DaysViewNumberOfVisibleDays { get; }

        /// <summary>
        /// Gets the scheduler's timeline view visible days count.
        /// </summary>
        /// <returns>Returns the scheduler's timeline view visible days count.</returns>
        int TimelineViewNumberOfVisibleDays { get; }
        #endregion

        #region Methods

        /// <summary>
        /// Handles the forward navigation.
        /// </summary>
        void Forward();

        /// <summary>
        /// Handles the backward navigation.
        /// </summary>
        void Backward();

        /// <summary>
        /// Opens or closes the schedule allowed views if allowed view is not default.
        /// </summary>
        void OpenAllowedViews();

        /// <summary>
        /// Shows the allowed views control.
        /// </summary>
        void AddAllowedViewsDropDown();

        /// <summary>
        /// Changes the view to today's date.
        /// </summary>
        void MoveToToday();

        /// <summary>
        /// Changes the schedule view when the value of allowed views picker changes.
        /// </summary>
        /// <param name="selectedView">The selected view.</param>
        void AllowedViewsSelectionChanged(SchedulerViews selectedView);

        /// <summary>
        /// Updates the allowed view dropdown layout.
        /// </summary>
        void UpdateAllowedViewDropDown();

        /// <summary>
        /// Shows the date picker control.
        /// </summary>
        void AddCalendarViewDropDown();

        /// <summary>
        /// Closes the calendar view.
        /// </summary>
        void CloseCalendarView();

        /// <summary>
        /// Toggle the calendar visibility
        /// </summary>
        void OpenCalendarView();

        /// <summary>
        /// When the calendar date is changed then to update the new date got selected
        /// </summary>
        void CalendarViewDateChanged();

        /// <summary>
        /// Update the header display date change.
        /// </summary>
        /// <param name="date">The Date.</param>
        void UpdateHeaderDisplayDate(DateTime date);
        #endregion
    }
}
