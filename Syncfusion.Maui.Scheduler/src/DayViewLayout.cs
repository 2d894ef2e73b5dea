/*
 * Hosts a day or week time-slot grid, an appointment layer, a selection overlay and an optional
 * current-time indicator as children of one layout, and keeps them in step. The owning scheduler
 * calls the Update methods, which push changed visible dates, slot counts, appointments and time
 * regions down to the children that need them. Taps and accessibility clicks come in through
 * OnInteractionEvent or the semantics callbacks. These hit-test appointments first; otherwise they
 * map the point to a time slot, raise the interaction event and move the selection. Measuring and
 * arranging give the grid and indicator the full width, while the appointment and selection layers
 * sit beside the time ruler. RemoveHandler detaches the children and disconnects their platform
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Syncfusion.Maui.Graphics.Internals;
using Point = Microsoft.Maui.Graphics.Point;
using Rect = Microsoft.Maui.Graphics.Rect;



namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the class for the day view.
    /// </summary>
    internal class DayViewLayout : SchedulerLayout
    {
        #region Fields

        /// <summary>
        /// Dates shown as columns. UpdateVisibleDatesChange replaces this list by reference and
        /// skips all work when it is given the same list instance again.
        /// </summary>
        private List<DateTime> visibleDates;
        private ISchedulerViewInfo schedulerViewInfo;
        private IScrollYPosition scrollTo;
        private DayView? dayView;
        private DayAppointmentsView? dayAppointmentsView;
        private CurrentTimeIndicatorView? currentTimeIndicatorView;
        private SelectionView? selectionView;
        /// <summary>
        /// Time regions within the visible dates. UpdateVisibleTimeRegions recomputes them, and the
        /// constructor fills them before any tap handler reads them.
        /// </summary>
        private List<SchedulerTimeRegion>? visibleTimeRegions;
        /// <summary>
        /// Used as the measured height only when TimeIntervalHeight is -1 and the height constraint
        /// is infinite.
        /// </summary>
        private double viewPortHeight;
        /// <summary>
        /// Last vertical offset passed to the appointments view; an equal value is ignored.
        /// </summary>
        private double scrollYPosition;
        private List<DateTime> disabledDates;
        /// <summary>
        /// Number of horizontal slot lines, shared by all four children. Change it only through
        /// UpdateTimeSlotCount so every child gets the same value.
        /// </summary>
        private int timeSlotCount;
        private IDaysViewInteraction dayViewInteraction;

        #endregion

        #region Constructor
        /// <summary>
        /// Children are added in this order: grid, appointments, selection, then indicator. This
        /// order is their default drawing order. The grid must exist before the appointments view
        /// because that view gets the grid's GetSemanticsNodes.
        /// </summary>
        internal DayViewLayout(ISchedulerViewInfo schedulerViewInfo, List<DateTime> visibleDates, List<DateTime> disabledDates, List<SchedulerAppointment> visibleAppointment, DateTime? selectedDate, IDaysViewInteraction dayViewInteraction, IScrollYPosition scrollTo)
        {
            this.schedulerViewInfo = schedulerViewInfo;
            this.scrollTo = scrollTo;
            this.dayViewInteraction = dayViewInteraction;
            this.visibleDates = visibleDates;
            this.disabledDates = disabledDates;
            this.timeSlotCount = SchedulerViewHelper.GetHorizontalLinesCount(this.schedulerViewInfo.DaysView, this.schedulerViewInfo.View);
            this.MinimumHeightRequest = 50;
            this.MinimumWidthRequest = 100;

            this.dayView = new DayView(visibleDates, this.disabledDates, schedulerViewInfo, this.timeSlotCount, ScrollToCore, OnSemanticsNodeClick);
            this.Add(this.dayView);

            this.dayAppointmentsView = new DayAppointmentsView(this.visibleDates, visibleAppointment, this.schedulerViewInfo, this.timeSlotCount, ScrollToCore, OnAppointmentSemanticsNodeClick, this.dayView.GetSemanticsNodes);
            this.Add(this.dayAppointmentsView);

            // A selected date that is disabled, or outside the minimum and maximum range, is
            // dropped, so no selection is drawn for it at startup.
            if (!selectedDate.HasValue || !SelectionHelper.CanSelectTimeSlot(selectedDate.Value, disabledDates, this.schedulerViewInfo.MinimumDateTime, this.schedulerViewInfo.MaximumDateTime, this.schedulerViewInfo.View, this.schedulerViewInfo.DaysView))
                selectedDate = null;

            this.selectionView = new SelectionView(this.schedulerViewInfo, this.visibleDates, selectedDate, this.timeSlotCount);
            this.currentTimeIndicatorView = new CurrentTimeIndicatorView(schedulerViewInfo, this.visibleDates, timeSlotCount);
            this.Add(this.selectionView);
            // Both overlays are input transparent, so taps reach the layers beneath them.
            this.selectionView.InputTransparent = true;

            // The indicator is only added when ShowCurrentTimeIndicator is on.
            this.AddCurrentTimeIndicatorView();
            this.currentTimeIndicatorView.InputTransparent = true;

            // Fills visibleTimeRegions now, because slot hit-testing passes it on with a
            // null-forgiving operator.
            this.UpdateVisibleTimeRegions();

            // With a custom cell selection background or template, a cell selection is pushed to
            // ZIndex -1, which places it behind the appointment layer.
            if (selectedDate != null && (this.schedulerViewInfo.CellSelectionView.Background != null || this.schedulerViewInfo.CellSelectionView.Template != null))
            {
                this.UpdateSelectionViewsZIndex(null);
            }
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Skips the update when it gets the same list instance, or when both the old and new lists
        /// are empty. Only the grid gets the new list; tap validation reads the field directly.
        /// </summary>
        internal void UpdateDisabledDatesChange(List<DateTime> disabledDates)
        {
            if (this.disabledDates == disabledDates || (this.disabledDates.Count == 0 && disabledDates.Count == 0))
                return;
            this.disabledDates = disabledDates;
            this.dayView?.UpdateDisabledDatesChange(disabledDates);
        }

        /// <summary>
        /// Regions are recomputed after the grid has its new dates, so the regions pushed to the
        /// grid match its columns.
        /// </summary>
        internal void UpdateVisibleDatesChange(List<DateTime> visibleDates, bool isCurrentView = false)
        {
            if (this.visibleDates == visibleDates) return;
            this.visibleDates = visibleDates;
            this.dayView?.UpdateVisibleDatesChange(visibleDates, isCurrentView);
            this.dayAppointmentsView?.UpdateVisibleDatesChange(visibleDates);
            this.UpdateVisibleTimeRegions();
            this.selectionView?.UpdateVisibleDates(this.visibleDates);
            this.currentTimeIndicatorView?.UpdateVisibleDates(this.visibleDates);
        }

        /// <summary>
        /// The appointment selection is cleared first, so highlight rectangles from the old
        /// appointment layout are not left on screen.
        /// </summary>
        internal void UpdateVisibleAppointments(List<SchedulerAppointment> appointments)
        {
            this.selectionView?.ClearAppointmentSelection();
            this.dayAppointmentsView?.UpdateVisibleAppointments(appointments);
        }

        /// <summary>
        /// Disabling the layout while the busy indicator shows blocks all taps.
        /// </summary>
        internal void UpdateLayoutInteraction(bool showBusyIndicator)
        {
            this.IsEnabled = !showBusyIndicator;
        }

        /// <summary>
        /// If the indicator is not a child, AddCurrentTimeIndicatorView checks
        /// ShowCurrentTimeIndicator again and adds the indicator if it is on. Otherwise the
        /// indicator's position is refreshed in place.
        /// </summary>
        internal void UpdateCurrentTimeIndicator()
        {
            if (!this.Contains(this.currentTimeIndicatorView))
            {
                this.AddCurrentTimeIndicatorView();
                return;
            }

            this.currentTimeIndicatorView?.UpdateCurrentTimeIndicator();
        }

        /// <summary>
        /// Refreshes the indicator's position without adding or removing it.
        /// </summary>
        internal void UpdateTodayTimer()
        {
            this.currentTimeIndicatorView?.UpdateCurrentTimeIndicator();
        }

        /// <summary>
        /// Uses the same check as the constructor, so a disabled or out-of-range date clears the
        /// selection instead of being drawn.
        /// </summary>
        internal void UpdateSelection(DateTime? selectedDate)
        {
            if (selectedDate != null && !SelectionHelper.CanSelectTimeSlot(selectedDate.Value, disabledDates, schedulerViewInfo.MinimumDateTime, schedulerViewInfo.MaximumDateTime, schedulerViewInfo.View, schedulerViewInfo.DaysView))
                selectedDate = null;
            this.selectionView?.UpdateSelection(selectedDate);
        }
        /// <summary>
        /// Only the appointments view uses the offset. An equal value returns early to avoid
        /// redundant work.
        /// </summary>
        internal void SetScrollOffset(double newOffset)
        {
            if (scrollYPosition == newOffset)
                return;
            scrollYPosition = newOffset;
            this.dayAppointmentsView?.SetScrollOffset(newOffset);
        }

        internal void InvalidateAppointmentsDraw()
        {
            this.dayAppointmentsView?.InvalidateViewMeasure();
        }

        internal void InvalidateTimeRegionViewMeasure()
        {
            this.dayView?.InvalidateTemplateMeasure();
        }

        /// <summary>
        /// Redrawing the grid also clears any cell or appointment selection.
        /// </summary>
        internal void InvalidateDrawView()
        {
            this.dayView?.InvalidateDrawable();
            this.selectionView?.UpdateSelection(null);
        }

        internal void InvalidateLayout()
        {
            this.UpdateVisibleTimeRegions();
            SchedulerViewHelper.InvalidateMeasure(this);
        }

        /// <summary>
        /// Reads the slot count from the DaysView settings again and passes it to all four
        /// children, but only when it has changed.
        /// </summary>
        internal void UpdateTimeSlotCount()
        {
            var timeSlot = SchedulerViewHelper.GetHorizontalLinesCount(schedulerViewInfo.DaysView, schedulerViewInfo.View);
            if (this.timeSlotCount == timeSlot)
                return;
            this.timeSlotCount = timeSlot;
            this.dayView?.UpdateTimeSlotCount(timeSlot);
            this.dayAppointmentsView?.UpdateTimeSlotCount(timeSlot);
            this.selectionView?.UpdateTimeSlotCount(timeSlot);
            this.currentTimeIndicatorView?.UpdateTimeSlotCount(timeSlot);
        }

        /// <summary>
        /// Appointments take priority over cells. In left-to-right layout the appointment layer
        /// starts after the ruler, so the ruler width is subtracted first. For example, a ruler of
        /// 50 and a tap at X 120 give an X of 70 inside the layer. In right-to-left layout the
        /// layer starts at 0, so X is used as is.
        /// </summary>
        internal void OnInteractionEvent(Point interactionPoint, bool isTapped, int tapCount = 1)
        {
            var timeRulerSize = (float)this.schedulerViewInfo.DaysView.TimeRulerWidth;
            var isRTLLayout = schedulerViewInfo.IsRTLLayout;
            SchedulerAppointment? appointment = null;

            var appointmentRects = dayAppointmentsView?.GetSelectedAppointmentViewRect(new Point(isRTLLayout ? interactionPoint.X - 0 : interactionPoint.X - timeRulerSize, interactionPoint.Y), out appointment);

            // Raises the selection view above the appointments when one was hit; otherwise it goes
            // behind them.
            if (this.schedulerViewInfo.CellSelectionView.Background != null || this.schedulerViewInfo.CellSelectionView.Template != null)
            {
                this.UpdateSelectionViewsZIndex(appointment);
            }

            if (appointment != null && appointmentRects != null && appointmentRects.Count > 0)
            {
                var selectionColor = SchedulerViewHelper.BrushToColorConverter(schedulerViewInfo.SelectedAppointmentBackground);
                // All-day selection is cleared so only one selection shows across the view.
                this.dayViewInteraction.ClearAllDayAppointmentSelection();

                this.schedulerViewInfo.TriggerSchedulerInteractionEvent(isTapped, tapCount, null, SchedulerElement.Appointment, new List<object>() { appointment });

                if (isTapped)
                {
                    // Only a tap moves the highlight. A long press only raises the event. The
                    // color is SelectedAppointmentBackground if it is set; otherwise it is derived
                    // from the appointment's own background.
                    this.selectionView?.UpdateSelection(null, appointmentRects, schedulerViewInfo.SelectedAppointmentBackground != null ? selectionColor : SelectionHelper.GetAppointmentSelectionColor(appointment.Background));
                }
            }
            else
            {
                // Slot height depends on the current height and slot count when no fixed
                // TimeIntervalHeight is set.
                var timeIntervalSize = SchedulerViewHelper.GetTimeIntervalSize(this.schedulerViewInfo.DaysView.TimeIntervalHeight, this.schedulerViewInfo.View, base.Height, timeSlotCount);
                var timeRulerWidth = this.schedulerViewInfo.DaysView.TimeRulerWidth;

                var selectedDate = SelectionHelper.GetDayViewSelectedDate(interactionPoint, this.schedulerViewInfo.DaysView, this.visibleDates, this.visibleTimeRegions!, base.Width, timeIntervalSize, schedulerViewInfo.IsRTLLayout, timeRulerWidth);
                // A point outside any slot, or on a disabled or out-of-range slot, is ignored
                // silently with no event.
                if (selectedDate == null || !SelectionHelper.CanSelectTimeSlot(selectedDate.Value, this.disabledDates, schedulerViewInfo.MinimumDateTime, schedulerViewInfo.MaximumDateTime, schedulerViewInfo.View, this.schedulerViewInfo.DaysView))
                    return;
                // While an appointment is being dragged, cell taps raise no event and leave the
                // selection unchanged.
                if (AppointmentsViewHelper.IsAppointmentDragging(this.schedulerViewInfo.DragAndDropController))
                {
                    return;
                }

                this.dayViewInteraction.ClearAllDayAppointmentSelection();

                this.schedulerViewInfo.TriggerSchedulerInteractionEvent(isTapped, tapCount, selectedDate, SchedulerElement.SchedulerCell);

                if (isTapped)
                {
                    this.UpdateSelection(selectedDate);
                }
            }
        }

        /// <summary>
        /// For each child, its template views are removed first. Then the child is removed from
        /// this layout. Its handler is disconnected only if a platform view exists.
        /// </summary>
        internal void RemoveHandler()
        {
            if (this.dayView != null)
            {
                this.dayView.RemoveTimeRegionTemplateViews();
                this.Remove(this.dayView);
                if (this.dayView.Handler != null && this.dayView.Handler.PlatformView != null)
                {
                    this.dayView.Handler.DisconnectHandler();
                }
            }
            if (this.dayAppointmentsView != null)
            {
                this.dayAppointmentsView.RemoveTemplateViews();
                this.Remove(this.dayAppointmentsView);
                if (this.dayAppointmentsView.Handler != null && this.dayAppointmentsView.Handler.PlatformView != null)
                {
                    this.dayAppointmentsView.Handler.DisconnectHandler();
                }
            }
            if (this.selectionView != null)
            {
                this.Remove(this.selectionView);
                if (this.selectionView.Handler != null && this.selectionView.Handler.PlatformView != null)
                {
                    this.selectionView.Handler.DisconnectHandler();
                }
            }
            if (this.currentTimeIndicatorView != null)
            {
                this.Remove(this.currentTimeIndicatorView);
                if (this.currentTimeIndicatorView.Handler != null && this.currentTimeIndicatorView.Handler.PlatformView != null)
                {
                    this.currentTimeIndicatorView.Handler.DisconnectHandler();
                }
            }
        }

        /// <summary>
        /// The count is taken before recomputing. This way the grid is also redrawn when regions go
        /// from some to none, which clears the stale ones. Templated regions need a remeasure;
        /// drawn regions only need a redraw.
        /// </summary>
        internal void UpdateTimeRegions()
        {
            int? timeRegionViewCount = visibleTimeRegions?.Count;
            this.UpdateVisibleTimeRegions();

            if ((timeRegionViewCount != null && timeRegionViewCount.Value > 0) ||  (visibleTimeRegions != null && visibleTimeRegions.Count > 0))
            {
                if (schedulerViewInfo.DaysView.TimeRegionTemplate == null)
                {
                    this.dayView?.InvalidateDrawable();
                }
                else
                {
                    this.dayView?.InvalidateTemplateMeasure();
                }
            }
        }

        internal void UpdateViewPortHeight(double height)
        {
            viewPortHeight = height;
        }

        /// <summary>
        /// Returns the list from the last call to UpdateVisibleTimeRegions, which the constructor
        /// makes.
        /// </summary>
        internal List<SchedulerTimeRegion> GetVisibleTimeRegions()
        {
            return visibleTimeRegions!;
        }

        /// <summary>
        /// Selects an appointment from code. The event is raised with isTapped false and tapCount
        /// 0, and all-day selection is left alone. Returns false, without changing anything, when
        /// the appointments view cannot select the appointment.
        /// </summary>
        internal bool UpdateAppointmentSelection(SchedulerAppointment appointment)
        {
            List<Rect>? rectList;
            if (dayAppointmentsView!=null && this.dayAppointmentsView.CanSelectAppointment(appointment, out rectList))
            {
                var selectionColor = SchedulerViewHelper.BrushToColorConverter(schedulerViewInfo.SelectedAppointmentBackground);
                this.schedulerViewInfo.TriggerSchedulerInteractionEvent(false, 0, null, SchedulerElement.Appointment, new List<object>() { appointment });
                this.selectionView?.UpdateSelection(null, rectList, schedulerViewInfo.SelectedAppointmentBackground != null ? selectionColor : SelectionHelper.GetAppointmentSelectionColor(appointment.Background));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies the same ruler offset as OnInteractionEvent, so callers pass coordinates of this
        /// layout.
        /// </summary>
        internal List<Rect>? GetAppointmentViewRects(Point point, out SchedulerAppointment? appointment)
        {
            appointment = null;
            return this.dayAppointmentsView?.GetSelectedAppointmentViewRect(new Point(schedulerViewInfo.IsRTLLayout ? point.X : point.X - schedulerViewInfo.DaysView.TimeRulerWidth, point.Y), out appointment);
        }

        /// <summary>
        /// Maps a dragged appointment's new top edge to a time. The top is clamped to 0.
        /// GetDayViewSelectedDate finds the slot, then the fraction within that slot is added as
        /// minutes. For example, with a 60-pixel slot, a 30-minute interval and a top of 150: 150 %
        /// 60 = 30, and 30/60 × 30 = 15 minutes. Returns DateTime.MinValue when no slot is found.
        /// </summary>
        internal DateTime GetPositionToDateTime(Rect appViewRect, Point dragStartPoint, Point draggingPoint)
        {
            var timeIntervalSize = SchedulerViewHelper.GetTimeIntervalSize(this.schedulerViewInfo.DaysView.TimeIntervalHeight, this.schedulerViewInfo.View, base.Height, timeSlotCount);
            var top = Math.Max(0, appViewRect.Top + draggingPoint.Y - dragStartPoint.Y);
            var slotDate = SelectionHelper.GetDayViewSelectedDate(new Point(draggingPoint.X, top), this.schedulerViewInfo.DaysView, this.visibleDates, this.visibleTimeRegions, base.Width, timeIntervalSize, schedulerViewInfo.IsRTLLayout, this.schedulerViewInfo.DaysView.TimeRulerWidth);
            return slotDate == null ? DateTime.MinValue : slotDate.Value.AddMinutes(Math.Round(top % timeIntervalSize / timeIntervalSize * SchedulerViewHelper.GetTimeInterval(this.schedulerViewInfo.DaysView)));
        }
        #endregion

        #region Override methods

        internal override Size LayoutArrangeChildren(Rect bounds)
        {
            var height = bounds.Height;
            // A fixed TimeIntervalHeight overrides the bounds. For example, 24 slots × 50 gives a
            // content height of 1200, which can exceed the viewport when scrolled.
            if (this.schedulerViewInfo.DaysView.TimeIntervalHeight != -1)
            {
                height = this.timeSlotCount * SchedulerViewHelper.GetTimeIntervalSize(this.schedulerViewInfo.DaysView.TimeIntervalHeight, this.schedulerViewInfo.View, 0, 0);
            }
            var rulerSize = schedulerViewInfo.DaysView.TimeRulerWidth;
            var timeSlotStart =schedulerViewInfo.IsRTLLayout ? 0 : rulerSize;
            foreach (var child in this.Children)
            {
                // The grid and indicator span the full width, including the ruler area. The other
                // layers start after the ruler in left-to-right layout, or at 0 in right-to-left,
                // and are narrower by the ruler width.
                if ((child == dayView || child == currentTimeIndicatorView))
                {
                    child.Arrange(new Rect(0, 0,
                    bounds.Width, height));
                }
                else
                {
                    child.Arrange(new Rect(timeSlotStart, 0,
                    bounds.Width - rulerSize, height));
                }
            }

            return bounds.Size;
        }

        internal override Size LayoutMeasure(double widthConstraint, double heightConstraint)
        {
            // Infinite constraints become 0, so the returned size is always finite.
            var width = double.IsFinite(widthConstraint) ? widthConstraint : 0;
            var height = double.IsFinite(heightConstraint) ? heightConstraint : 0;

            if (this.schedulerViewInfo.DaysView.TimeIntervalHeight != -1)
            {
                height = this.timeSlotCount * SchedulerViewHelper.GetTimeIntervalSize(this.schedulerViewInfo.DaysView.TimeIntervalHeight, this.schedulerViewInfo.View, 0, 0);
            }
            else if (!double.IsFinite(heightConstraint))
            {
                // Inside an unbounded scroll container, the viewport height given through
                // UpdateViewPortHeight sets the height.
                height = viewPortHeight;
            }

            // With zero width the ruler is not subtracted, so children are never measured with a
            // negative width.
            var rulerSize = width > 0 ? this.schedulerViewInfo.DaysView.TimeRulerWidth : 0;
            foreach (var child in this.Children)
            {
                if ((child == dayView || child == currentTimeIndicatorView))
                {
                    child.Measure(width, height);
                }
                else
                {
                    child.Measure(width - rulerSize, height);
                }
            }

            return new Size(width, height);
        }

        protected override ILayoutManager CreateLayoutManager()
        {
            return new SchedulerLayoutManager(this);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Scrolls so the focused accessibility node's top and height are in view.
        /// </summary>
        private void ScrollToCore(SemanticsNode node)
        {
            scrollTo.ScrollTo(node.Bounds.Top, node.Bounds.Height);
        }

        private void OnSemanticsNodeClick(SemanticsNode node)
        {
            // Moving one pixel inside the node's corner keeps the hit-test off the slot boundary.
            OnDayViewSemanticsTapped(new Point(node.Bounds.Left + 1, node.Bounds.Top + 1));
        }

        private void OnAppointmentSemanticsNodeClick(SemanticsNode node, bool isDayView = false)
        {
            var timeRuler = schedulerViewInfo.DaysView.TimeRulerWidth;
            // Adds the ruler width back to layer-relative bounds. In left-to-right layout,
            // OnInteractionEvent subtracts it again for the appointment hit-test.
            var position = new Point(node.Bounds.Left + timeRuler + 1, node.Bounds.Top + 1);

            if (isDayView)
            {
                OnDayViewSemanticsTapped(position);
            }
            else
            {
                OnInteractionEvent(position, true);
            }
        }

        /// <summary>
        /// Follows the cell branch of OnInteractionEvent, but always as a single tap with no drag
        /// check.
        /// </summary>
        private void OnDayViewSemanticsTapped(Point interactionPoint)
        {
            var timeIntervalSize = SchedulerViewHelper.GetTimeIntervalSize(schedulerViewInfo.DaysView.TimeIntervalHeight, schedulerViewInfo.View, base.Height, timeSlotCount);
            var timeRulerWidth = schedulerViewInfo.DaysView.TimeRulerWidth;

            var selectedDate = SelectionHelper.GetDayViewSelectedDate(interactionPoint, this.schedulerViewInfo.DaysView, this.visibleDates, this.visibleTimeRegions!, base.Width, timeIntervalSize, this.schedulerViewInfo.IsRTLLayout, timeRulerWidth);
            if (selectedDate == null || !SelectionHelper.CanSelectTimeSlot(selectedDate.Value, this.disabledDates, schedulerViewInfo.MinimumDateTime, schedulerViewInfo.MaximumDateTime, schedulerViewInfo.View, this.schedulerViewInfo.DaysView))
            {
                return;
            }

            this.dayViewInteraction.ClearAllDayAppointmentSelection();

            this.schedulerViewInfo.TriggerSchedulerInteractionEvent(true, 1, selectedDate, SchedulerElement.SchedulerCell);

            this.UpdateSelection(selectedDate);
        }

        private void UpdateVisibleTimeRegions()
        {
            // The result is pushed to the grid as well, so drawing and hit-testing use the same
            // regions.
            this.visibleTimeRegions = TimeRegionHelper.GetVisbleTimeRegions(this.schedulerViewInfo.DaysView, this.visibleDates, this.schedulerViewInfo.FirstDayOfWeek);
            this.dayView?.UpdateVisibleTimeRegions(visibleTimeRegions);
        }

        private void AddCurrentTimeIndicatorView()
        {
            // Adds the indicator when the setting is on. When the setting is off and the indicator
            // is present, it is removed and its handler is disconnected.
            if (this.schedulerViewInfo.DaysView.ShowCurrentTimeIndicator && currentTimeIndicatorView != null)
                this.Add(currentTimeIndicatorView);
            else if (this.Contains(currentTimeIndicatorView))
            {
                Remove(this.currentTimeIndicatorView);
                if (currentTimeIndicatorView?.Handler != null && currentTimeIndicatorView?.Handler.PlatformView != null)
                {
                    this.currentTimeIndicatorView?.Handler.DisconnectHandler();
                }
            }
        }

        /// <summary>
        /// An appointment hit puts the selection view on top (Children.Count - 1). A cell hit puts
        /// it at -1, behind the appointment layer. When isHover is true the z-order is left
        /// unchanged.
        /// </summary>
        private void UpdateSelectionViewsZIndex(SchedulerAppointment? appointment, bool isHover = false)
        {
            if (appointment != null)
            {
                if (!isHover)
                {
                    this.selectionView!.ZIndex = this.Children.Count - 1;
                }
            }
            else if (!isHover)
            {
                this.selectionView!.ZIndex = -1;
            }
        }
        #endregion
    }
}
