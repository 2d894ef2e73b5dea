namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// Holds the current view of the scheduler and makes its visible dates: from the display date (kept between
/// the minimum and maximum date), the first day of week, the number of visible days or weeks and the
/// non-working days of the view, and again on a move forward or backward or a change of view. It hands the
/// dates to the scheduler (which raises ViewChanged) and the visible appointments to the view layout.
/// The day, week and work week views hold their view header, an <see cref="AllDayAppointmentsView"/> and a
/// <see cref="DayViewLayout"/>; the timeline views a <see cref="TimelineViewLayout"/>, the month view a
/// <see cref="MonthViewLayout"/> and the agenda view an <see cref="AgendaScrollView"/>. Swiping between views
/// and its animation are not done here.
/// </summary>
internal partial class CustomScrollLayout : SchedulerLayout, IDaysViewInteraction, IScrollYPosition
{
    private readonly SfScheduler scheduler;
    private List<DateTime> visibleDates = new List<DateTime>();
    private DayViewLayout? dayViewLayout;
    private AllDayAppointmentsView? allDayAppointmentsView;
    private TimelineViewLayout? timelineViewLayout;
    private MonthViewLayout? monthViewLayout;
    private double scrollYPosition;

    /// <summary>
    /// Initializes a new instance of the <see cref="CustomScrollLayout"/> class and makes the visible dates of the scheduler's view.
    /// </summary>
    internal CustomScrollLayout(SfScheduler scheduler)
    {
        // The scheduler is set before UpdateView, because building the visible dates reads its
        // display date, view, first day of week and view settings.
        this.scheduler = scheduler;
        // Listeners are added before the first view is built.
        this.AddInteractionListeners();
        // The current view is passed as the previous one. UpdateView forces the first dates to be
        // built and handed to the scheduler.
        this.UpdateView(scheduler.View);
    }

    /// <summary>
    /// Gets a value indicating whether a move between views is animating (no animation runs here).
    /// </summary>
    internal bool IsAnimationRunning => false;

    /// <summary>
    /// Makes the visible dates again from the display date and the view settings.
    /// </summary>
    internal void UpdateVisibleDates()
    {
        // The raw display date is passed on. GenerateVisibleDates keeps it between the minimum and
        // maximum date.
        this.GenerateVisibleDates(this.scheduler.DisplayDate, this.scheduler.View);
    }

    /// <summary>
    /// Shows the scheduler's (new) view: its view layout and visible dates.
    /// </summary>
    internal void UpdateView(SchedulerView oldView)
    {
        // RemoveHandler clears the day view layout's own children and disconnects their handlers
        // before the layout itself leaves this layout.
        if (this.dayViewLayout != null)
        {
            this.dayViewLayout.RemoveHandler();
            this.Remove(this.dayViewLayout);
            this.dayViewLayout = null;
        }

        // The agenda view is held on the scheduler, not here, so it is removed from here and
        // cleared there too.
        foreach (var view in new View?[] { this.allDayAppointmentsView, this.timelineViewLayout, this.monthViewLayout, this.scheduler.agendaScrollView })
        {
            if (view != null)
            {
                this.Remove(view);
            }
        }

        // Nulling every view layout makes GenerateVisibleDates create the new view's layout, since
        // it only creates one when the field is null. A field left set would be updated instead,
        // and CurrentViewLayout would still pick it.
        this.allDayAppointmentsView = null;
        this.timelineViewLayout = null;
        this.monthViewLayout = null;
        this.scheduler.agendaScrollView = null;

        // The forced flag hands the dates on even when the new view yields the same dates as the
        // old one, so the new layout still gets its appointments.
        this.GenerateVisibleDates(this.scheduler.DisplayDate, oldView, true);
    }

    /// <summary>
    /// Moves to the dates of the next view.
    /// </summary>
    internal void MoveToNextViewDates() => this.MoveToViewDates(true);

    /// <summary>
    /// Moves to the dates of the previous view.
    /// </summary>
    internal void MoveToPreviousViewDates() => this.MoveToViewDates(false);

