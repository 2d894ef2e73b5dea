using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the SelectionView visual layer in the scheduler.
    /// </summary>
    internal class SelectionView : SfView
    {
        #region Fields

#pragma warning disable SA1304 // Non-private readonly fields should begin with upper-case letter

        /// <summary>
        /// Indicates the scheduler view information.
        /// </summary>
        private readonly ISchedulerViewInfo schedulerViewInfo;

        /// <summary>
        /// A list contains visible dates.
        /// </summary>
        private List<DateTime> visibleDates;

        /// <summary>
        /// The selected date.
        /// </summary>
        private DateTime? selectedDate;

        /// <summary>
        /// The appointment selection color.
        /// </summary>
        private Color appointmentSelectionColor;

        /// <summary>
        /// The selected appointment rectangles.
        /// </summary>
        private List<Rect> selectedAppointmentRects;

        /// <summary>
        /// Indicates the time slot count.
        /// </summary>
        private int timeSlotCount;

        /// <summary>
        /// The appointment or cell is selecting or not.
        /// </summary>
        private bool isAllDayAppointmentSelection;

        /// <summary>
        /// The all day cell selection or not.
        /// </summary>
        private bool isAlldayCellSelection = false;

        /// <summary>
        /// Holds the selection template view
        /// </summary>
        private View? selectionTemplateView;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionView"/> class.
        /// </summary>
        internal SelectionView(ISchedulerViewInfo schedulerViewInfo, List<DateTime> visibleDates, DateTime? selectedDate, int timeSlotCount = 0)
        {
            // The view info and the visible dates are set before UpdateSelection, which reads both
            // when it builds the template view.
            this.schedulerViewInfo = schedulerViewInfo;
            this.visibleDates = visibleDates;
            this.UpdateSelection(selectedDate, null, null);
            this.timeSlotCount = timeSlotCount;
            // The highlight is drawn below the child views, so a selection template view sits over
            // it.
            this.DrawingOrder = Core.DrawingOrder.BelowContent;
        }

        #endregion

        #region Methods

        #region Internal methods

        /// <summary>
        /// Updates the selection in the selection view by using the selected date.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        internal void UpdateSelection(DateTime? dateTime = default, List<Rect>? selectedAppointmentRects = null, Color? appointmentSelectionColor = null, bool isAllDayAppointmentSelection = false, bool isAlldayCellSelection = false)
        {
            // Every call replaces the whole selection. Omitted arguments reset to null or false,
            // so a call with only a date drops any appointment selection.
            this.isAlldayCellSelection = isAlldayCellSelection;
            this.isAllDayAppointmentSelection = isAllDayAppointmentSelection;
            this.selectedDate = dateTime;
            this.selectedAppointmentRects = selectedAppointmentRects;
            this.appointmentSelectionColor = appointmentSelectionColor;
            // The template view is rebuilt before the redraw, so OnDraw sees whether it is shown.
            this.UpdateTemplateSelection(dateTime);
            this.InvalidateDrawable();
        }

        /// <summary>
        /// Updates the visible dates.
        /// </summary>
        /// <param name="visibleDates">The visible dates.</param>
        internal void UpdateVisibleDates(List<DateTime> visibleDates)
        {
            this.visibleDates = visibleDates;
        }

        /// <summary>
        /// Updates the time slot count.
        /// </summary>
        /// <param name="timeSlotCount">The time slot count.</param>
        internal void UpdateTimeSlotCount(int timeSlotCount)
        {
            this.timeSlotCount = timeSlotCount;
        }

        /// <summary>
        /// Clears the selection.
        /// </summary>
        internal void ClearAppointmentSelection()
        {
            // Only an appointment selection is cleared here, so a plain cell selection is kept.
            if (this.selectedAppointmentRects != null)
            {
                // The null date clears the selected cell along with the appointments.
                this.UpdateSelection(null, null, null, false);
            }
        }

        /// <summary>
        /// A method to return the appointment rects.
        /// </summary>
        /// <returns>
        /// Returns the selected appointment rectangle lists.
        /// </returns>
        internal List<Rect>? GetSelectedAppointmentRects()
        {
            // This is the stored list itself, or null when no appointment is selected.
            return this.selectedAppointmentRects;
        }

        #endregion

        #region Protected override methods

        /// <summary>
        /// Measures the size of the content.
        /// </summary>
        /// <param name="widthConstraint">The width constraint.</param>
        /// <param name="heightConstraint">The height constraint.</param>
        /// <returns>Returns the content size check to calculate width and height.</returns>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            if (this.selectionTemplateView == null)
            {
                return base.MeasureContent(widthConstraint, heightConstraint);
            }

            foreach (var child in this.Children)
            {
                if (child == this.selectionTemplateView)
                {
                    // The template view is sized to the selected cell, while the other children
                    // get the full constraints.
                    var bounds = this.GetSelectionRect(); // To get the rect of the selected date cell to measure the ViewBox inside it
                    child.Measure(bounds.Width, bounds.Height);
                    continue;
                }

                child.Measure(widthConstraint, heightConstraint);
            }

            return new Size(widthConstraint, heightConstraint);
        }

        /// <summary>
        /// Arranges the content.
        /// </summary>
        /// <param name="bounds">The bounds of view.</param>
        /// <returns>Returns the content size check to calculate width and height.</returns>
        protected override Size ArrangeContent(Rect bounds)
        {
            if (this.selectionTemplateView == null)
            {
                return base.ArrangeContent(bounds);
            }

            foreach (var child in this.Children)
            {
                if (child == this.selectionTemplateView)
                {
                    var arrangeBounds = this.GetSelectionRect(); // To get the rect of the selected date cell to arrange the ViewBox inside it
                    child.Arrange(arrangeBounds);
                    continue;
                }

                child.Arrange(bounds);
            }

            return bounds.Size;
        }

        /// <summary>
        /// Draw the selection content for scheduler.
        /// </summary>
        /// <param name="canvas">The canvas.</param>
        /// <param name="dirtyRect">The dirty rect.</param>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            // A shown template view takes the place of the drawn cell highlight, but selected
            // appointments are still outlined.
            if (this.selectionTemplateView != null && this.selectionTemplateView.IsVisible && this.selectedAppointmentRects == null)
            {
                return;
            }

            // An all-day cell highlight needs a date. Otherwise the appointment outlines are
            // drawn, and nothing is drawn when there are none.
            if (this.isAlldayCellSelection && this.selectedDate.HasValue)

            {
                SelectionHelper.DrawAlldayCellHighlight(canvas, dirtyRect, this.selectedDate, this.schedulerViewInfo, this.visibleDates, this.isAlldayCellSelection);
            }
            else
            {
                SelectionHelper.DrawSelectionView(canvas, dirtyRect, this.selectedDate, this.appointmentSelectionColor, this.selectedAppointmentRects, this.visibleDates, this.schedulerViewInfo, this.timeSlotCount, this.isAllDayAppointmentSelection, true, this.schedulerViewInfo.ResourceView?.SelectedResourceId);
            }
        }

        #endregion

        /// <summary>
        /// Create the template view for selection and customization
        /// </summary>
        private void CreateSelectionTemplateView()
        {
            var template = this.schedulerViewInfo.CellSelectionView.Template;
            View? selectionTemplateView = null;
            // A selector chooses the template from the selected date and the cell selection view.
            if (template is DataTemplateSelector dataTemplateSelector)
            {
                var dataTemplate = dataTemplateSelector.SelectTemplate(this.selectedDate, this.schedulerViewInfo.CellSelectionView);
                // With no selected date, DateTime.MinValue is passed in its place.
                selectionTemplateView = SchedulerViewHelper.CreateTemplateView(dataTemplate, this.selectedDate ?? DateTime.MinValue, this.schedulerViewInfo.IsRTLLayout);
            }
            else
            {
                selectionTemplateView = SchedulerViewHelper.CreateTemplateView(template, this.selectedDate ?? DateTime.MinValue, this.schedulerViewInfo.IsRTLLayout);
            }

            // A template that yields no view leaves the field null, so the drawn highlight is
            // used.
            if (selectionTemplateView != null)
            {
                this.Add(selectionTemplateView);
                this.selectionTemplateView = selectionTemplateView;
            }
        }

        /// <summary>
        /// Gets the selection rect to measure and arrange against the <see cref="selectionTemplateView"/>
        /// </summary>
        /// <returns>Returns rect for selected date</returns>
        private Rect GetSelectionRect()
        {
            float x = 0;
            float height = 0;
            bool isRtlLayout = this.schedulerViewInfo.IsRTLLayout;
            float width = 0;
            float y = 0;
            if (SchedulerViewHelper.IsTimelineView(this.schedulerViewInfo.View))
            {
                // Calculate for timeline view
                if (this.selectedDate != null)
                {
                    // Get the width based on number of columns
                    width = SchedulerViewHelper.GetTimeIntervalSize(this.schedulerViewInfo.TimelineView!.TimeIntervalWidth, this.schedulerViewInfo.View, this.Width, this.visibleDates.Count * this.timeSlotCount);

                    // Calculate x
                    int index = this.visibleDates.FindIndex(date => date.Date == this.selectedDate.Value.Date);
                    // In timeline views the cell spans this view's full height.
                    y = (float)this.Y;
                    height = (float)this.Height;
                    if (this.schedulerViewInfo.View == SchedulerView.TimelineMonth)
                    {
                        // TimelineMonth has one column per day.
                        x = (float)(index * width);
                    }
                    else
                    {
                        double diff = this.selectedDate.Value.TimeOfDay.TotalMinutes - TimeSpan.FromHours(this.schedulerViewInfo.TimelineView.StartHour).TotalMinutes;
                        int timeSlot = (int)(diff / SchedulerViewHelper.GetTimeInterval(this.schedulerViewInfo.TimelineView));
                        // For example, start hour 8, 10:30 and a 30 minute interval give diff 150
                        // and slot 5. With 24 slots per date, index 1 and width 50, x is 24*50 +
                        // 5*50 = 1450.
                        x = (((float)this.timeSlotCount * index * width) + (timeSlot * width));
                    }

                    // In right-to-left the cell is mirrored from the right edge, and its width is
                    // subtracted so it keeps its size.
                    x = isRtlLayout ? ((float)this.Width - x - width) : x;

                    return new Rect(x, y, width, height);
                }
            }
            else if (SchedulerViewHelper.IsVerticalTimeSlotView(this.schedulerViewInfo.View))
            {
                // Calculate for Vertical TimeSlot Views
                if (!this.selectedDate.HasValue)
                {
                    return default;
                }

                height = SchedulerViewHelper.GetTimeIntervalSize(this.schedulerViewInfo.DaysView!.TimeIntervalHeight, this.schedulerViewInfo.View, this.Height, this.timeSlotCount);
                // Each visible date takes an equal column.
                width = (float)(this.Width / this.visibleDates.Count);

                // Calculate bounds
                int viewIndex = this.visibleDates.FindIndex(date => date.Date == this.selectedDate.Value.Date);
                // In right-to-left the column order is reversed, so with 5 dates index 1 becomes
                // column 3. A single date has nothing to mirror.
                x = ((isRtlLayout && this.visibleDates.Count > 1) ? this.visibleDates.Count - 1 - viewIndex : viewIndex) * width;
                double diff = this.selectedDate.Value.TimeOfDay.TotalMinutes - TimeSpan.FromHours(this.schedulerViewInfo.DaysView!.StartHour).TotalMinutes;
                int timeSlot = (int)(diff / SchedulerViewHelper.GetTimeInterval(this.schedulerViewInfo.DaysView));
                // For example, start hour 9, 11:00 and a 60 minute interval give slot 2, so y is
                // twice the slot height.
                y = timeSlot * height;

                return new Rect(x, y, width, height);
            }
            else
            {
                width = (float)(this.Width / 7); // Each day will be shown in seven coulmn in month view
                var weekCount = SchedulerViewHelper.GetNumberOfVisibleWeeks(this.schedulerViewInfo.MonthView!); // Total rows count
                if (!this.selectedDate.HasValue)
                {
                    return default;
                }

                // Each visible week is an equal row.
                height = (float)(this.Height / weekCount);

                // Calculate bounds
                int viewIndex = (int)(this.selectedDate.Value.Date - this.visibleDates.First().Date).TotalDays;
                x = (isRtlLayout ? (7 - 1 - viewIndex % 7) : viewIndex % 7) * width; // get the column in which selected date cell needs to be shown
                // Days are counted from the first visible date. For example, day 9 is row 1,
                // column 2, or column 4 in right-to-left.
                y = (viewIndex / 7) * height; // get the row in which the selected date cell needs to be shown

                return new Rect(x, y, width, height);
            }

            // A timeline view with no selected date gets an empty rect.
            return default;
        }

        /// <summary>
        /// To update the template changes
        /// </summary>
        /// <param name="dateTime">Selected date</param>
        private void UpdateTemplateSelection(DateTime? dateTime)
        {
            // With no template there is no template view to manage.
            if (this.schedulerViewInfo.CellSelectionView.Template == null)
            {
                return;
            }

            // A template view is built only for a selected date among the visible dates. Otherwise
            // an existing one is hidden, and OnDraw goes back to the drawn highlight.
            if (dateTime.HasValue && this.visibleDates.Any(d => d.Date == dateTime.Value.Date))
            {
                // If selectionTemplateView was created already then we recreate it for the selected date.
                if (this.selectionTemplateView == null) // While initializing scheduler
                {
                    this.CreateSelectionTemplateView();
                }
                else
                {
                    // The old view is removed and a new one made, so the template, or the
                    // selector's choice, is applied again for the new date.
                    this.Remove(this.selectionTemplateView);
                    this.selectionTemplateView = null;
                    this.CreateSelectionTemplateView(); // Recreate for changing selection
                }
            }
            else if (this.selectionTemplateView != null)
            {
                this.selectionTemplateView.IsVisible = false;
            }

            // Measuring and arranging at once places the template view in the new cell without
            // waiting for a layout pass.
            this.InvalidateMeasure();
            this.MeasureContent(this.Width, this.Height);
            this.ArrangeContent(new Rect(0, 0, this.Width, this.Height));
        }

        #endregion
    }
}
