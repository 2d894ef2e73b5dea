/*
 * Manages the scheduler's settings objects, its view-navigation entry points and the hand-off of
 * newly visible dates. When a settings object (timeline, month, agenda, week-number style, header
 * or resource view) is replaced, its static callback reparents the value to the scheduler. It then
 * moves the scheduler's handlers from the old object and its nested style objects to the new one
 * and asks the matching layout to redraw. Most callbacks stop after reparenting while their layout
 * field is still null. Public Forward and Backward validate the move before dispatching through
 * IHeader, and IScheduler.UpdateVisibleDates stores the new dates, raises the view-changed
 * command, queries appointments and refreshes the header parts.
 */
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Themes;
using System.Collections.ObjectModel;
using System.Linq;
using Color = Microsoft.Maui.Graphics.Color;
using Rect = Microsoft.Maui.Graphics.Rect;
using Size = Microsoft.Maui.Graphics.Size;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the scheduler control.
    /// </summary>
    public partial class SfScheduler : View, IContentView, IHeader, ISchedulerTouchGesture, ISchedulerCommon, IWeekHeader, IScheduler, ISchedulerViewInfo, IViewHeader, IDragAndDropInfo, IReminderInfo, IAppointmentViewInfo, IInteractionInfo, IResourceViewInfo, ISchedulerKeyListener, IAgendaViewInfo, IParentThemeElement
    {
        #region Fields

        private readonly double minHeight = 300;

        private readonly double minWidth = 300;

        private bool isBusy = false;

        private Size availableSize = Size.Zero;

        private Dictionary<object, ObservableCollection<DateTime>> recurrenceAppointmentExceptionDates = new Dictionary<object, ObservableCollection<DateTime>>();

        /// <summary>
        /// Holds the resources collection in each appointment
        /// </summary>
        private Dictionary<object, ObservableCollection<object>> appResourceCollection = new Dictionary<object, ObservableCollection<object>>();

        /// <summary>
        /// Same list handed out as IReminderInfo.Appointments, so both sides refer to one instance.
        /// </summary>
        private List<SchedulerAppointment> appointments = new List<SchedulerAppointment>();

        /// <summary>
        /// Current visible dates; replaced as a whole in IScheduler.UpdateVisibleDates and exposed
        /// as IHeader.VisibleDates. While empty, Forward and Backward do nothing.
        /// </summary>
        private List<DateTime> visibleDates = new List<DateTime>();

        /// <summary>
        /// Backing field for VisibleAppointments; writing it directly skips the scroll-layout
        /// update done by the property setter.
        /// </summary>
        private List<SchedulerAppointment> visibleAppointments = new List<SchedulerAppointment>();

        #endregion

        #region Internal Properties

        /// <summary>
        /// Setter stores the given reference and then pushes it to the scroll layout so both work
        /// from the same list.
        /// </summary>
        internal List<SchedulerAppointment> VisibleAppointments
        {
            get
            {
                return visibleAppointments;
            }

            set
            {
                visibleAppointments = value;
                // Before the scroll layout exists only the field is stored; the layout receives
                // nothing until a later assignment.
                customScrollLayout?.UpdateVisibleAppointment(value);
            }
        }

        internal ReminderManager ReminderManager { get; set; }

        #endregion

        #region BindedProperty

        /// <summary>
        /// Property-changed callback for the timeline settings. It rewires the scheduler's handlers
        /// from the old settings object and its nested ViewHeaderSettings, text styles and
        /// TimeRegions collection to the new one, then redraws time slots only when a timeline view
        /// is showing.
        /// </summary>
        static void OnTimelineViewSettingsChanged(BindableObject bindable,  object oldValue,  object newValue)
        {
            // Runs before the scheduler and layout check, so a new settings object gets its parent
            // even before the scroll layout is built.
            SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, bindable as SfScheduler);
            // Without a scroll layout, nothing is rewired here and nothing is redrawn.
            if(bindable is not SfScheduler scheduler || scheduler.customScrollLayout is null)
            {
                return;
            }

            // Detaching every handler from the old settings stops edits on a discarded object from
            // redrawing the scheduler, and its delegates no longer hold a reference to the
            // scheduler.
            if(oldValue is SchedulerTimelineView oldSetting)
            {
                oldSetting.SchedulerPropertyChanged -= scheduler.OnTimelineViewSettingsPropertyChanged;
                // Each nested object is checked separately because any of them may be null on a
                // given settings instance.
                if(oldSetting.TimeRulerTextStyle != null)
                {
                    #pragma warning disable CS0618
                    oldSetting.TimeRulerTextStyle.PropertyChanged -= scheduler.OnTimelineTimeRulerTextStyleChanged;
                    #pragma warning restore CS0618
                }

                if(oldSetting.ViewHeaderSettings != null)
                {
                    oldSetting.ViewHeaderSettings.SchedulerPropertyChanged -= scheduler.OnTimelineViewHeaderPropertyChanged;

                    if(oldSetting.ViewHeaderSettings.DayTextStyle != null)
                    {
                        #pragma warning disable CS0618
                        oldSetting.ViewHeaderSettings.DayTextStyle.PropertyChanged -= scheduler.OnTimelineViewHeaderTextStyleChanged;
                        #pragma warning restore CS0618
                    }

                    if(oldSetting.ViewHeaderSettings.DateTextStyle != null)
                    {
                        #pragma warning disable CS0618
                        oldSetting.ViewHeaderSettings.DateTextStyle.PropertyChanged -= scheduler.OnTimelineViewHeaderTextStyleChanged;
                        #pragma warning restore CS0618
                    }
                }

                // TimeRegions uses CollectionChanged rather than property change, so adding or
                // removing regions is observed too.
                if(oldSetting.TimeRegions is not null)
                {
                    oldSetting.TimeRegions.CollectionChanged -= scheduler.OnTimelineTimeRegionsCollectionChanged;
                }
            }

            // Attach mirrors the detach above exactly, so each old handler has a matching new one
            // on the replacement object.
            if(newValue is SchedulerTimelineView newSettings)
            {
                newSettings.SchedulerPropertyChanged += scheduler.OnTimelineViewSettingsPropertyChanged;

                if(newSettings.TimeRulerTextStyle != null)
                {
                    #pragma warning disable CS0618
                    newSettings.TimeRulerTextStyle.PropertyChanged += scheduler.OnTimelineTimeRulerTextStyleChanged;
                    #pragma warning restore CS0618
                }

                if(newSettings.ViewHeaderSettings != null)
                {
                    newSettings.ViewHeaderSettings.SchedulerPropertyChanged += scheduler.OnTimelineViewHeaderPropertyChanged;
                    if(newSettings.ViewHeaderSettings.DayTextStyle != null)
                    {
                        #pragma warning disable CS0618
                        newSettings.ViewHeaderSettings.DayTextStyle.PropertyChanged += scheduler.OnTimelineViewHeaderTextStyleChanged;
                        #pragma warning restore CS0618
                    }

                    if(newSettings.ViewHeaderSettings.DateTextStyle != null)
                    {
                        #pragma warning disable CS0618
                        newSettings.ViewHeaderSettings.DateTextStyle.PropertyChanged += scheduler.OnTimelineViewHeaderTextStyleChanged;
                        #pragma warning restore CS0618
                    }
                }

                if(newSettings.TimeRegions is not null)
                {
                    newSettings.TimeRegions.CollectionChanged += scheduler.OnTimelineTimeRegionsCollectionChanged;
                }
            }

            // Handlers are swapped whatever the current view is, but the time-slot redraw only
            // happens while a timeline view is displayed.
            if(!SchedulerViewHelper.IsTimelineView(scheduler.View))
            {
                return;
            }

            scheduler.customScrollLayout.UpdateTimeSlotSettingsChange(null, true);
        }

        /// <summary>
        /// Month settings counterpart. It rewires CellStyle, its three text styles and the view
        /// header's day text style, then always refreshes month settings, even when Month is not
        /// the current view.
        /// </summary>
        static void OnMonthViewSettingsChanged(BindableObject bindable,  object oldValue,  object newValue)
        {
            SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, bindable as SfScheduler);

            if(bindable is not SfScheduler scheduler || scheduler.customScrollLayout is null)
            {
                return;
            }
            
            // Leading and trailing month text styles share one handler, so a change to either one
            // takes the same refresh path.
            if(oldValue is SchedulerMonthView schedulerMonthView)
            {
                schedulerMonthView.SchedulerPropertyChanged -= scheduler.OnMonthViewSettingsPropertyChanged;

                if(schedulerMonthView.CellStyle != null)
                {
                    schedulerMonthView.CellStyle.SchedulerPropertyChanged -= scheduler.OnMonthCellStylePropertyChanged;

                    if(schedulerMonthView.CellStyle.TextStyle != null)
                    {
                        #pragma warning disable CS0618
                        schedulerMonthView.CellStyle.TextStyle.PropertyChanged -= scheduler.OnMonthTextStylePropertyChanged;
                        #pragma warning restore CS0618
                    }

                    if(schedulerMonthView.CellStyle.LeadingMonthTextStyle != null)
                    {
                        #pragma warning disable CS0618
                        schedulerMonthView.CellStyle.LeadingMonthTextStyle.PropertyChanged -= scheduler.OnLeadingOrTrailingTextStyleChanged;
                        #pragma warning restore CS0618
                    }

                    if(schedulerMonthView.CellStyle.TrailingMonthTextStyle != null)
                    {
                        #pragma warning disable CS0618
                        schedulerMonthView.CellStyle.TrailingMonthTextStyle.PropertyChanged -= scheduler.OnLeadingOrTrailingTextStyleChanged;
                        #pragma warning restore CS0618
                    }
                }

                if(schedulerMonthView.ViewHeaderSettings != null)
                {
                    schedulerMonthView.ViewHeaderSettings.SchedulerPropertyChanged -= scheduler.OnMonthViewHeaderPropertyChanged;

                    if(schedulerMonthView.ViewHeaderSettings.DayTextStyle != null)
                    {
                        #pragma warning disable CS0618
                        schedulerMonthView.ViewHeaderSettings.DayTextStyle.PropertyChanged -= scheduler.OnMonthViewHeaderTextStyleChanged;
                        #pragma warning restore CS0618
                    }
                }
            }

            if (newValue is SchedulerMonthView monthView)
            {
                monthView.SchedulerPropertyChanged += scheduler.OnMonthViewSettingsPropertyChanged;

                if(monthView.CellStyle != null)
                {
                    monthView.CellStyle.SchedulerPropertyChanged += scheduler.OnMonthCellStylePropertyChanged;

                    if(monthView.CellStyle.TextStyle != null)
                    {
                        #pragma warning disable CS0618
                        monthView.CellStyle.TextStyle.PropertyChanged += scheduler.OnMonthTextStylePropertyChanged;
                        #pragma warning restore CS0618
                    }

                    if(monthView.CellStyle.LeadingMonthTextStyle != null)
                    {
                        #pragma warning disable CS0618
                        monthView.CellStyle.LeadingMonthTextStyle.PropertyChanged += scheduler.OnLeadingOrTrailingTextStyleChanged;
                        #pragma warning restore CS0618
                    }

                    if(monthView.CellStyle.TrailingMonthTextStyle != null)
                    {
                        #pragma warning disable CS0618
                        monthView.CellStyle.TrailingMonthTextStyle.PropertyChanged += scheduler.OnLeadingOrTrailingTextStyleChanged;
                        #pragma warning restore CS0618    
                    }
                }

                if(monthView.ViewHeaderSettings != null)
                {
                    monthView.ViewHeaderSettings.SchedulerPropertyChanged += scheduler.OnMonthViewHeaderPropertyChanged;
                    if(monthView.ViewHeaderSettings.DayTextStyle != null)
                    {
                        #pragma warning disable CS0618
                        monthView.ViewHeaderSettings.DayTextStyle.PropertyChanged += scheduler.OnMonthViewHeaderTextStyleChanged;
                        #pragma warning restore CS0618
                    }
                }
            }

            // Unlike the timeline callback, there is no current-view check before this refresh.
            scheduler.customScrollLayout.UpdateMonthViewSettingsChange(false, true);
        }

        /// <summary>
        /// Agenda settings counterpart. Its guard checks the agenda scroll view instead of the
        /// custom scroll layout, because agenda updates go to that view.
        /// </summary>
        private static void OnAgendaViewSettingsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, bindable as SfScheduler);

            if(bindable is not SfScheduler scheduler || scheduler.agendaScrollView is null)
            {
                return;
            }

            if(oldValue is SchedulerAgendaView oldSettings)
            {
                // This handler is an instance overload with the same name as this static callback;
                // it is attached to SchedulerPropertyChanged.
                oldSettings.SchedulerPropertyChanged -= scheduler.OnAgendaViewSettingsChanged;

                if(oldSettings.MonthHeaderSettings != null)
                {
                    oldSettings.MonthHeaderSettings.SchedulerPropertyChanged -= scheduler.OnAgendaMonthSettingsChanged;

                    // All four agenda text styles (month, week, day date and day text) report to
                    // the same OnAgendaTextStyleChanged handler.
                    if (oldSettings.MonthHeaderSettings.TextStyle is not null)
                    {
                        #pragma warning disable CS0618
                        oldSettings.MonthHeaderSettings.TextStyle.PropertyChanged -= scheduler.OnAgendaTextStyleChanged;
                        #pragma warning restore CS0618
                    }
                }

                if(oldSettings.WeekHeaderSettings != null)
                {
                    oldSettings.WeekHeaderSettings.SchedulerPropertyChanged -= scheduler.OnAgendaWeekSettingsChanged;

                    if (oldSettings.WeekHeaderSettings.TextStyle is not null)
                    {
                        #pragma warning disable CS0618
                        oldSettings.WeekHeaderSettings.TextStyle.PropertyChanged -= scheduler.OnAgendaTextStyleChanged;
                        #pragma warning restore CS0618
                    }
                }

                if(oldSettings.DayHeaderSettings != null)
                {
                    oldSettings.DayHeaderSettings.SchedulerPropertyChanged -= scheduler.OnAgendaDaySettingsChanged;

                    if (oldSettings.DayHeaderSettings.DateTextStyle is not null)
                    {
                        #pragma warning disable CS0618
                        oldSettings.DayHeaderSettings.DateTextStyle.PropertyChanged -= scheduler.OnAgendaTextStyleChanged;
                        #pragma warning restore CS0618
                    }

                    if (oldSettings.DayHeaderSettings.DayTextStyle is not null)
                    {
                        #pragma warning disable CS0618
                        oldSettings.DayHeaderSettings.DayTextStyle.PropertyChanged -= scheduler.OnAgendaTextStyleChanged;
                        #pragma warning restore CS0618
                    }
                }
            }

            if (newValue is SchedulerAgendaView newSettings)
            {
                newSettings.SchedulerPropertyChanged += scheduler.OnAgendaViewSettingsChanged;

                if(newSettings.MonthHeaderSettings != null)
                {
                    newSettings.MonthHeaderSettings.SchedulerPropertyChanged += scheduler.OnAgendaMonthSettingsChanged;
                    if (newSettings.MonthHeaderSettings.TextStyle is not null)
                    {
                        #pragma warning disable CS0618
                        newSettings.MonthHeaderSettings.TextStyle.PropertyChanged += scheduler.OnAgendaTextStyleChanged;
                        #pragma warning restore CS0618
                    }
                }

                if(newSettings.WeekHeaderSettings != null)
                {
                    newSettings.WeekHeaderSettings.SchedulerPropertyChanged += scheduler.OnAgendaWeekSettingsChanged;

                    if (newSettings.WeekHeaderSettings.TextStyle is not null)
                    {
                        #pragma warning disable CS0618
                        newSettings.WeekHeaderSettings.TextStyle.PropertyChanged += scheduler.OnAgendaTextStyleChanged;
                        #pragma warning restore CS0618
                    }
                }

                if(newSettings.DayHeaderSettings != null)
                {
                    newSettings.DayHeaderSettings.SchedulerPropertyChanged += scheduler.OnAgendaDaySettingsChanged;

                    if (newSettings.DayHeaderSettings.DateTextStyle is not null)
                    {
                        #pragma warning disable CS0618
                        newSettings.DayHeaderSettings.DateTextStyle.PropertyChanged += scheduler.OnAgendaTextStyleChanged;
                        #pragma warning restore CS0618
                    }

                    if (newSettings.DayHeaderSettings.DayTextStyle is not null)
                    {
                        #pragma warning disable CS0618
                        newSettings.DayHeaderSettings.DayTextStyle.PropertyChanged += scheduler.OnAgendaTextStyleChanged;
                        #pragma warning restore CS0618
                    }
                }
            }

            // Reached only when the agenda scroll view exists, whatever view is current.
            scheduler.agendaScrollView.UpdateAgendaViewSettings();
        }

        /// <summary>
        /// Week-number style callback. Unlike the others, its guard does not require a layout, so
        /// handlers are rewired even before any layout is created.
        /// </summary>
        private static void OnWeekNumberStyleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, bindable as SfScheduler);

            if(bindable is not SfScheduler scheduler)
            {
                return;
            }

            if(oldValue is SchedulerWeekNumberStyle oldStyle)
            {
                oldStyle.SchedulerPropertyChanged -= scheduler.OnWeekNumberStylePropertyChanged;

                if(oldStyle.TextStyle != null)
                {
                    #pragma warning disable CS0618
                    oldStyle.TextStyle.PropertyChanged -= scheduler.OnWeekNumberTextStylePropertyChanged;
                    #pragma warning restore CS0618
                }
            }

            if(newValue is SchedulerWeekNumberStyle newStyle)
            {
                newStyle.SchedulerPropertyChanged += scheduler.OnWeekNumberStylePropertyChanged;

                if(newStyle.TextStyle != null)
                {
                    #pragma warning disable CS0618
                    newStyle.TextStyle.PropertyChanged += scheduler.OnWeekNumberTextStylePropertyChanged;
                    #pragma warning restore CS0618
                }
            }

            // No redraw is needed when there is no header, when week numbers are hidden, or in
            // TimelineMonth, which this code never gives a week number.
            if(scheduler.headerLayout is null || !scheduler.ShowWeekNumber || scheduler.View == SchedulerView.TimelineMonth)
            {
                return;
            }

            // Single-day and timeline views show the week number in the header layout; other views
            // show it in the view header drawn by the scroll layout.
            if(SchedulerViewHelper.IsSingleNumberOfDay(scheduler.View, scheduler.DaysView.NumberOfVisibleDays) ||
                SchedulerViewHelper.IsTimelineView(scheduler.View))
            {
                scheduler.headerLayout.UpdateWeekNumberView();
            }
            else
            {
                scheduler.customScrollLayout?.UpdateViewHeader(false);
            }
        }

        /// <summary>
        /// Toggles week-number display by refreshing whichever part shows it, using the same view
        /// split as the style callback above.
        /// </summary>
        private static void OnShowWeekNumberChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfScheduler scheduler ||
                scheduler.headerLayout is null || scheduler.customScrollLayout is null || scheduler.View == SchedulerView.TimelineMonth)
            {
                return;
            }

            // Here the header also reruns its responsive layout, because adding or removing the
            // week number changes the room left in the header.
            if (SchedulerViewHelper.IsSingleNumberOfDay(scheduler.View, scheduler.DaysView.NumberOfVisibleDays) ||
                SchedulerViewHelper.IsTimelineView(scheduler.View))
            {
                scheduler.headerLayout?.UpdateWeekNumberView();
                scheduler?.headerLayout?.UpdateResponsiveView();
            }
            else
            {
                // The vertical month view header has its own layout, so it is rearranged before
                // the scroll layout's view header is redrawn.
                if(scheduler.View == SchedulerView.Month && scheduler.verticalMonthViewHeader != null)
                {
                    scheduler.verticalMonthViewHeader.UpdateViewLayout();
                }

                // The argument is true only in Month view, so the view header is refreshed
                // differently there.
                scheduler.customScrollLayout.UpdateViewHeader(scheduler.View == SchedulerView.Month);
            }
        }

        /// <summary>
        /// Recolours the current selection when the selected-appointment background changes.
        /// </summary>
        static void OnSelectedAppointmentBackgroundChanged(BindableObject bindable,  object oldValue,  object newValue)
        {
            // With no visible appointments there is nothing drawn to recolour, so the selection
            // update is skipped.
            if (bindable is not SfScheduler scheduler || scheduler.customScrollLayout is null ||
                scheduler.visibleAppointments.Count == 0)
            {
                return;
            }

            scheduler.customScrollLayout.UpdateSelection();
        }

        /// <summary>
        /// Header settings callback. It proceeds when either the header layout or the scroll layout
        /// exists, because the header layout may be added here.
        /// </summary>
        static void OnHeaderSettingsChanged(BindableObject bindable,  object oldValue,  object newValue)
        {
            SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, bindable as SfScheduler);

            if (bindable is not SfScheduler scheduler || (scheduler.headerLayout is null && scheduler.customScrollLayout is null))
            {
                return;
            }

            if(oldValue is SchedulerHeaderView oldSettings)
            {
                oldSettings.SchedulerPropertyChanged -= scheduler.OnHeaderSettingsPropertyChanged;

                if(oldSettings.TextStyle != null)
                {
                    #pragma warning disable CS0618
                    oldSettings.TextStyle.PropertyChanged -= scheduler.OnHeaderTextStylePropertyChanged;
                    #pragma warning restore CS0618
                }
            }

            if (newValue is SchedulerHeaderView newSettings)
            {
                newSettings.SchedulerPropertyChanged += scheduler.OnHeaderSettingsPropertyChanged;
                if (newSettings.TextStyle != null)
                {
                    #pragma warning disable CS0618
                    newSettings.TextStyle.PropertyChanged += scheduler.OnHeaderTextStylePropertyChanged;
                    #pragma warning restore CS0618
                }
            }

            // A header Height of 0 removes the header layout and a non-zero Height adds one. For
            // example, 50 to 0 removes it, and 0 to 50 creates it.
            if (scheduler.HeaderView.Height == 0 && scheduler.headerLayout != null)
            {
                scheduler.RemoveHeaderLayout();
            }
            else if (scheduler.HeaderView.Height != 0 && scheduler.headerLayout == null)
            {
                scheduler.AddHeaderLayout();
            }

            // With no header layout after the add or remove step, there is nothing left to style.
            if (scheduler.headerLayout == null)
            {
                return;
            }

            // The stack layout and the busy indicator's top padding both take the header height so
            // they stay offset by the same amount.
            scheduler.layout.UpdateHeaderHeight(scheduler.HeaderView.Height);
            if(scheduler.schedulerBusyIndicator != null && scheduler.schedulerBusyIndicator is SchedulerBusyIndicatorLayout busyIndicator)
            {
                busyIndicator.UpdateTopPadding(scheduler.HeaderView.Height);
            }
            // Text, background and text style are reapplied together, and the view drop-down
            // restyles to match the header.
            scheduler.headerLayout.UpdateHeaderText();
            scheduler.headerLayout.Background = scheduler.HeaderView.Background;
            scheduler.headerLayout.UpdateHeaderTextStyle();
            scheduler.allowedViewDropDown?.UpdateStyle();
        }
        
        /// <summary>
        /// Resource view settings callback. It rewires handlers and binding context, creates or
        /// rebuilds the resource manager, adds the timeline resource header when needed, and
        /// finally updates the resource view.
        /// </summary>
        private static void OnResourceViewSettingsChanged(BindableObject bindable,  object oldValue,  object newValue)
        {
            SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, bindable as SfScheduler);

            if (bindable is not SfScheduler scheduler || scheduler.customScrollLayout is null)
            {
                return;
            }

            if(oldValue is SchedulerResourceView oldSettings)
            {
                // Clearing the old settings' binding context stops its bindings from still
                // resolving against the scheduler's context.
                oldSettings.BindingContext = null;
                oldSettings.SchedulerPropertyChanged -= scheduler.OnResourceViewSettingsPropertyChanged;

                if(oldSettings.TextStyle != null)
                {
                    oldSettings.TextStyle.BindingContext = null;
                    #pragma warning disable CS0618 
                    oldSettings.TextStyle.PropertyChanged -= scheduler.OnResourceTextStylePropertyChanged;
                    #pragma warning restore CS0618
                }

                // Resource events are unwired only when a manager exists, because the manager is
                // the one that wired them.
                if (oldSettings.Resources != null && scheduler.resourceManager != null)
                {
                    scheduler.resourceManager.UnwireResourceEvents(oldSettings.Resources);
                }
            }

            if (newValue is SchedulerResourceView newSettings)
            {
                // The new settings and its text style inherit the scheduler's BindingContext, so
                // bindings declared on them resolve against the same data.
                BindableObject.SetInheritedBindingContext(newSettings, scheduler.BindingContext);
                newSettings.SchedulerPropertyChanged += scheduler.OnResourceViewSettingsPropertyChanged;

                if (newSettings.TextStyle != null)
                {
                    BindableObject.SetInheritedBindingContext(newSettings.TextStyle, scheduler.BindingContext);
                    #pragma warning disable CS0618
                    newSettings.TextStyle.PropertyChanged += scheduler.OnResourceTextStylePropertyChanged;
                    #pragma warning restore CS0618
                }
            }

            // The manager is created on the first assignment that has resources; later assignments
            // rebuild resources on the existing manager, and nothing happens while neither exists.
            if (scheduler.ResourceView.Resources != null && scheduler.resourceManager == null)
            {
                scheduler.resourceManager = new ResourceManager(scheduler);
            }
            else
            {
                scheduler.resourceManager?.CreateSchedulerResources();
            }

            // The timeline resource header is added once, only when resources exist and the
            // current view can show them; an existing header is kept.
            if (scheduler.ResourceView?.Resources != null && ResourceViewHelper.CanShowResourceView(scheduler))
            {
                if(scheduler.resourceHeaderControl == null)
                {
                    scheduler.AddTimelineResourceHeaderLayout();
                }
            }

            ((IResourceViewInfo)scheduler).UpdateResourceViewSettingsChanged(true, true, true);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfScheduler"/> class.
        /// </summary>
        public SfScheduler()
        {
            //Validates the license.
            Syncfusion.Maui.Core.LicenseHelper.ValidateLicense(this, false);

            // Theme resources are loaded before the settings and layouts below are built.
            InitializeThemeResources();

            // Gives the default settings objects the scheduler as parent, as the property
            // callbacks do when a value is replaced.
            SetSettingsParent();

            // Default predicate accepts every date.
            SelectableDayPredicate = (DateTime date) =>
            {
                return true;
            };

            // The root stack layout starts with the current header height, so header space is
            // reserved from the first layout pass.
            layout = new SchedulerVerticalStackLayout(HeaderView.Height, this);
            // Parenting the layout puts it in the scheduler's element tree; it also serves as
            // IContentView.Content and PresentedContent.
            layout.Parent = this;
            // Created last, after the layout it refers to through this scheduler.
            dragAndDropController = new DragAndDropController(this);
        }

        #endregion

        #region Interface

        #pragma warning disable all

        /// <summary>
        /// Gets the view content.
        /// </summary>
        object IContentView.Content => layout;

        /// <summary>
        /// Gets the presented content.
        /// </summary>
        IView IContentView.PresentedContent => layout;

        /// <summary>
        /// Represents the padding value.
        /// </summary>
        Thickness IPadding.Padding => new Thickness(0);
        
        /// <summary>
        /// Gets the hover color.
        /// </summary>
        Color ISchedulerCommon.SchedulerHoverColor => SchedulerHoverColor;

        /// <summary>
        /// Gets the more appointment indicator color.
        /// </summary>
        Color ISchedulerViewInfo.MoreAppointmentIndicatorColor => MoreAppointmentIndicatorColor;
        /// <summary>
        /// Gets the agenda text color.
        /// </summary>
        Color ISchedulerCommon.AgendaViewAppointmentTextColor => AgendaViewAppointmentTextColor;

        /// <summary>
        /// Gets visible dates.
        /// </summary>
        List<DateTime> IHeader.VisibleDates => visibleDates;

        /// <summary>
        /// Gets the navigation direction from MonthView.
        /// </summary>
        SchedulerMonthNavigationDirection IHeader.NavigationDirection => MonthView.NavigationDirection;

        /// <summary>
        /// Gets the number of visible days from the days view.
        /// </summary>
        int IHeader.DaysViewNumberOfVisibleDays => DaysView.NumberOfVisibleDays;

        /// <summary>
        /// Timeline counterpart of DaysViewNumberOfVisibleDays, used by the header for timeline
        /// views.
        /// </summary>
        int IHeader.TimelineViewNumberOfVisibleDays => TimelineView.NumberOfVisibleDays;
        
        /// <summary>
        /// Gets the number of visible weeks in month view.
        /// </summary>
        int IHeader.NumberOfVisibleWeeks => SchedulerViewHelper.GetNumberOfVisibleWeeks(MonthView);

        /// <summary>
        /// Gets a value indicating RTL layout.
        /// </summary>
        bool ISchedulerCommon.IsRTLLayout => isRTLLayout;

        /// <summary>
        /// Gets the resources from the resource manager.
        /// </summary>
        List<SchedulerResource> IResourceViewInfo.SchedulerResources => resourceManager?.Resources;

        /// <summary>
        /// Gets the resource height information.
        /// </summary>
        Dictionary<object, double> IResourceViewInfo.ResourceHeightInfo => resourceHeightInfo;

        /// <summary>
        /// Get the resource appointment count information.
        /// </summary>
        Dictionary<object, int> IResourceViewInfo.ResourceAppointmentsCountInfo => resourceAppointmentCountInfo;

        /// <summary>
        /// Gets the appointment height from TimelineView.
        /// </summary>
        double IResourceViewInfo.TimelineAppointmentHeight => TimelineView.AppointmentHeight;

        /// <summary>
        /// Gets the appointments.
        /// </summary>
        List<SchedulerAppointment> IReminderInfo.Appointments => appointments;

        /// <summary>
        /// Gets the property info cache.
        /// </summary>
        Dictionary<string, AppointmentPropertyInfo> IReminderInfo.PropertyInfoCache => PropertyInfoCache;

        /// <summary>
        /// Gets the time zone.
        /// </summary>
        TimeZoneInfo IReminderInfo.SchedulerTimeZoneInfo => TimeZone;

        /// <summary>
        /// Gets the drag and drop controller.
        /// </summary>
        DragAndDropController IDragAndDropInfo.DragAndDropController => dragAndDropController;

        /// <summary>
        /// Gets the drag and drop setting from scheduler.
        /// </summary>
        DragDropSettings IDragAndDropInfo.DragDropSettings => DragDropSettings;

        /// <summary>
        /// Stays null until a handler is attached to the layout.
        /// </summary>
        object IDragAndDropInfo.PlatformView => layout.Handler?.PlatformView;

        #pragma warning restore all
        #endregion

        #region Methods

        /// <summary>
        /// Forwards the view.
        /// </summary>
        public void Forward()
        {
            // Ignored before the scroll layout exists, while a navigation animation is running, or
            // before any dates are visible.
            if (customScrollLayout == null || customScrollLayout.IsAnimationRunning || visibleDates.Count == 0)
            {
                return;
            }

            // Week count is passed so that month navigation can be checked against the configured
            // number of weeks.
            var numberOfVisibleWeeks = SchedulerViewHelper.GetNumberOfVisibleWeeks(MonthView);

            // Moving forward is blocked when the next range would pass MaximumDateTime.
            if (!SchedulerViewHelper.IsValidNextDatesNavigation(visibleDates, this.View, numberOfVisibleWeeks, this.MaximumDateTime))
            {
                return;
            }
            
            // In RTL the IHeader calls are swapped, so public Forward still moves to the range
            // that passed the next-dates check above.
            if (isRTLLayout)
            {
                ((IHeader)this).Backward();
            }
            else
            {
                ((IHeader)this).Forward();
            }
        }
        /// <summary>
        /// Backwards the view.
        /// </summary>
        public void Backward()
        {
            if (customScrollLayout == null || customScrollLayout.IsAnimationRunning || visibleDates.Count == 0)
            {
                return;
            }

            var numberOfVisibleWeeks = SchedulerViewHelper.GetNumberOfVisibleWeeks(MonthView);

            // Mirror of Forward: the move is blocked when the previous range would go before
            // MinimumDateTime.
            if (!SchedulerViewHelper.IsValidPreviousDatesNavigation(visibleDates, this.View, numberOfVisibleWeeks, this.MinimumDateTime))
            {
                return;
            }

            // Swapped under RTL for the same reason as in Forward.
            if (isRTLLayout)
            {
                ((IHeader)this).Forward();
            }
            else
            {
                ((IHeader)this).Backward();
            }
        }

        /// <summary>
        /// Suspend the appointment view update in the scheduler.
        /// </summary>
        public void SuspendAppointmentViewUpdate()
        {
            // Only sets the flag; ResumeAppointmentViewUpdate clears it again.
            SuspendAppointmentUpdate = true;
        }

        /// <summary>
        /// Resume the appointment view update in schedulear.
        /// </summary>
        public void ResumeAppointmentViewUpdate()
        {
            // Clears the flag set by SuspendAppointmentViewUpdate.
            SuspendAppointmentUpdate = false;
        }
        
        /// <summary>
        /// Called with the newly computed dates. It stores them, raises the view-changed command
        /// when the list instance changed, requests appointments for the new range and refreshes
        /// the header, vertical month header and calendar drop-down.
        /// </summary>
        void IScheduler.UpdateVisibleDates(List<DateTime> visibleDates, List<DateTime> previousVisibleDates, SchedulerView previousScheduleView, List<DateTime> nextViewVisibleDates, List<DateTime> previousViewVisibleDates)
        {   
            // Stored first so that the display date update and IHeader.VisibleDates see the new
            // list.
            this.visibleDates = visibleDates;
            UpdateDisplayDateValue();

            // This compares references: passing the same list instance raises nothing, while a new
            // list holding identical dates still raises the command.
            if (previousVisibleDates != visibleDates)
            {
                // An empty previous list means there was no earlier range, so OldVisibleDates is
                // reported as null, as on the first load.
                var previousDates = previousVisibleDates.Count == 0 ? null : previousVisibleDates;

                SchedulerViewChangedEventArgs args = new SchedulerViewChangedEventArgs()
                {
                    NewView = View,
                    OldView = previousScheduleView
                };

                // Each side is converted with its own view, so the old dates use the previous
                // view's rules.
                args.NewVisibleDates = new ReadOnlyCollection<DateTime>(GetSchedulerVisibleDates(visibleDates, View));
                args.OldVisibleDates = previousDates != null ? new ReadOnlyCollection<DateTime>(GetSchedulerVisibleDates(previousDates, previousScheduleView)) : null;
                
                ((IAppointmentViewInfo)this).TriggerViewChangedCommand(args);
            }

            // Appointments are queried for every update, even when the view-changed command was
            // not raised.
            RaiseQueryAppointments(this.visibleDates);
            headerLayout?.UpdateVisibleDates();

            verticalMonthViewHeader?.UpdateVisibleDatesChange(visibleDates);

            // Runs after UpdateDisplayDateValue, so the drop-down shows the display date taken
            // from the new range.
            calendarViewDropDown?.UpdateCalendarSelectedDate(this.DisplayDate);
        }

        /// <summary>
        /// Keeps View inside AllowedViews. The Default flag means no restriction; otherwise a view
        /// that is not allowed is replaced by the first entry GetAllowedViewCollection returns.
        /// </summary>
        private void UpdateSchedulerView()
        {
            if (!AllowedViews.HasFlag(SchedulerViews.Default))
            {
                List<SchedulerViews> allowedViewCollection = SchedulerViewHelper.GetAllowedViewCollection(AllowedViews);

                // The view is mapped between the two enums by member name, so each SchedulerView
                // name must also exist in SchedulerViews, or Enum.Parse throws.
                if (!allowedViewCollection.Contains((SchedulerViews)Enum.Parse(typeof(SchedulerViews), View.ToString())))
                {
                    // For example, if Day is current and only Week and Month are allowed, View
                    // becomes whichever of those the collection lists first.
                    View = (SchedulerView)Enum.Parse(typeof(SchedulerView), allowedViewCollection.FirstOrDefault().ToString());
                }
            }
        }
        #endregion
    }
}
