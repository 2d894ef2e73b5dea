using System.Collections.Specialized;
using System.ComponentModel;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// The scheduler's view side: its root layout, header and view layout, the visible dates of the view, and the
    /// property changes of the scheduler and of its settings objects that reach them.
    /// </summary>
    public partial class SfScheduler
    {
        #region Fields

        /// <summary>
        /// The root layout: the header above the view layout.
        /// </summary>
        private SchedulerVerticalStackLayout layout;

        /// <summary>
        /// The layout that holds the current view and makes its visible dates.
        /// </summary>
        private CustomScrollLayout? customScrollLayout;

        /// <summary>
        /// The header: title, navigation arrows, week number and view buttons.
        /// </summary>
        private HeaderLayout? headerLayout;

        /// <summary>
        /// The agenda view layout (made by the view layout for the agenda view).
        /// </summary>
        internal AgendaScrollView? agendaScrollView;

        /// <summary>
        /// The resource of the selected time slot (of a timeline resource row), and the one before it.
        /// </summary>
        private SchedulerResource? selectedResource, previousSelectedResource;

        /// <summary>
        /// The vertical month view header (part of the vertical month view, not made here).
        /// </summary>
        private MonthViewHeader? verticalMonthViewHeader;

        /// <summary>
        /// The date picker of the header (not made here).
        /// </summary>
        private CalendarViewDropDown? calendarViewDropDown;

        /// <summary>
        /// The view picker of the header (not made here).
        /// </summary>
        private AllowedViewDropDown? allowedViewDropDown;

        /// <summary>
        /// The busy indicator shown while appointments are loaded on demand.
        /// </summary>
        private View? schedulerBusyIndicator;

        /// <summary>
        /// The resource header of the timeline views.
        /// </summary>
        private View? resourceHeaderControl;

        /// <summary>
        /// Makes the scheduler resources of <see cref="SchedulerResourceView.Resources"/>.
        /// </summary>
        private ResourceManager? resourceManager;

        /// <summary>
        /// The appointment drag and drop controller.
        /// </summary>
        private DragAndDropController? dragAndDropController;

        private Dictionary<object, double>? resourceHeightInfo;

        private Dictionary<object, int>? resourceAppointmentCountInfo;

        private bool isRTLLayout;

        /// <summary>
        /// Whether the display date is being set from the visible dates (so that it does not make them again).
        /// </summary>
        private bool isDisplayDateUpdating;

        #endregion

        #region Property Changed

        private static void OnViewChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfScheduler scheduler)
            {
                return;
            }

            // The scheduler is updated for the new view first. The view layout and the resource
            // layout then get the old view so they can switch away from it. The header text comes
            // last, because it shows the dates of the new view.
            scheduler.UpdateSchedulerView();
            scheduler.customScrollLayout?.UpdateView((SchedulerView)oldValue);
            ((IResourceViewInfo)scheduler).UpdateResourceLayout((SchedulerView)oldValue);
            scheduler.headerLayout?.UpdateHeaderText();
        }

        private static void OnAllowedViewsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfScheduler scheduler)
            {
                return;
            }

            scheduler.UpdateSchedulerView();
            // The view is updated first, so the header's view buttons are rebuilt against the
            // current view.
            scheduler.headerLayout?.UpdateAllowedViews();
        }

        private static void OnCalendarTypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfScheduler)?.headerLayout?.UpdateHeaderText();
        }

        private static void OnFirstDayOfWeekChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfScheduler)?.customScrollLayout?.UpdateVisibleDates();
        }

        private static void OnDisplayDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // SetDisplayDateFromView sets the flag while the display date follows visible dates
            // the view has already made. Without this check, the visible dates would be made again
            // from the display date they came from.
            if (bindable is not SfScheduler scheduler || scheduler.isDisplayDateUpdating)
            {
                return;
            }

            scheduler.customScrollLayout?.UpdateVisibleDates();
        }

        private static void OnMinMaxDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfScheduler)?.customScrollLayout?.UpdateVisibleDates();
        }

        private static void OnSelectedDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfScheduler scheduler)
            {
                return;
            }

            // The view layout shows the new selection before SelectionChanged is raised, so
            // handlers see it already drawn.
            scheduler.customScrollLayout?.UpdateSelectedDate((DateTime?)newValue);
            scheduler.RaiseSelectionChanged((DateTime?)oldValue, (DateTime?)newValue);
        }

        /// <summary>
        /// Raises SelectionChanged (and its command) with the old and new selected date and resource.
        /// </summary>
        private void RaiseSelectionChanged(DateTime? oldValue, DateTime? newValue)
        {
            var args = new SchedulerSelectionChangedEventArgs() { OldValue = oldValue, NewValue = newValue, OldResource = this.previousSelectedResource, NewResource = this.selectedResource };
            // The SelectionChanged event is raised before the command, and both receive the same
            // arguments.
            this.SelectionChanged?.Invoke(this, args);
            ((IAppointmentViewInfo)this).TriggerSelectionChangedCommand(args);
        }

        /// <summary>
        /// Selects the time slot of the date and of the resource (its id becomes the resource view's selected resource id);
        /// a change of the resource alone is a change of the selection too.
        /// </summary>
        private void SelectTimeSlot(DateTime? date, SchedulerResource? resource)
        {
            // Compare before the swap below. Picking another resource with the same date is still
            // a selection change.
            var isResourceChanged = resource != this.selectedResource;
            (this.previousSelectedResource, this.selectedResource) = (this.selectedResource, resource);
            if (resource != null && this.ResourceView != null)
            {
                this.ResourceView.SelectedResourceId = resource.Id;
            }

            // A bindable property raises its change callback only when the value changes. With the
            // same date, setting it would raise nothing, so the event is raised directly.
            if (this.SelectedDate != date)
            {
                this.SelectedDate = date;
            }
            else if (isResourceChanged)
            {
                this.RaiseSelectionChanged(date, date);
            }

            // After the event, the previous resource equals the current one. A later SelectedDate
            // change made from outside then reports the same resource as old and new, not a stale
            // one.
            this.previousSelectedResource = resource;
        }

        private static void OnAppointmentTextStyleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The new style gets the scheduler as its parent, and the old one is released from it,
            // before the view is drawn again.
            SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, bindable as SfScheduler);
            (bindable as SfScheduler)?.customScrollLayout?.InvalidateView();
        }

        private static void OnShowNaviagationArrowsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfScheduler)?.headerLayout?.UpdateNavigationArrow();
        }

        private static void OnShowDatePickerButtonChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfScheduler)?.headerLayout?.UpdateHeaderPopUpView();
        }

        private static void OnShowTodayButtonChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfScheduler)?.headerLayout?.UpdateTodayButton();
        }

        private static void OnCellBorderBrushChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfScheduler)?.customScrollLayout?.InvalidateView();
        }

        private static void OnTodayHighlightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfScheduler)?.customScrollLayout?.InvalidateView();
        }

        private static void OnTodayTextStyleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, bindable as SfScheduler);
            (bindable as SfScheduler)?.customScrollLayout?.InvalidateView();
        }

        private static void OnDisableDateStyleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, bindable as SfScheduler);
            (bindable as SfScheduler)?.customScrollLayout?.InvalidateView();
        }

        private static void OnDisableDateBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfScheduler)?.customScrollLayout?.InvalidateView();
        }

        private static void OnSelectionColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfScheduler)?.customScrollLayout?.UpdateSelection();
        }

        private static void OnCellSelectionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, bindable as SfScheduler);
            (bindable as SfScheduler)?.customScrollLayout?.UpdateSelection();
        }

        private static void OnDayViewSettingsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Parenting is done before the type check, as in the other style handlers.
            SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, bindable as SfScheduler);
            if (bindable is not SfScheduler scheduler)
            {
                return;
            }

            // Handlers are removed from settings that were replaced, so those settings no longer
            // redraw this scheduler.
            if (oldValue is SchedulerDaysView oldSettings)
            {
                oldSettings.SchedulerPropertyChanged -= scheduler.OnDaysViewSettingsPropertyChanged;
                oldSettings.TimeRegions.CollectionChanged -= scheduler.OnDaysViewTimeRegionsCollectionChanged;
            }

            if (newValue is SchedulerDaysView newSettings)
            {
                newSettings.SchedulerPropertyChanged += scheduler.OnDaysViewSettingsPropertyChanged;
                newSettings.TimeRegions.CollectionChanged += scheduler.OnDaysViewTimeRegionsCollectionChanged;
            }

            // Days view settings only affect the vertical time slot views. Other views ignore them
            // until they are shown.
            if (SchedulerViewHelper.IsVerticalTimeSlotView(scheduler.View))
            {
                scheduler.customScrollLayout?.UpdateTimeSlotSettingsChange(null, true);
            }
        }

        private static void OnShowBusyIndicatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfScheduler scheduler)
            {
                return;
            }

            // The new value alone decides the action, so setting the same value again starts or
            // stops the indicator again.
            if ((bool)newValue)
            {
                ((IAppointmentViewInfo)scheduler).StartBusyIndicator();
            }
            else
            {
                ((IAppointmentViewInfo)scheduler).StopBusyIndicator();
            }
        }

        private static void OnAllowAppointmentDragPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SfScheduler scheduler)
            {
                // The controller exists only while dragging is allowed. Setting the property to
                // false drops it, and setting it to true makes a new one.
                scheduler.dragAndDropController = (bool)newValue ? new DragAndDropController(scheduler) : null;
            }
        }

        #endregion

        #region Settings property changed

        private void OnDaysViewSettingsPropertyChanged(object? sender, SchedulerPropertyChangedEventArgs e)
        {
            // Timeline views are skipped here. Timeline settings have their own handler below.
            if (SchedulerViewHelper.IsVerticalTimeSlotView(this.View))
            {
                this.customScrollLayout?.UpdateTimeSlotSettingsChange(e.PropertyName, false);
            }
        }

        private void OnDaysViewTimeRegionsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (SchedulerViewHelper.IsVerticalTimeSlotView(this.View))
            {
                this.customScrollLayout?.UpdateTimeSlotSettingsChange(nameof(SchedulerTimeSlotView.TimeRegions), false);
            }
        }

        private void OnTimelineViewSettingsPropertyChanged(object? sender, SchedulerPropertyChangedEventArgs e)
        {
            // Vertical time slot views are skipped here. They follow DaysView instead.
            if (SchedulerViewHelper.IsTimelineView(this.View))
            {
                this.customScrollLayout?.UpdateTimeSlotSettingsChange(e.PropertyName, false);
            }
        }

        private void OnTimelineTimeRulerTextStyleChanged(object? sender, PropertyChangedEventArgs e)
        {
            this.customScrollLayout?.InvalidateView();
        }

        private void OnTimelineViewHeaderPropertyChanged(object? sender, SchedulerPropertyChangedEventArgs e)
        {
            // Only a change of the header height passes true. Other header properties pass false.
            this.customScrollLayout?.UpdateViewHeader(e.PropertyName == "Height");
        }

        private void OnTimelineViewHeaderTextStyleChanged(object? sender, PropertyChangedEventArgs e)
        {
            this.customScrollLayout?.UpdateViewHeader(false);
        }

        private void OnTimelineTimeRegionsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (SchedulerViewHelper.IsTimelineView(this.View))
            {
                this.customScrollLayout?.UpdateTimeSlotSettingsChange(nameof(SchedulerTimeSlotView.TimeRegions), false);
            }
        }

        private void OnMonthViewSettingsPropertyChanged(object? sender, SchedulerPropertyChangedEventArgs e)
        {
            // The number of visible weeks changes which dates are shown. The visible dates are
            // therefore made again instead of applying a settings change, and nothing else is
            // updated.
            if (e.PropertyName == nameof(SchedulerMonthView.NumberOfVisibleWeeks))
            {
                this.customScrollLayout?.UpdateVisibleDates();
                return;
            }

            // Only a change of AppointmentDisplayMode passes true. Every other month setting
            // passes false.
            this.customScrollLayout?.UpdateMonthViewSettingsChange(e.PropertyName == nameof(SchedulerMonthView.AppointmentDisplayMode), false);
        }

        private void OnMonthCellStylePropertyChanged(object? sender, SchedulerPropertyChangedEventArgs e)
        {
            this.customScrollLayout?.UpdateMonthViewSettingsChange(false, false);
        }

        private void OnMonthTextStylePropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            this.customScrollLayout?.UpdateMonthViewSettingsChange(false, false);
        }

        private void OnLeadingOrTrailingTextStyleChanged(object? sender, PropertyChangedEventArgs e)
        {
            this.customScrollLayout?.UpdateMonthViewSettingsChange(false, false);
        }

        private void OnMonthViewHeaderPropertyChanged(object? sender, SchedulerPropertyChangedEventArgs e)
        {
            this.customScrollLayout?.UpdateViewHeader(e.PropertyName == "Height");
        }

        private void OnMonthViewHeaderTextStyleChanged(object? sender, PropertyChangedEventArgs e)
        {
            this.customScrollLayout?.UpdateViewHeader(false);
        }

        private void OnAgendaViewSettingsChanged(object? sender, SchedulerPropertyChangedEventArgs e)
        {
            this.agendaScrollView?.UpdateAgendaViewSettings();
        }

        private void OnAgendaMonthSettingsChanged(object? sender, SchedulerPropertyChangedEventArgs e)
        {
            this.agendaScrollView?.UpdateAgendaViewSettings();
        }

        private void OnAgendaWeekSettingsChanged(object? sender, SchedulerPropertyChangedEventArgs e)
        {
            this.agendaScrollView?.UpdateAgendaViewSettings();
        }

        private void OnAgendaDaySettingsChanged(object? sender, SchedulerPropertyChangedEventArgs e)
        {
            this.agendaScrollView?.UpdateAgendaViewSettings();
        }

        private void OnAgendaTextStyleChanged(object? sender, PropertyChangedEventArgs e)
        {
            this.agendaScrollView?.UpdateAgendaViewSettings();
        }

        private void OnWeekNumberStylePropertyChanged(object? sender, SchedulerPropertyChangedEventArgs e)
        {
            this.headerLayout?.UpdateWeekNumberView();
            this.customScrollLayout?.UpdateViewHeader(false);
        }

        private void OnWeekNumberTextStylePropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            this.headerLayout?.UpdateWeekNumberView();
            this.customScrollLayout?.UpdateViewHeader(false);
        }

        private void OnHeaderSettingsPropertyChanged(object? sender, SchedulerPropertyChangedEventArgs e)
        {
            // The header settings are passed as both the old and the new value, so any change of
            // one of their properties re-runs the handler for the current settings.
            OnHeaderSettingsChanged(this, this.HeaderView, this.HeaderView);
        }

        private void OnHeaderTextStylePropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            this.headerLayout?.UpdateHeaderTextStyle();
        }

        private void OnResourceViewSettingsPropertyChanged(object? sender, SchedulerPropertyChangedEventArgs e)
        {
            // Only a change of Resources is handled here. The manager is made on the first such
            // change and then reused to make the scheduler resources again.
            if (e.PropertyName == nameof(SchedulerResourceView.Resources))
            {
                this.resourceManager ??= new ResourceManager(this);
                this.resourceManager.CreateSchedulerResources();
                ((IResourceViewInfo)this).UpdateResourceViewSettingsChanged(true, true, true);
            }
        }

        private void OnResourceTextStylePropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            ((IResourceViewInfo)this).UpdateResourceViewSettingsChanged();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Registers the scheduler and its settings for the scheduler theme.
        /// </summary>
        private void InitializeThemeResources()
        {
            ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
        }

        /// <summary>
        /// Makes the scheduler the parent of its settings objects made by default, and listens to them.
        /// </summary>
        private void SetSettingsParent()
        {
            // DaysView and WeekNumberStyle go through their change handlers with no old value, so
            // the defaults are parented and listened to by the same code as settings set later.
            OnDayViewSettingsChanged(this, null!, this.DaysView);
            SchedulerViewHelper.SetParent(null, this.TimelineView, this);
            SchedulerViewHelper.SetParent(null, this.MonthView, this);
            SchedulerViewHelper.SetParent(null, this.AgendaView, this);
            SchedulerViewHelper.SetParent(null, this.HeaderView, this);
            OnWeekNumberStyleChanged(this, null!, this.WeekNumberStyle);
            SchedulerViewHelper.SetParent(null, this.ResourceView, this);
            SchedulerViewHelper.SetParent(null, this.CellSelectionView, this);
            SchedulerViewHelper.SetParent(null, this.AppointmentTextStyle, this);
            SchedulerViewHelper.SetParent(null, this.TodayTextStyle, this);
            SchedulerViewHelper.SetParent(null, this.DisabledDateTextStyle, this);
            // The default timeline, month, header and resource settings are subscribed here
            // directly, after they have been parented.
            this.TimelineView.SchedulerPropertyChanged += this.OnTimelineViewSettingsPropertyChanged;
            this.TimelineView.TimeRegions.CollectionChanged += this.OnTimelineTimeRegionsCollectionChanged;
            this.MonthView.SchedulerPropertyChanged += this.OnMonthViewSettingsPropertyChanged;
            this.HeaderView.SchedulerPropertyChanged += this.OnHeaderSettingsPropertyChanged;
            this.ResourceView.SchedulerPropertyChanged += this.OnResourceViewSettingsPropertyChanged;
        }

        /// <summary>
        /// Adds the header above the view (a header height above 0).
        /// </summary>
        private void AddHeaderLayout()
        {
            // This guard stops a second header from being added. A header height of 0 or less
            // means no header is shown.
            if (this.headerLayout != null || this.HeaderView.Height <= 0)
            {
                return;
            }

            this.headerLayout = new HeaderLayout(this);
            // Index 0 places the header above the view layout.
            this.layout?.Insert(0, this.headerLayout);
        }

        /// <summary>
        /// Removes the header (a header height of 0).
        /// </summary>
        private void RemoveHeaderLayout()
        {
            if (this.headerLayout == null)
            {
                return;
            }

            this.layout?.Remove(this.headerLayout);
            // The field is cleared after disposal so AddHeaderLayout can make a new header later.
            // Its null check lets this method run more than once.
            this.headerLayout.Dispose();
            this.headerLayout = null;
        }

        /// <summary>
        /// Adds the resource header of the timeline views.
        /// </summary>
        private void AddTimelineResourceHeaderLayout()
        {
            this.resourceHeaderControl = new ResourceHeaderLayout(this);
        }

        /// <summary>
        /// Makes the root layout's view layout and header; called by the root layout when it is made.
        /// </summary>
        internal void CreateSchedulerLayouts(SchedulerVerticalStackLayout rootLayout)
        {
            // the view layout first: the header shows its visible dates
            this.customScrollLayout = new CustomScrollLayout(this);
            rootLayout.Add(this.customScrollLayout);
            // The header is added after the view layout but inserted at index 0, so it still sits
            // above the view. With a height of 0 or less it is not made.
            if (this.HeaderView.Height > 0)
            {
                this.headerLayout = new HeaderLayout(this);
                rootLayout.Insert(0, this.headerLayout);
            }
        }

        /// <summary>
        /// Sets the display date from new visible dates when it lies outside them (after a move forward or backward).
        /// </summary>
        private void UpdateDisplayDateValue()
        {
            // With no visible dates there is nothing to compare against, so the display date is
            // left as it is.
            if (this.visibleDates.Count == 0)
            {
                return;
            }

            // In the month view, the leading and trailing dates of other months do not count. A
            // display date that falls only on them is moved into the month.
            var dates = this.View == SchedulerView.Month ? SchedulerDateTimeHelper.GetCurrentMonthDates(this.visibleDates) : this.visibleDates;
            if (this.DisplayDate.Date >= dates[0].Date && this.DisplayDate.Date <= dates[dates.Count - 1].Date)
            {
                return;
            }

            // The time of day is kept. For example, visible dates from 7 to 13 January with a
            // display date of 2 January 10:30 give 7 January 10:30.
            this.SetDisplayDateFromView(dates[0].Date.Add(this.DisplayDate.TimeOfDay));
        }

        /// <summary>
        /// Sets the display date of a move forward or backward, without making the visible dates from it again.
        /// </summary>
        internal void SetDisplayDateFromView(DateTime date)
        {
            // The flag is read by OnDisplayDateChanged, which runs during the assignment below. It
            // has to be cleared afterwards so that later display date changes made from outside
            // move the view again.
            this.isDisplayDateUpdating = true;
            this.DisplayDate = date;
            this.isDisplayDateUpdating = false;
        }

        /// <summary>
        /// Gets the dates a view shows of its visible dates: for a month view of six weeks, the dates of its month.
        /// </summary>
        private List<DateTime> GetSchedulerVisibleDates(List<DateTime> dates, SchedulerView view)
        {
            // When the leading and trailing dates are shown, every visible date is returned as it
            // is.
            return view == SchedulerView.Month && !this.MonthView.ShowLeadingAndTrailingDates ? SchedulerDateTimeHelper.GetCurrentMonthDates(dates) : dates;
        }

        /// <summary>
        /// Gets the visible dates that cannot be selected: before the minimum or after the maximum date, or refused by <see cref="SelectableDayPredicate"/>.
        /// </summary>
        internal List<DateTime> GetDisabledDates(List<DateTime> dates)
        {
            // Only the date parts are compared. A minimum of 5 January 15:00 still leaves 5
            // January itself selectable.
            return dates.Where(date => date.Date < this.MinimumDateTime.Date || date.Date > this.MaximumDateTime.Date || !((IScheduler)this).IsSelectableDayPredicate(date)).ToList();
        }

        #endregion
    }
}