    /// <summary>
    /// Moves to the dates of the next or previous view, keeping the display date's time of day.
    /// </summary>
    private void MoveToViewDates(bool next)
    {
        var settings = this.GetViewSettings();
        // The move starts from the display date kept between the minimum and maximum date, not the
        // raw one.
        var (displayDate, view, firstDayOfWeek, weeks) = (this.GetDisplayDate(), this.scheduler.View, this.scheduler.FirstDayOfWeek, SchedulerViewHelper.GetNumberOfVisibleWeeks(this.scheduler.MonthView));
        var date = next
            ? SchedulerDateTimeHelper.GetNextViewStartDate(displayDate, view, firstDayOfWeek, settings.NumberOfVisibleDays, settings.NonWorkingDays, weeks)
            : SchedulerDateTimeHelper.GetPreviousViewStartDate(displayDate, view, firstDayOfWeek, settings.NumberOfVisibleDays, settings.NonWorkingDays, weeks);
        // Only the date part comes from the view move; the time of day is kept. For example,
        // display date 10 March 14:30 and next week start 17 March give 17 March 14:30.
        this.scheduler.SetDisplayDateFromView(date.Date.Add(this.scheduler.DisplayDate.TimeOfDay));
        // The dates are built from the computed start date, and GenerateVisibleDates clamps that
        // date again.
        this.GenerateVisibleDates(date, view);
    }

    /// <summary>
    /// Hands the visible appointments to the view layout.
    /// </summary>
    internal void UpdateVisibleAppointment(List<SchedulerAppointment> appointments)
    {
        // Only the layouts of the current view are non-null. The day, week and work week views set
        // both the day view layout and the all-day panel.
        this.dayViewLayout?.UpdateVisibleAppointments(appointments);
        this.allDayAppointmentsView?.UpdateVisibleAppointments(appointments);
        this.timelineViewLayout?.UpdateVisibleAppointments(appointments);
        this.monthViewLayout?.UpdateVisibleAppointments(appointments);
        // The agenda view takes the visible dates rather than the appointment list.
        this.scheduler.agendaScrollView?.UpdateVisibleDatesChange(this.visibleDates);
    }

    /// <summary>
    /// Gets the layout of the current view (day view layout, timeline, month or agenda).
    /// </summary>
    internal View? CurrentViewLayout => (View?)this.dayViewLayout ?? (View?)this.timelineViewLayout ?? (View?)this.monthViewLayout ?? this.scheduler.agendaScrollView;

    /// <summary>
    /// Gets the all-day panel of the day, week and work week views.
    /// </summary>
    internal AllDayAppointmentsView? AllDayAppointmentsView => this.allDayAppointmentsView;

    /// <summary>
    /// Gets the height of the view header of the day, week and work week views, as last arranged.
    /// </summary>
    internal double ViewHeaderHeight { get; private set; }

    /// <inheritdoc/>
    internal override Size LayoutArrangeChildren(Rect bounds)
    {
        // Views other than day, week and work week are arranged by the base layout.
        if (this.dayViewLayout == null)
        {
            return base.LayoutArrangeChildren(bounds);
        }

        this.ViewHeaderHeight = SchedulerViewHelper.GetViewHeaderHeight(this.scheduler.DaysView.ViewHeaderSettings.Height, this.scheduler.View);
        // The all-day panel's height is its row count times a fixed row height; with no panel it
        // is 0.
        var allDayHeight = (this.allDayAppointmentsView?.RowCount ?? 0) * AllDayAppointmentsView.AllDayAppointmentHeight;
        // The all-day panel sits directly below the view header.
        this.allDayAppointmentsView?.Arrange(new Rect(0, this.ViewHeaderHeight, bounds.Width, allDayHeight));
        var top = this.ViewHeaderHeight + allDayHeight;
        // The day view layout gets what is left, floored at 0 so a short bounds never gives a
        // negative height. For example, 600 − (50 header + 60 all-day) = 490. It uses this height
        // when measured with no height limit.
        this.dayViewLayout.UpdateViewPortHeight(Math.Max(0, bounds.Height - top));
        this.dayViewLayout.Arrange(new Rect(0, top, bounds.Width, Math.Max(0, bounds.Height - top)));
        return bounds.Size;
    }

