/*
 * Implements the callback contracts that the scheduler's views, header, gesture, drag-and-drop,
 * resource and keyboard components call. Most members pass the call to one of the inner layouts
 * through null-conditional calls, raise a public event and then its command, or report scheduler
 * state. Commands run only when non-null and CanExecute accepts the arguments. Keyboard handling
 * moves SelectedDate by time slot, day or week and swipes to the next or previous view when the
 * move leaves the visible dates. Measure and arrange hand the work to the inner layout.
 */
using System.Collections.ObjectModel;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// The scheduler's side of the contracts its views, header and managers call (IHeader, IScheduler,
    /// IAppointmentViewInfo, IInteractionInfo, IReminderInfo, IResourceViewInfo, IDragAndDropInfo, ...).
    /// </summary>
    public partial class SfScheduler
    {
        #region IHeader

        void IHeader.Forward()
        {
            // Nothing happens while the scroll layout has not been created.
            this.customScrollLayout?.MoveToNextViewDates();
        }

        void IHeader.Backward()
        {
            this.customScrollLayout?.MoveToPreviousViewDates();
        }

        void IHeader.MoveToToday()
        {
            // DateTime.Now includes the time of day, not only today's date.
            this.DisplayDate = DateTime.Now;
        }

        void IHeader.AllowedViewsSelectionChanged(SchedulerViews selectedView)
        {
            // The conversion goes by name: Enum.Parse throws ArgumentException for a
            // SchedulerViews value with no SchedulerView of the same name.
            this.View = (SchedulerView)Enum.Parse(typeof(SchedulerView), selectedView.ToString());
        }

        void IHeader.OpenAllowedViews()
        {
        }

        void IHeader.AddAllowedViewsDropDown()
        {
        }

        void IHeader.UpdateAllowedViewDropDown()
        {
            // The header layout rebuilds its list of allowed views.
            this.headerLayout?.UpdateAllowedViews();
        }

        void IHeader.AddCalendarViewDropDown()
        {
        }

        void IHeader.CloseCalendarView()
        {
        }

        void IHeader.OpenCalendarView()
        {
        }

        void IHeader.CalendarViewDateChanged()
        {
        }

        void IHeader.UpdateHeaderDisplayDate(DateTime date)
        {
            // The header's calendar drop-down, when present, moves its selection to the given
            // date.
            this.calendarViewDropDown?.UpdateCalendarSelectedDate(date);
        }

        #endregion

        #region ISchedulerTouchGesture

        /// <summary>
        /// Handlers of the Tapped event run before the command.
        /// </summary>
        void ISchedulerTouchGesture.OnTappedCallBack(SchedulerTappedEventArgs tappedEventArgs, bool isAgendaDayHeader)
        {
            this.Tapped?.Invoke(this, tappedEventArgs);
            if (((IAppointmentViewInfo)this).CanRaiseTapCommand())
            {
                ((IAppointmentViewInfo)this).TriggerTapCommand(tappedEventArgs);
            }

            // A tap on an agenda day header with a date switches to the Day view of that date, but
            // only when AllowViewNavigation is true.
            if (isAgendaDayHeader && tappedEventArgs.Date != null && this.AllowViewNavigation)
            {
                // DisplayDate is set before View, so the Day view opens on the tapped date.
                this.DisplayDate = tappedEventArgs.Date.Value;
                this.View = SchedulerView.Day;
            }
        }

        void ISchedulerTouchGesture.OnDoubleTappedCallBack(SchedulerDoubleTappedEventArgs doubleTappedEventArgs)
        {
            // As with a tap, the event comes before the command.
            this.DoubleTapped?.Invoke(this, doubleTappedEventArgs);
            if (((IAppointmentViewInfo)this).CanRaiseDoubleTapCommand())
            {
                ((IAppointmentViewInfo)this).TriggerDoubleTapCommand(doubleTappedEventArgs);
            }
        }

        void ISchedulerTouchGesture.OnLongPressedCallBack(SchedulerLongPressedEventArgs longPressEventArgs)
        {
            // The long-press event is raised, then the command runs when one is set.
            this.LongPressed?.Invoke(this, longPressEventArgs);
            if (((IAppointmentViewInfo)this).CanRaiseLongPressCommand())
            {
                ((IAppointmentViewInfo)this).TriggerLongPressCommand(longPressEventArgs);
            }
        }

        void ISchedulerTouchGesture.OnDaysViewScrolled(double scrollOffset, DateTime visibleDate)
        {
        }

        #endregion

        #region IScheduler

        void IScheduler.UpdateVisibleAppointment()
        {
            // While suspended the visible list is left as it is; turning the suspension off calls
            // this again.
            if (this.SuspendAppointmentUpdate)
            {
                return;
            }

            // With no visible dates the result is an empty list, and no appointments are searched.
            this.VisibleAppointments = this.visibleDates.Count == 0 ? new List<SchedulerAppointment>() : ((ISchedulerViewInfo)this).GetVisibleAppointments(this.visibleDates);
        }

        bool IScheduler.IsSelectableDayPredicate(DateTime date)
        {
            // Without a predicate, every day is selectable.
            return this.SelectableDayPredicate == null || this.SelectableDayPredicate(date);
        }

        #endregion

        #region ISchedulerViewInfo

        List<SchedulerAppointment> ISchedulerViewInfo.GetVisibleAppointments(List<DateTime> visibleDates)
        {
            // Returns an empty list without calling the helper when no dates are given.
            if (visibleDates.Count == 0)
            {
                return new List<SchedulerAppointment>();
            }

            // The first and last entries of the list are the bounds of the range searched.
            return AppointmentHelper.GetVisibleAppointments(visibleDates[0], visibleDates[visibleDates.Count - 1], this.appointments, this.TimeZone, this.FirstDayOfWeek);
        }

        void ISchedulerViewInfo.UpdateWeekNumberView()
        {
            this.headerLayout?.UpdateWeekNumberView();
        }

        void ISchedulerViewInfo.UpdateTimeSlotSelection(Point tapPoint, bool isTapped, int tapCount, bool isAllday)
        {
            // The tap point, tap count and all-day flag are passed unchanged to the scroll layout.
            this.customScrollLayout?.UpdateSelection(tapPoint, isTapped, tapCount, isAllday);
        }

        #endregion

        #region IAgendaViewInfo

        List<SchedulerAppointment> IAgendaViewInfo.GetVisibleAppointments(DateTime startDate, DateTime endDate)
        {
            // The agenda view asks for any range it needs; it is searched like the visible dates.
            return AppointmentHelper.GetVisibleAppointments(startDate, endDate, this.appointments, this.TimeZone, this.FirstDayOfWeek);
        }

        void IAgendaViewInfo.UpdateAgendaHeader(DateTime dateTime)
        {
            // The header recomputes its text itself; the date argument is not passed on.
            this.headerLayout?.UpdateHeaderText();
        }

        #endregion

        #region IAppointmentViewInfo

        void IAppointmentViewInfo.StartBusyIndicator(LayoutOptions? verticalOption, bool showIndicator)
        {
            // While isBusy is true, CanHighlightView returns false, and the layout's interaction
            // is updated to match.
            this.isBusy = true;
            this.layout?.UpdateLayoutInteraction(true);
            // The indicator is created and added only once; calling again while it exists changes
            // only the busy state.
            if (this.schedulerBusyIndicator == null)
            {
                // Without a given vertical option, the indicator is centred.
                this.schedulerBusyIndicator = new SchedulerBusyIndicatorLayout(this.BusyIndicatorTemplate) { VerticalOptions = verticalOption ?? LayoutOptions.Center };
                this.layout?.Add(this.schedulerBusyIndicator);
            }
        }

        void IAppointmentViewInfo.StopBusyIndicator()
        {
            this.isBusy = false;
            this.layout?.UpdateLayoutInteraction(false);
            // The indicator is removed and set to null, so the next start builds a new one from
            // the current template.
            if (this.schedulerBusyIndicator != null)
            {
                this.layout?.Remove(this.schedulerBusyIndicator);
                this.schedulerBusyIndicator = null;
            }
        }

        bool IAppointmentViewInfo.CanRaiseQueryAppointments()
        {
            // Here the command's CanExecute is asked with null, while TriggerQueryAppointments
            // asks it again with the real arguments.
            return this.QueryAppointments != null || (this.QueryAppointmentsCommand != null && this.QueryAppointmentsCommand.CanExecute(null));
        }

        bool IAppointmentViewInfo.CanRaiseTapCommand()
        {
            // Only checks that a command is set; CanExecute is checked when the command is
            // triggered.
            return this.TappedCommand != null;
        }

        bool IAppointmentViewInfo.CanRaiseDoubleTapCommand()
        {
            return this.DoubleTappedCommand != null;
        }

        bool IAppointmentViewInfo.CanRaiseLongPressCommand()
        {
            return this.LongPressedCommand != null;
        }

        bool IAppointmentViewInfo.CanRaiseSelectionChangedCommand()
        {
            return this.SelectionChangedCommand != null;
        }

        bool IAppointmentViewInfo.CanRaiseViewChangedCommand()
        {
            return this.ViewChangedCommand != null;
        }

        async Task IAppointmentViewInfo.TriggerQueryAppointments(DateTime date)
        {
            // The arguments carry the scheduler's current visible dates as adjusted for the view,
            // not the date passed in.
            var args = new SchedulerQueryAppointmentsEventArgs() { VisibleDates = new ReadOnlyCollection<DateTime>(this.GetSchedulerVisibleDates(this.visibleDates, this.View)) };
            this.QueryAppointments?.Invoke(this, args);
            if (this.QueryAppointmentsCommand != null && this.QueryAppointmentsCommand.CanExecute(args))
            {
                this.QueryAppointmentsCommand.Execute(args);
            }

            // Nothing is awaited except a completed task, so the method finishes synchronously.
            await Task.CompletedTask;
        }

        void IAppointmentViewInfo.TriggerTapCommand(SchedulerTappedEventArgs tappedEventArgs)
        {
            if (this.TappedCommand != null && this.TappedCommand.CanExecute(tappedEventArgs))
            {
                this.TappedCommand.Execute(tappedEventArgs);
            }
        }

        void IAppointmentViewInfo.TriggerDoubleTapCommand(SchedulerDoubleTappedEventArgs doubleTappedEventArgs)
        {
            if (this.DoubleTappedCommand != null && this.DoubleTappedCommand.CanExecute(doubleTappedEventArgs))
            {
                this.DoubleTappedCommand.Execute(doubleTappedEventArgs);
            }
        }

        void IAppointmentViewInfo.TriggerLongPressCommand(SchedulerLongPressedEventArgs longPressedEventArgs)
        {
            if (this.LongPressedCommand != null && this.LongPressedCommand.CanExecute(longPressedEventArgs))
            {
                this.LongPressedCommand.Execute(longPressedEventArgs);
            }
        }

        void IAppointmentViewInfo.TriggerSelectionChangedCommand(SchedulerSelectionChangedEventArgs selectionchangedEventArgs)
        {
            if (this.SelectionChangedCommand != null && this.SelectionChangedCommand.CanExecute(selectionchangedEventArgs))
            {
                this.SelectionChangedCommand.Execute(selectionchangedEventArgs);
            }
        }

        void IAppointmentViewInfo.TriggerViewChangedCommand(SchedulerViewChangedEventArgs viewChangedEventArgs)
        {
            // Unlike tap, double tap and long press, whose events are raised in the gesture
            // callbacks, the ViewChanged event is raised here.
            this.ViewChanged?.Invoke(this, viewChangedEventArgs);
            if (this.ViewChangedCommand != null && this.ViewChangedCommand.CanExecute(viewChangedEventArgs))
            {
                this.ViewChangedCommand.Execute(viewChangedEventArgs);
            }
        }

        List<SchedulerAppointment> IAppointmentViewInfo.GetAppointments()
        {
            // Returns the scheduler's own list, not a copy.
            return this.appointments;
        }

        void IAppointmentViewInfo.RemoveAppointment(SchedulerAppointment appointment)
        {
            // Only an IList source can be edited. The business object is removed when there is
            // one, otherwise the appointment, and the scheduler learns of it through the source's
            // collection-changed handler.
            if (this.AppointmentsSource is System.Collections.IList source)
            {
                source.Remove(appointment.DataItem ?? appointment);
            }
        }

        void IAppointmentViewInfo.AddChangedOcurrenceAppointment(SchedulerAppointment appointment, DateTime droppingTime, bool isAllDay)
        {
            // The series is looked up through the dragged occurrence's RecurrenceId.
            var parent = ((IAppointmentViewInfo)this).GetParentAppointment(appointment);
            // a changed occurrence is a SchedulerAppointment: a source of business objects cannot take it
            if (parent == null || parent.DataItem != null || this.AppointmentsSource is not System.Collections.IList source)
            {
                return;
            }

            // Example: a 09:00 to 10:30 occurrence dropped at 14:00 keeps its 90-minute duration
            // and becomes 14:00 to 15:30.
            var changedOccurrence = AppointmentHelper.CreateNewChangedOccurrence(appointment);
            var duration = appointment.ActualEndTime - appointment.ActualStartTime;
            changedOccurrence.IsAllDay = isAllDay;
            // A timed drop is converted using the occurrence's own time zones and the scheduler
            // TimeZone; an all-day drop is kept as it is.
            changedOccurrence.StartTime = isAllDay ? droppingTime : AppointmentHelper.ConvertTimeToSchedulerTimeZone(droppingTime, changedOccurrence.StartTimeZone, this.TimeZone);
            changedOccurrence.EndTime = isAllDay ? droppingTime.Add(duration) : AppointmentHelper.ConvertTimeToSchedulerTimeZone(droppingTime.Add(duration), changedOccurrence.EndTimeZone, this.TimeZone);
            changedOccurrence.RecurrenceId = parent.Id;
            parent.RecurrenceExceptionDates ??= new ObservableCollection<DateTime>();
            // The occurrence's original date is added to the series' exception dates so the
            // pattern stops producing it there, and the collection is created first when missing.
            parent.RecurrenceExceptionDates.Add(appointment.StartTime.Date);
            // The new item is added last, after its RecurrenceId and the parent's exception date
            // are set.
            source.Add(changedOccurrence);
        }

        SchedulerAppointment IAppointmentViewInfo.GetParentAppointment(SchedulerAppointment appointment)
        {
            // For an occurrence the parent is its RecurrenceId; a series looks up its own Id.
            var parentId = appointment.RecurrenceId ?? appointment.Id;
            // Only appointments with a non-empty recurrence rule count as parents. The
            // null-forgiving operator hides that the result is null when none matches.
            return this.appointments.FirstOrDefault(app => app.Id != null && app.Id.Equals(parentId) && !string.IsNullOrEmpty(app.RecurrenceRule))!;
        }

        #endregion

        #region IInteractionInfo

        void IInteractionInfo.TriggerSchedulerInteractionEvent(bool isTapped, int tapCount, DateTime? selectedDate, SchedulerElement element, List<object> appointments, bool isAgendaDayHeader, SchedulerResource? selectedResource, bool isKeyNavigation, int weekNumber)
        {
            // Appointments built from business objects are reported as those objects; an empty or
            // null list is reported as null.
            var appointmentList = appointments != null && appointments.Count > 0 ? new ReadOnlyCollection<object>(appointments.Select(app => app is SchedulerAppointment schedulerAppointment && schedulerAppointment.DataItem != null ? schedulerAppointment.DataItem : app).ToList()) : null;
            // A single tap is a tap, a tap with any other count is a double tap, and a press that
            // is not a tap is a long press.
            if (isTapped && tapCount == 1)
            {
                // Only a tapped cell with a date changes the selection, and keyboard navigation
                // does not.
                if (element == SchedulerElement.SchedulerCell && selectedDate != null && !isKeyNavigation)
                {
                    this.SelectTimeSlot(selectedDate, selectedResource);
                }

                ((ISchedulerTouchGesture)this).OnTappedCallBack(new SchedulerTappedEventArgs() { Appointments = appointmentList, Date = selectedDate, Element = element, Resource = selectedResource, WeekNumber = weekNumber }, isAgendaDayHeader);
            }
            else if (isTapped)
            {
                ((ISchedulerTouchGesture)this).OnDoubleTappedCallBack(new SchedulerDoubleTappedEventArgs() { Appointments = appointmentList, Date = selectedDate, Element = element, Resource = selectedResource, WeekNumber = weekNumber });
            }
            else
            {
                ((ISchedulerTouchGesture)this).OnLongPressedCallBack(new SchedulerLongPressedEventArgs() { Appointments = appointmentList, Date = selectedDate, Element = element, Resource = selectedResource, WeekNumber = weekNumber });
            }
        }

        bool IInteractionInfo.CanHighlightView()
        {
            // No view is highlighted while the busy indicator is shown.
            return !this.isBusy;
        }

        #endregion

        #region IReminderInfo

        void IReminderInfo.RaiseReminderAlertOpening(ReminderAlertOpeningEventArgs args)
        {
            // The event arguments are passed to handlers unchanged.
            this.ReminderAlertOpening?.Invoke(this, args);
        }

        #endregion

        #region IResourceViewInfo

        void IResourceViewInfo.UpdateResourceScrollChange(double verticalOffset, bool isHeaderScrolled)
        {
        }

        void IResourceViewInfo.UpdateResourceLayout(SchedulerView oldSchedulerView)
        {
            // The timeline resource header is added once, only when resources exist and the
            // resource view can be shown.
            if (this.ResourceView?.Resources != null && ResourceViewHelper.CanShowResourceView(this) && this.resourceHeaderControl == null)
            {
                this.AddTimelineResourceHeaderLayout();
            }
        }

        void IResourceViewInfo.UpdateResourceViewSettingsChanged(bool layoutChangeRequired, bool timeSlotsChangeRequired, bool isCollectionChanged)
        {
            // Only a change to the resource collection rebuilds the visible appointments; the
            // layout and time-slot flags are not used here.
            if (isCollectionChanged)
            {
                ((IScheduler)this).UpdateVisibleAppointment();
            }
        }

        void IResourceViewInfo.UpdateResourceHeightInfo(Dictionary<object, double> resourceHeightInfo, Dictionary<object, int> resourceAppointmentsCountInfo, bool isLayoutRequired)
        {
            // The given dictionaries are stored as they are, not copied.
            this.resourceHeightInfo = resourceHeightInfo;
            this.resourceAppointmentCountInfo = resourceAppointmentsCountInfo;
        }

        void IResourceViewInfo.UpdateParent(SchedulerResource schedulerResource)
        {
            // Each resource gets the scheduler's ResourceView as its parent.
            schedulerResource.Parent = this.ResourceView;
        }

        #endregion

        #region IDragAndDropInfo

        void IDragAndDropInfo.RaiseAppointmentDragStartingEvent(AppointmentDragStartingEventArgs dragStartingEventArgs)
        {
            // The drag-and-drop handlers raise the matching public events with the arguments
            // given.
            this.AppointmentDragStarting?.Invoke(this, dragStartingEventArgs);
        }

        void IDragAndDropInfo.RaiseAppointmentDragOverEvent(AppointmentDragOverEventArgs dragOverEventArgs)
        {
            this.AppointmentDragOver?.Invoke(this, dragOverEventArgs);
        }

        void IDragAndDropInfo.RaiseAppointmentDropEvent(AppointmentDropEventArgs dropEventArgs)
        {
            this.AppointmentDrop?.Invoke(this, dropEventArgs);
        }

        void IDragAndDropInfo.UpdateScrollOnDrag(AutoScrollPosition autoScrollPosition)
        {
        }

        double IDragAndDropInfo.GetAllDayHeight(bool isAllDayAppDragged)
        {
            // No all-day area height is reported, whichever appointment is dragged.
            return 0;
        }

        List<DateTime> IDragAndDropInfo.GetDisabledDates()
        {
            // The disabled dates come from the current visible dates.
            return this.GetDisabledDates(this.visibleDates);
        }

        AutoScrollPosition IDragAndDropInfo.GetAutoScrollPosition(AppointmentViewInfo appViewInfo, Point dragStartPoint, Point draggingPoint)
        {
            // No auto-scroll position is reported, whatever the points.
            return AutoScrollPosition.None;
        }

        DateTime IDragAndDropInfo.GetPositionToDateTime(Rect appViewRect, Point dragStartPoint, Point draggingPoint)
        {
            // Without a scroll layout the result is DateTime.MinValue.
            return this.customScrollLayout?.GetPositionToDateTime(appViewRect, dragStartPoint, draggingPoint) ?? DateTime.MinValue;
        }

        /// <summary>
        /// Gets the resource of the timeline resource row at the point (null without resource rows).
        /// </summary>
        internal SchedulerResource? GetPositionToResource(Point point)
        {
            return this.customScrollLayout?.GetPositionToResource(point);
        }

        void IDragAndDropInfo.AddDraggableAppointmentView(DragAppointmentView popupView)
        {
            // The drag preview view is added to the scheduler's root layout.
            this.layout?.Add(popupView);
        }

        void IDragAndDropInfo.RemoveDraggableAppointmentView(DragAppointmentView popupView)
        {
            // The drag preview view is taken out of the root layout.
            this.layout?.Remove(popupView);
        }

        #endregion

        #region ISchedulerKeyListener

        void ISchedulerKeyListener.SwipeOnKeyNavigation(KeyEventArgs args, DateTime selectedDateTime)
        {
            // A date after the last visible date moves to the next view, one before the first
            // moves to the previous view, and a date inside the range changes nothing.
            if (selectedDateTime > this.visibleDates.LastOrDefault())
            {
                this.Forward();
            }
            else if (selectedDateTime < this.visibleDates.FirstOrDefault())
            {
                this.Backward();
            }
        }

        void ISchedulerKeyListener.ProcessKeyDown(KeyEventArgs args)
        {
            // Month and timeline views have their own stepping rules.
            if (this.View == SchedulerView.Month || SchedulerViewHelper.IsTimelineView(this.View))
            {
                this.ProcessMonthOrTimelineKeyDown(args);
                return;
            }

            // Only the four arrow keys in vertical time-slot views are handled.
            if (!SchedulerViewHelper.IsVerticalTimeSlotView(this.View) || this.visibleDates.Count == 0 || args.Key is not (KeyboardKey.Up or KeyboardKey.Down or KeyboardKey.Left or KeyboardKey.Right))
            {
                return;
            }

            // Up and down move the selected time slot within its day, left and right to the previous or next visible date (and view).
            var selectedDate = this.SelectedDate;
            // When the selection is empty or outside the visible dates, StartHour on the first
            // visible date is selected. For example, with StartHour 9 that is 09:00.
            var index = selectedDate == null ? -1 : this.visibleDates.FindIndex(date => date.Date == selectedDate.Value.Date);
            var date = this.visibleDates[0].Date.AddHours(this.DaysView.StartHour);
            if (index >= 0)
            {
                var isForward = args.Key is KeyboardKey.Down or KeyboardKey.Right;
                var nextIndex = index + (isForward ? 1 : -1);
                var timeOfDay = selectedDate!.Value.TimeOfDay;
                if (args.Key is KeyboardKey.Up or KeyboardKey.Down)
                {
                    // Up and Down move by one time interval and never wrap. With a 30-minute
                    // interval and StartHour 9, Up from 09:00 gives 08:30, which is refused.
                    date = selectedDate.Value.AddMinutes(isForward ? SchedulerViewHelper.GetTimeInterval(this.DaysView) : -SchedulerViewHelper.GetTimeInterval(this.DaysView));
                    if (date.Date != selectedDate.Value.Date || date.TimeOfDay.TotalHours < this.DaysView.StartHour || date.TimeOfDay.TotalHours >= this.DaysView.EndHour)
                    {
                        return;
                    }
                }
                else if (nextIndex >= 0 && nextIndex < this.visibleDates.Count)
                {
                    // Left and Right keep the time of day on the neighbouring visible date.
                    date = this.visibleDates[nextIndex].Date.Add(timeOfDay);
                }
                else
                {
                    // Past the edge, the view is swiped with a date one day beyond it. The view
                    // changed only if a new visible-dates list was assigned, so the reference is
                    // compared.
                    var previousVisibleDates = this.visibleDates;
                    ((ISchedulerKeyListener)this).SwipeOnKeyNavigation(args, isForward ? previousVisibleDates[previousVisibleDates.Count - 1].AddDays(1) : previousVisibleDates[0].AddDays(-1));
                    if (this.visibleDates == previousVisibleDates || this.visibleDates.Count == 0)
                    {
                        return;
                    }

                    // In the new view, the first date is used going forward and the last going
                    // back, at the same time of day.
                    date = (isForward ? this.visibleDates[0] : this.visibleDates[this.visibleDates.Count - 1]).Date.Add(timeOfDay);
                }
            }

            // The key is marked handled only when the new slot is accepted.
            if (SelectionHelper.CanSelectTimeSlot(date, this.GetDisabledDates(this.visibleDates), this.MinimumDateTime, this.MaximumDateTime, this.View, this.DaysView))
            {
                this.SelectedDate = date;
                args.Handled = true;
            }
        }

        /// <summary>
        /// Moves the selection of the month view (left and right by a day, up and down by a week) or of a timeline view (left
        /// and right by a time slot, from a day's last slot to the next visible day's first; by a day in the timeline month),
        /// into the next or previous view past its visible dates.
        /// </summary>
        private void ProcessMonthOrTimelineKeyDown(KeyEventArgs args)
        {
            // TimelineMonth is counted as a month here, so it moves whole days with no time of
            // day.
            var isMonth = this.View is SchedulerView.Month or SchedulerView.TimelineMonth;
            // Up and Down are handled only in the month view; timeline views use Left and Right.
            if (this.visibleDates.Count == 0 || !(args.Key is KeyboardKey.Left or KeyboardKey.Right || (this.View == SchedulerView.Month && args.Key is KeyboardKey.Up or KeyboardKey.Down)))
            {
                return;
            }

            var isForward = args.Key is KeyboardKey.Down or KeyboardKey.Right;
            var timeline = this.TimelineView;
            var interval = SchedulerViewHelper.GetTimeInterval(timeline);
            var selectedDate = this.SelectedDate;
            var index = selectedDate == null ? -1 : this.visibleDates.FindIndex(date => date.Date == selectedDate.Value.Date);
            // In a month view or with no selection, minutes start at StartHour; otherwise they are
            // the selected time plus or minus one interval.
            var minutes = isMonth || index < 0 ? timeline.StartHour * 60 : selectedDate!.Value.TimeOfDay.TotalMinutes + (isForward ? interval : -interval);
            // Example with StartHour 8, EndHour 18 and a 60-minute interval: Right from 17:00
            // gives 1080 minutes, so the day index moves to the next day. Left from 08:00 gives
            // 420, so it moves to the previous day.
            var dayIndex = index < 0 ? 0 : index + (isMonth ? (args.Key is KeyboardKey.Up or KeyboardKey.Down ? 7 : 1) * (isForward ? 1 : -1) : minutes >= timeline.EndHour * 60 ? 1 : minutes < timeline.StartHour * 60 ? -1 : 0);
            // The minutes wrap to match: 1080 becomes 480 (08:00), and 420 becomes 1080 minus 60,
            // which is 1020 (17:00).
            minutes = minutes >= timeline.EndHour * 60 ? timeline.StartHour * 60 : minutes < timeline.StartHour * 60 ? (timeline.EndHour * 60) - interval : minutes;
            if (isMonth && index < 0)
            {
                // With no selection in a month view holding MonthViewDatesCount dates, selection
                // starts on the first visible date in the same month as the entry at index 21.
                dayIndex = this.visibleDates.Count == SchedulerDateTimeHelper.MonthViewDatesCount ? this.visibleDates.FindIndex(date => date.Month == this.visibleDates[21].Month) : 0;
            }

            // Inside the range the visible date is used. Outside it, the date is found by offset
            // from the selected date, for example one week after it.
            var date = (dayIndex >= 0 && dayIndex < this.visibleDates.Count ? this.visibleDates[dayIndex] : this.visibleDates[index].AddDays(dayIndex - index)).Date;
            if (dayIndex < 0 || dayIndex >= this.visibleDates.Count)
            {
                // The reference comparison tells whether the swipe actually assigned new visible
                // dates.
                var previousVisibleDates = this.visibleDates;
                ((ISchedulerKeyListener)this).SwipeOnKeyNavigation(args, date);
                if (this.visibleDates == previousVisibleDates || this.visibleDates.Count == 0)
                {
                    return;
                }

                // A month keeps the computed date in its new view; a timeline takes the first or
                // last date of the new view, then adds the wrapped minutes below.
                date = isMonth ? date : (isForward ? this.visibleDates[0] : this.visibleDates[this.visibleDates.Count - 1]).Date;
            }

            date = isMonth ? date : date.AddMinutes(minutes);
            // For months, only the date part of MinimumDateTime is compared, so a minimum with a
            // time of day still allows its own day.
            if (SelectionHelper.CanSelectTimeSlot(date, this.GetDisabledDates(this.visibleDates), isMonth ? this.MinimumDateTime.Date : this.MinimumDateTime, this.MaximumDateTime, this.View, null))
            {
                this.SelectedDate = date;
                args.Handled = true;
            }
        }

        void ISchedulerKeyListener.RemoveHeaderButtonFocus()
        {
        }

        #endregion

        #region IThemeElement

        ResourceDictionary Themes.IParentThemeElement.GetThemeDictionary()
        {
            return new SfSchedulerStyles();
        }

        void Themes.IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
        {
        }

        void Themes.IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

        #endregion

        #region IContentView

        Size IContentView.CrossPlatformMeasure(double widthConstraint, double heightConstraint)
        {
            // An infinite constraint is replaced by the stored minimum width or height.
            var width = double.IsFinite(widthConstraint) ? widthConstraint : this.minWidth;
            var height = double.IsFinite(heightConstraint) ? heightConstraint : this.minHeight;
            this.availableSize = new Size(width, height);
            this.layout.Measure(width, height);
            // The available size is returned, not the inner layout's desired size.
            return this.availableSize;
        }

        Size IContentView.CrossPlatformArrange(Rect bounds)
        {
            // The inner layout is given the same bounds.
            this.layout.Arrange(bounds);
            return bounds.Size;
        }

        /// <inheritdoc/>
        protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
        {
            // Measuring goes through the cross-platform measure, which also stores the available
            // size.
            return ((IContentView)this).CrossPlatformMeasure(widthConstraint, heightConstraint);
        }

        /// <inheritdoc/>
        protected override Size ArrangeOverride(Rect bounds)
        {
            // Bounds are moved to the origin, because the inner layout is placed in the
            // scheduler's own coordinates.
            return ((IContentView)this).CrossPlatformArrange(new Rect(0, 0, bounds.Width, bounds.Height));
        }

        #endregion
    }
}