    /// <summary>
    /// Takes a changed setting of the time slot views.
    /// </summary>
    internal void UpdateTimeSlotSettingsChange(string? propertyName, bool isSettingsChanged)
    {
        switch (propertyName)
        {
            // A null property name is handled like a change of visible days: dates, slot count and
            // time regions are all rebuilt.
            case null:
            case nameof(SchedulerTimeSlotView.NumberOfVisibleDays):
            case nameof(SchedulerTimeSlotView.NonWorkingDays):
                // The dates come first, because the time regions are found from the visible dates.
                this.UpdateVisibleDates();
                this.dayViewLayout?.UpdateTimeSlotCount();
                this.dayViewLayout?.UpdateTimeRegions();
                break;
            // These settings change the number of slots and where appointments fall, so the
            // appointments are laid out again before the layouts are invalidated.
            case nameof(SchedulerTimeSlotView.StartHour):
            case nameof(SchedulerTimeSlotView.EndHour):
            case nameof(SchedulerTimeSlotView.TimeInterval):
            case nameof(SchedulerTimeSlotView.MinimumAppointmentDuration):
                this.dayViewLayout?.UpdateTimeSlotCount();
                this.dayViewLayout?.UpdateVisibleAppointments(this.scheduler.VisibleAppointments);
                this.dayViewLayout?.InvalidateLayout();
                this.timelineViewLayout?.InvalidateLayout();
                break;
            // Time regions alone only need the regions recomputed and redrawn.
            case nameof(SchedulerTimeSlotView.TimeRegions):
                this.dayViewLayout?.UpdateTimeRegions();
                break;
            case nameof(SchedulerTimeSlotView.ShowCurrentTimeIndicator):
                this.dayViewLayout?.UpdateCurrentTimeIndicator();
                break;
            default:
                this.dayViewLayout?.InvalidateLayout();
                this.timelineViewLayout?.InvalidateLayout();
                break;
        }
    }

    /// <summary>
    /// Takes a changed setting of the month view.
    /// </summary>
    internal void UpdateMonthViewSettingsChange(bool isAppointmentDisplayModeChanged, bool isSettingsChanged)
    {
        this.monthViewLayout?.InvalidateLayout();
        this.InvalidateMeasure();
    }

    /// <summary>
    /// Takes an appointment change of a month view with a cell template.
    /// </summary>
    internal void UpdateMonthAppointmentChange(SchedulerAppointment? newAppointment, SchedulerAppointment? oldAppointment, string action, bool isReset, DateTime? oldStartTime, DateTime? oldEndTime)
    {
        this.InvalidateMeasure();
    }

    /// <summary>
    /// Takes a changed setting of the view header.
    /// </summary>
    internal void UpdateViewHeader(bool isHeightChange)
    {
        this.InvalidateMeasure();
    }

    /// <summary>
    /// Shows the scheduler's selected date again (its look changed).
    /// </summary>
    internal void UpdateSelection()
    {
        // The day view layout drops a selected date that cannot be selected, such as a disabled
        // one or one out of range.
        this.dayViewLayout?.UpdateSelection(this.scheduler.SelectedDate);
    }

    /// <summary>
    /// Shows the selected date.
    /// </summary>
    internal void UpdateSelectedDate(DateTime? selectedDate)
    {
        this.dayViewLayout?.UpdateSelection(selectedDate);
    }

    /// <summary>
    /// Selects the time slot or appointment at the point of a tap, double tap or long press.
    /// </summary>
    internal void UpdateSelection(Point tapPoint, bool isTapped, int tapCount, bool isAllday)
    {
        // Only points at or below the top of the day view layout reach it, and all-day taps never
        // do. With no day view layout the bound is 0.
        if (!isAllday && tapPoint.Y >= (this.dayViewLayout?.Y ?? 0))
        {
            // The point is mapped into the scrolled content of the day view layout first.
            this.dayViewLayout?.OnInteractionEvent(this.ToDayViewPoint(tapPoint), isTapped, tapCount);
        }

        // The other layouts take the point relative to the current view layout. Only the current
        // view's layout is non-null, so only it reacts.
        var point = new Point(tapPoint.X - (this.CurrentViewLayout?.X ?? 0), tapPoint.Y - (this.CurrentViewLayout?.Y ?? 0));
        this.timelineViewLayout?.OnInteractionEvent(point, isTapped, tapCount);
        this.monthViewLayout?.OnInteractionEvent(point, isTapped, tapCount);
        this.scheduler.agendaScrollView?.OnInteractionEvent(point, isTapped, tapCount);
    }

    /// <summary>
    /// Gets a point of this layout in the coordinates of the scrolled day view layout (below the view header and all-day panel).
    /// </summary>
    internal Point ToDayViewPoint(Point point)
    {
        // The scroll offset is added because the day view layout is scrolled. For example, with
        // the layout at Y 110 and a scroll of 400, a point at Y 300 becomes 590.
        return new Point(point.X - (this.dayViewLayout?.X ?? 0), point.Y - (this.dayViewLayout?.Y ?? 0) + this.scrollYPosition);
    }

    /// <summary>
    /// Asks for the view to be drawn again (a brush or text style changed).
    /// </summary>
    internal void InvalidateView()
    {
        this.dayViewLayout?.InvalidateDrawView();
    }

    void IDaysViewInteraction.ExpandAndCollapseAllDay()
    {
    }

    void IDaysViewInteraction.ClearTimeSlotSelection()
    {
        // Clearing the time slot selection means passing no date.
        this.dayViewLayout?.UpdateSelection(null);
    }

    void IDaysViewInteraction.ClearAllDayAppointmentSelection()
    {
    }

    bool IDaysViewInteraction.AllDayAnimationIsRunning()
    {
        return false;
    }

    void IScrollYPosition.ScrollTo(double yPosition, double nodeHeight)
    {
        // The offset is kept here so ToDayViewPoint can map taps into the scrolled content.
        this.scrollYPosition = yPosition;
        this.dayViewLayout?.SetScrollOffset(yPosition);
    }

    /// <summary>
    /// Gets the display date kept between the minimum and maximum date.
    /// </summary>
    private DateTime GetDisplayDate()
    {
        var date = this.scheduler.DisplayDate;
        // A display date before the minimum gives the minimum, and one after the maximum gives the
        // maximum.
        if (date < this.scheduler.MinimumDateTime)
        {
            return this.scheduler.MinimumDateTime;
        }

        return date > this.scheduler.MaximumDateTime ? this.scheduler.MaximumDateTime : date;
    }

    /// <summary>
    /// Gets the time slot settings of the view (days or timeline).
    /// </summary>
    private SchedulerTimeSlotView GetViewSettings()
    {
        // Timeline views use the timeline settings; every other view, including month and agenda,
        // uses the days view settings.
        return SchedulerViewHelper.IsTimelineView(this.scheduler.View) ? this.scheduler.TimelineView : this.scheduler.DaysView;
    }

    /// <summary>
    /// Makes the visible dates of the view from the date and hands them on, when they differ from the shown ones.
    /// </summary>
    private void GenerateVisibleDates(DateTime date, SchedulerView previousView, bool isViewChanged = false)
    {
        // The same clamping as GetDisplayDate is done here, because UpdateVisibleDates and
        // UpdateView pass the raw display date.
        if (date < this.scheduler.MinimumDateTime)
        {
            date = this.scheduler.MinimumDateTime;
        }
        else if (date > this.scheduler.MaximumDateTime)
        {
            date = this.scheduler.MaximumDateTime;
        }

        var view = this.scheduler.View;
        var settings = this.GetViewSettings();
        var weeks = SchedulerViewHelper.GetNumberOfVisibleWeeks(this.scheduler.MonthView);
        var dates = SchedulerDateTimeHelper.GetVisibleDates(date, view, this.scheduler.FirstDayOfWeek, settings.NumberOfVisibleDays, settings.NonWorkingDays, weeks);
        // When the dates are unchanged and the view is the same, nothing is rebuilt and the
        // scheduler is not told. For example, this happens when the display date moves within the
        // shown week.
        if (!isViewChanged && dates.SequenceEqual(this.visibleDates))
        {
            return;
        }

        // The old list is kept so the scheduler gets both the old and the new dates.
        var previousVisibleDates = this.visibleDates;
        this.visibleDates = dates;
        // The dates of the next and previous views are built from the same settings and handed to
        // the scheduler along with the current ones.
        var nextViewDates = SchedulerDateTimeHelper.GetVisibleDates(SchedulerDateTimeHelper.GetNextViewStartDate(date, view, this.scheduler.FirstDayOfWeek, settings.NumberOfVisibleDays, settings.NonWorkingDays, weeks), view, this.scheduler.FirstDayOfWeek, settings.NumberOfVisibleDays, settings.NonWorkingDays, weeks);
        var previousViewDates = SchedulerDateTimeHelper.GetVisibleDates(SchedulerDateTimeHelper.GetPreviousViewStartDate(date, view, this.scheduler.FirstDayOfWeek, settings.NumberOfVisibleDays, settings.NonWorkingDays, weeks), view, this.scheduler.FirstDayOfWeek, settings.NumberOfVisibleDays, settings.NonWorkingDays, weeks);
        var disabledDates = this.scheduler.GetDisabledDates(dates);
        // Day, week and work week need both the time slot layout and the all-day panel.
        if (SchedulerViewHelper.IsVerticalTimeSlotView(view))
        {
            if (this.dayViewLayout == null)
            {
                // This layout is passed twice: once as the interaction handler and once as the
                // scroll position handler.
                this.dayViewLayout = new DayViewLayout(this.scheduler, dates, disabledDates, this.scheduler.VisibleAppointments, this.scheduler.SelectedDate, this, this);
                this.Add(this.dayViewLayout);
            }
            else
            {
                this.dayViewLayout.UpdateVisibleDatesChange(dates, true);
                this.dayViewLayout.UpdateDisabledDatesChange(disabledDates);
            }

            if (this.allDayAppointmentsView == null)
            {
                this.allDayAppointmentsView = new AllDayAppointmentsView(this.scheduler, dates, this.scheduler.VisibleAppointments);
                this.Add(this.allDayAppointmentsView);
            }
            else
            {
                this.allDayAppointmentsView.UpdateVisibleDates(dates, this.scheduler.VisibleAppointments);
            }
        }
        else if (SchedulerViewHelper.IsTimelineView(view))
        {
            if (this.timelineViewLayout == null)
            {
                this.timelineViewLayout = new TimelineViewLayout(this.scheduler, dates, this.scheduler.VisibleAppointments);
                this.Add(this.timelineViewLayout);
            }
            else
            {
                this.timelineViewLayout.UpdateVisibleDatesChange(dates);
            }
        }
        else if (view == SchedulerView.Month)
        {
            if (this.monthViewLayout == null)
            {
                this.monthViewLayout = new MonthViewLayout(this.scheduler, dates, this.scheduler.VisibleAppointments);
                this.Add(this.monthViewLayout);
            }
            else
            {
                this.monthViewLayout.UpdateVisibleDatesChange(dates);
            }
        }
        else if (this.scheduler.agendaScrollView == null)
        {
            this.scheduler.agendaScrollView = new AgendaScrollView(this.scheduler, dates);
            this.Add(this.scheduler.agendaScrollView);
        }
        else
        {
            this.scheduler.agendaScrollView.UpdateVisibleDatesChange(dates);
        }

        ((IScheduler)this.scheduler).UpdateVisibleDates(dates, previousVisibleDates, previousView, nextViewDates, previousViewDates);
        ((IScheduler)this.scheduler).UpdateVisibleAppointment();
    }
}
