using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Platform;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Themes;
using Point = Microsoft.Maui.Graphics.Point;

#if IOS_MAC_CATALYST
using Syncfusion.UIGestures;
#endif

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// The purpose of the class is to represent the SfScheduler control.
    /// </summary>
    /// <remarks>SfScheduler also be referred to as the calendar control that is used to display and work with calendar and appointments. Using this control, the user can easily perform operations on an ever-ending collection of appointments in a visual format similar to a wall calendar.</remarks>
    /// <example>The following example explains how to use the <see cref="SfScheduler"/> view.
    ///
    /// <code>
    /// SfScheduler scheduler = new SfScheduler();
    /// scheduler.AppointmentsSource = new AppointmentCollection();
    /// this.Content = scheduler;
    /// </code>
    /// </example>
    public partial class SfScheduler : View, IResourceViewInfo, IScheduler, IThemeElement, ISchedulerKeyListener
    {
        #region Bindable Properties

        /// <summary>
        /// Identifies the <see cref="View"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is <see cref="SchedulerView.Day"/>.
        /// </value>
        /// <remarks> Using this property, the user can set the SfScheduler control’s view types like Day, Week, WorkWeek, Month, Timeline Day, Timeline Week, Timeline WorkWeek, Timeline Month or Agenda. The default view type is <see cref="SchedulerView.Day"/>.</remarks>
        /// <example>
        /// The following code illustrates how to set the view of the scheduler view using the <see cref="ViewProperty"/> property.
        /// <code>
        /// scheduler.View = SchedulerView.Week;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty ViewProperty =
            BindableProperty.Create(
                nameof(View),
                typeof(SchedulerView),
                typeof(SfScheduler),
                SchedulerView.Day,
                propertyChanged: OnViewChanged);
        
        /// <summary>
        /// Identifies the <see cref="AllowedViews"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is <see cref="SchedulerViews.Default"/>.
        /// </value>
        /// <remarks>Using this property control, you can set type of views for scheduler.</remarks>
        /// <example>
        /// The following code illustrates how to set the Allowed of the scheduler view using the <see cref="AllowedViewsProperty"/> property.
        /// <code>
        /// scheduler.AllowedViews = SchedulerViews.Day|SchedulerViews.Week
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty AllowedViewsProperty =
            BindableProperty.Create(
                nameof(AllowedViews),
                typeof(SchedulerViews),
                typeof(SfScheduler),
                SchedulerViews.Default,
                propertyChanged: OnAllowedViewsChanged);

        /// <summary>
        /// Identifies the <see cref="CalendarType"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is <see cref="CalendarType.Gregorian"/>.
        /// </value>
        /// <remarks> Using this property, the user can set the SfScheduler control’s calendar type like Gregorian, Arabic Hijri, or UmAlQura. The default calendar type is <see cref="CalendarType.Gregorian"/>.</remarks>
        /// <example>
        /// The following code illustrates how to set the scheduler view calendar type using the <see cref="CalendarTypeProperty"/> property.
        /// <code>
        /// scheduler.CalendarType = CalendarType.Gregorian;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty CalendarTypeProperty =
            BindableProperty.Create(
                nameof(CalendarType),
                typeof(CalendarType),
                typeof(SfScheduler),
                CalendarType.Gregorian,
                propertyChanged: OnCalendarTypeChanged);

        /// <summary>
        /// Identifies the <see cref="FirstDayOfWeek"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is <see cref="DayOfWeek.Sunday"/>.
        /// </value>
        /// <remarks> Using this property, the user can set the week starting day on SfScheduler control at month or week views. The default week starting day is <see cref="DayOfWeek.Sunday"/>.</remarks>
        /// <example>
        /// The following code illustrates how to set the scheduler view start day using the <see cref="FirstDayOfWeekProperty"/> property.
        /// <code>
        /// scheduler.FirstDayOfWeek = DayOfWeek.Monday;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty FirstDayOfWeekProperty =
            BindableProperty.Create(
                nameof(FirstDayOfWeek),
                typeof(DayOfWeek),
                typeof(SfScheduler),
                DayOfWeek.Sunday,
                propertyChanged: OnFirstDayOfWeekChanged);

        /// <summary>
        /// Identifies the <see cref="AppointmentTextStyle"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is SchedulerTextStyle.
        /// </value>
        /// <remarks>Using <see cref="AppointmentTextStyle"/> property, the user can customize the appearance of appointment text with options such as font size, font attribute, font family and text color.</remarks>
        /// <example>
        /// The following code illustrates how to set the the appointment text style of scheduler using the AppointmentTextStyle property.
        /// <code>
        /// scheduler.AppointmentTextStyle = new SchedulerTextStyle() { FontSize = 15 , FontAttribute = FontAttributes.Italic, FontFamily = "OpenSansBold",  TextColor = Color.FromArgb("#FF6E1825") };
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty AppointmentTextStyleProperty =
            BindableProperty.Create(
                nameof(AppointmentTextStyle),
                typeof(SchedulerTextStyle),
                typeof(SfScheduler),
                propertyChanged: OnAppointmentTextStyleChanged,
                defaultValueCreator: (BindableObject bindable) => new SchedulerTextStyle()
                {
                    FontSize = -1,
                    TextColor = Microsoft.Maui.Graphics.Colors.Transparent,
                });

        /// <summary>
        /// Identifies the <see cref="DisplayDate"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is <see cref="DateTime.Now"/>.
        /// </value>
        /// <remarks>Using this property, control the visible rows of scheduler, by defining this property.</remarks>
        /// <example>
        /// The following code illustrates how to set the display date of scheduler using the <see cref="DisplayDateProperty"/> property.
        /// <code>
        /// scheduler.DisplayDate = DateTime.Now;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty DisplayDateProperty =
            BindableProperty.Create(nameof(DisplayDate), typeof(DateTime), typeof(SfScheduler), DateTime.Now, propertyChanged: OnDisplayDateChanged);

        /// <summary>
        /// Identifies the <see cref="SelectedDate"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is depend on the current system date.
        /// </value>
        /// <remarks>Using this property, the user can set or get mark the date as selected on scheduler.</remarks>
        /// <example>
        /// The following code illustrates how to set the selected date of the scheduler using the <see cref="SelectedDateProperty"/> property.
        /// <code>
        /// scheduler.SelectedDate = DateTime.Now.Date;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty SelectedDateProperty =
            BindableProperty.Create(
                nameof(SelectedDate),
                typeof(DateTime?),
                typeof(SfScheduler),
                propertyChanged: OnSelectedDateChanged);

        /// <summary>
        /// Identifies the <see cref="MinimumDateTime"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is <see cref="DateTime.MinValue"/>
        /// </value>
        /// <remarks>Using this property, the user can set minimum date and time on SfScheduler control. The default minimum date and time is <see cref="DateTime.MinValue"/></remarks>
        /// <example>
        /// The following code illustrates how to set the minimum date of the scheduler using the <see cref="MinimumDateTimeProperty"/> property.
        /// <code>
        /// scheduler.MinimumDateTime = DateTime.MinValue;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty MinimumDateTimeProperty =
            BindableProperty.Create(
                nameof(MinimumDateTime),
                typeof(DateTime),
                typeof(SfScheduler),
                DateTime.MinValue,
                propertyChanged: OnMinMaxDateChanged);

        /// <summary>
        /// Identifies the <see cref="MaximumDateTime"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is <see cref="DateTime.MaxValue"/>.
        /// </value>
        /// <remarks>Using this property, the user can set maximum date and time on SfScheduler control. The default maximum date and time is <see cref="DateTime.MaxValue"/></remarks>
        /// <example>
        /// The following code illustrates how to set the maximum date of the scheduler using the <see cref="MaximumDateTimeProperty"/> property.
        /// <code>
        /// scheduler.MaximumDateTime = DateTime.MaxValue;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty MaximumDateTimeProperty =
            BindableProperty.Create(
                nameof(MaximumDateTime),
                typeof(DateTime),
                typeof(SfScheduler),
                DateTime.MaxValue,
                propertyChanged: OnMinMaxDateChanged);

        /// <summary>
        /// Identifies the <see cref="TimeZone"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is <see cref="TimeZoneInfo.Local"/>.
        /// </value>
        /// <remarks>
        ///  Using <see cref="TimeZone"/> property, the user can show the appointments based on specific time zone.
        /// </remarks>
        /// <example>
        /// The following code illustrates how to set the timezone of scheduler using the <see cref="TimeZoneProperty"/> property.
        /// <code>
        /// scheduler.TimeZone = TimeZoneInfo.Local;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty TimeZoneProperty =
            BindableProperty.Create(
                nameof(TimeZone),
                typeof(TimeZoneInfo),
                typeof(SfScheduler),
                TimeZoneInfo.Local,
                propertyChanged: OnTimeZoneChanged);

        /// <summary>
        /// Identifies the <see cref="ShowNavigationArrows"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is true.
        /// </value>
        /// <remarks>Using this property, enable or disable the navigation arrows in the header.</remarks>
        /// <example>
        /// The following code illustrates how to enable or disable left and right navigation of scheduler view using the <see cref="ShowNavigationArrowsProperty"/> property.
        /// <code>
        /// scheduler.ShowNavigationArrows = true;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty ShowNavigationArrowsProperty =
            BindableProperty.Create(
                nameof(ShowNavigationArrows),
                typeof(bool),
                typeof(SfScheduler),
                true,
                propertyChanged: OnShowNaviagationArrowsChanged);

        /// <summary>
        /// Identifies the <see cref="ShowDatePickerButton"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is false.
        /// </value>
        /// <remarks>Using this property, you can switch view of SfScheduler for desired date.</remarks>
        /// <example>
        /// The following code illustrates how to enable or disable view switching of scheduler view using the <see cref="ShowDatePickerButtonProperty"/> property.
        /// <code>
        /// scheduler.ShowDatePickerButton = true;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty ShowDatePickerButtonProperty =
            BindableProperty.Create(
                nameof(ShowDatePickerButton),
                typeof(bool),
                typeof(SfScheduler),
                false,
                propertyChanged: OnShowDatePickerButtonChanged);

        /// <summary>
        /// Identifies the <see cref="ShowTodayButton"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is true.
        /// </value>
        /// <remarks>Using this property, the user can enable or disable go back to today’s date button in the header.</remarks>
        /// <example>
        /// The following code illustrates how to enable or disable switching to the current date using the <see cref="ShowTodayButtonProperty"/> property.
        /// <code>
        /// scheduler.ShowTodayButton = true;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty ShowTodayButtonProperty =
            BindableProperty.Create(
                nameof(ShowTodayButton),
                typeof(bool),
                typeof(SfScheduler),
                true,
                propertyChanged: OnShowTodayButtonChanged);

        /// <summary>
        /// Identifies the <see cref="AllowViewNavigation"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is false.
        /// </value>
        /// <remarks>The scheduler control offers a <see cref="AllowViewNavigation"/> property that can be used to enable or disable the navigation on label in scheduler header.</remarks>
        /// <example>
        /// The following code illustrates how to enable or disable navigation of scheduler view using the <see cref="AllowViewNavigationProperty"/> property.
        /// <code>
        /// scheduler.AllowViewNavigation = true;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty AllowViewNavigationProperty =
            BindableProperty.Create(
                nameof(AllowViewNavigation),
                typeof(bool),
                typeof(SfScheduler),
                false);

        /// <summary>
        /// Identifies the <see cref="CellBorderBrush"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is SolidColorBrush.
        /// </value>
        /// <remarks>Using <see cref="CellBorderBrush"/> property, the user can customize the border color of schedule cell.</remarks>
        /// <example>
        /// The following code illustrates how to set the cell border color of scheduler using the <see cref="CellBorderBrushProperty"/> property.
        /// <code>
        /// scheduler.CellBorderBrush = new SolidColorBrush(Color.FromArgb("#007CEE"));
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty CellBorderBrushProperty =
            BindableProperty.Create(
                nameof(CellBorderBrush),
                typeof(Brush),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => new SolidColorBrush(Microsoft.Maui.Graphics.Color.FromArgb("#CAC4D0")),
                propertyChanged: OnCellBorderBrushChanged);

        /// <summary>
        /// Identifies the <see cref="TodayHighlightBrush"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is SolidColorBrush.
        /// </value>
        /// <remarks>Using <see cref="TodayHighlightBrush"/> property, the user can customize the color of today date highlight in scheduler.</remarks>
        /// <example>
        /// The following code illustrates how to set the today highlight color of scheduler using the <see cref="TodayHighlightBrushProperty"/> property.
        /// <code>
        /// scheduler.TodayHighlightBrush = new SolidColorBrush(Colors.Red);
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty TodayHighlightBrushProperty =
            BindableProperty.Create(
                nameof(TodayHighlightBrush),
                typeof(Brush),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => new SolidColorBrush(Microsoft.Maui.Graphics.Color.FromArgb("#6750A4")),
                propertyChanged: OnTodayHighlightChanged);

        /// <summary>
        /// Identifies the <see cref="TodayTextStyle"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is SchedulerTextStyle.
        /// </value>
        /// <remarks>The visibility of today’s date, description may differ from other visible day cells. To highlight today’s date and separate this day cell from other day cells is possible by using the <see cref="TodayTextStyle"/> property. </remarks>
        /// <example>
        /// The following code illustrates how to set the today text style of scheduler using the <see cref="TodayTextStyleProperty"/> property.
        /// <code>
        /// scheduler.TodayTextStyle = new SchedulerTextStyle() { FontSize = 15 , FontAttribute = FontAttributes.Italic, FontFamily = "OpenSansBold",  TextColor = Color.FromArgb("#FF6E1825") };
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty TodayTextStyleProperty =
            BindableProperty.Create(
                nameof(TodayTextStyle),
                typeof(SchedulerTextStyle),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => new SchedulerTextStyle()
                {
                    TextColor = Microsoft.Maui.Graphics.Colors.White,
                },
                propertyChanged: OnTodayTextStyleChanged);

        /// <summary>
        /// Identifies the <see cref="DisabledDateTextStyle"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is SchedulerTextStyle.
        /// </value>
        /// <remarks>Using <see cref="DisabledDateTextStyle"/> property, the user can set disabled date style for Scheduler.</remarks>
        /// <example>
        /// The following code illustrates how to set the style of unbookable date using the <see cref="DisabledDateTextStyleProperty"/> property.
        /// <code>
        /// scheduler.DisabledDateTextStyle = new SchedulerTextStyle() { FontSize = 15 , FontAttribute = FontAttributes.Italic, FontFamily = "OpenSansBold",  TextColor = Color.FromArgb("#FF6E1825") };
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty DisabledDateTextStyleProperty =
            BindableProperty.Create(
                nameof(DisabledDateTextStyle),
                typeof(SchedulerTextStyle),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => new SchedulerTextStyle()
                {
                    TextColor = Microsoft.Maui.Graphics.Color.FromArgb("#1C1B1F").WithAlpha(0.38f),
                },
                propertyChanged: OnDisableDateStyleChanged);

        /// <summary>
        /// Identifies the <see cref="DisabledDateBackground"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is SolidColorBrush.
        /// </value>
        /// <remarks>Using <see cref="DisabledDateBackground"/> property, the user can customize the background of unbookable date in scheduler.</remarks>
        /// <example>
        /// The following code illustrates how to set the non selectable date background color of scheduler using the <see cref="DisabledDateBackgroundProperty"/> property.
        /// <code>
        /// scheduler.DisabledDateBackground = new SolidColorBrush(Color.FromArgb("#007CEE"));
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty DisabledDateBackgroundProperty =
            BindableProperty.Create(
                nameof(DisabledDateBackground),
                typeof(Brush),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => new SolidColorBrush(Microsoft.Maui.Graphics.Color.FromArgb("#1C1B1F").WithAlpha(0.04f)),
                propertyChanged: OnDisableDateBackgroundChanged);

        /// <summary>
        /// Identifies the <see cref="SelectedCellBackground"/> bindable property.
        /// </summary>
        /// <remarks>Using <see cref="SelectedCellBackground"/> property, the user can customize the appearance of the selected cell.</remarks>
        /// <value>
        /// The default value of this property is SolidColorBrush.
        /// </value>
        /// <example>
        /// The following code illustrates how to set the color of selected cell in scheduler using the <see cref="SelectedCellBackgroundProperty"/> property.
        /// <code>
        /// scheduler.SelectedCellBackground = new SolidColorBrush(Colors.Red);
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty SelectedCellBackgroundProperty =
            BindableProperty.Create(
                nameof(SelectedCellBackground),
                typeof(Brush),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => Brush.Blue,
                propertyChanged: OnSelectionColorChanged);

        /// <summary>
        /// Identifies the <see cref="CellSelectionView"/> bindable property.
        /// </summary>
        /// <remarks>
        /// Using <see cref="CellSelectionView"/> property, the user can customize the cell selection view for each views separately.
        /// </remarks>
        /// <example>
        /// The following code illustrates how to set the cell selection view of scheduler using the <see cref="CellSelectionViewProperty"/> property.
        /// <code>
        /// scheduler.CellSelectionView = new SchedulerCellSelectionView() { DayView = new SchedulerDayViewSelectionView() { SelectionBackgroundColor = Colors.Blue } };
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty CellSelectionViewProperty =
            BindableProperty.Create(
                nameof(CellSelectionView),
                typeof(SchedulerCellSelectionView),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => new SchedulerCellSelectionView(),
                propertyChanged: OnCellSelectionPropertyChanged);

        /// <summary>
        /// Identifies the <see cref="AppointmentsSource"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is null.
        /// </value>
        /// <remarks>Using this property <see cref="AppointmentsSource"/>, the user can set collection of appointments as source in SfScheduler.</remarks>
        /// <example>
        /// The following code illustrates how to set the appointment source of scheduler using the <see cref="AppointmentsSourceProperty"/> property.
        /// <code>
        /// scheduler.AppointmentsSource = new AppointmentCollection();
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty AppointmentsSourceProperty =
            BindableProperty.Create(
                nameof(AppointmentsSource),
                typeof(object),
                typeof(SfScheduler),
                null,
                propertyChanged: OnAppointmentsSourceChanged);

        /// <summary>
        /// Identifies the <see cref="DaysView"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is SchedulerDaysView.
        /// </value>
        /// <remarks>Using <see cref="DaysView"/> property, the user can customize the appearance of scheduler in days, week and workweek views.</remarks>
        /// <example>
        /// The following code illustrates how to customize the appearance of week view using the <see cref="DaysViewProperty"/> property.
        /// <code>
        /// scheduler.DaysView = new SchedulerDaysView()
        /// {
        ///        AppointmentBackground = Colors.Blue,
        ///        AppointmentHeight = 55,
        ///        AppointmentPadding = new Thickness(4),
        ///        TimeLabelStyle = new SchedulerTextStyle() {FontSize = 20, FontAttribute = FontAttributes.Italic, FontFamily = "OpenSansBold",  TextColor = Color.FromArgb("#FF6E1825") },
        ///        AppointmentTextStyle=new SchedulerTextStyle() {FontSize = 15, FontAttribute = FontAttributes.Bold, FontFamily = "OpenSansBold",  TextColor = Color.FromArgb("#FF6E1825") },
        /// };
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty DaysViewProperty =
            BindableProperty.Create(
                nameof(DaysView),
                typeof(SchedulerDaysView),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => new SchedulerDaysView(),
                propertyChanged: OnDayViewSettingsChanged);

        /// <summary>
        /// Identifies the <see cref="TimelineView"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is SchedulerTimelineView.
        /// </value>
        /// <remarks>Using <see cref="TimelineView"/> property, the user can customize the appearance of scheduler in timeline views.</remarks>
        /// <example>
        /// The following code illustrates how to customize the appearance of timeline view using the <see cref="TimelineViewProperty"/> property.
        /// <code>
        /// scheduler.TimelineView = new SchedulerTimelineView()
        /// {
        ///        AppointmentBackground = Colors.Blue,
        ///        HeaderTextStyle = new SchedulerTextStyle() {FontSize = 20, FontAttribute = FontAttributes.Italic, FontFamily = "OpenSansBold",  TextColor = Color.FromArgb("#FF6E1825") },
        ///        AppointmentTextStyle= new SchedulerTextStyle() {FontSize = 15, FontAttribute = FontAttributes.Bold, FontFamily = "OpenSansBold",  TextColor = Color.FromArgb("#FF6E1825") },
        /// };
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty TimelineViewProperty =
            BindableProperty.Create(
                nameof(TimelineView),
                typeof(SchedulerTimelineView),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => new SchedulerTimelineView(),
                propertyChanged: OnTimelineViewSettingsChanged);

        /// <summary>
        /// Identifies the <see cref="MonthView"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is SchedulerMonthView.
        /// </value>
        /// <remarks>Using <see cref="MonthView"/> property, the user can customize the appearance of scheduler month view.</remarks>
        /// <example>
        /// The following code illustrates how to customize the appearance of month view using the <see cref="MonthViewProperty"/> property.
        /// <code>
        /// scheduler.MonthView = new SchedulerMonthView()
        /// {
        ///        AppointmentBackground = Colors.Blue,
        ///        AppointmentHeight = 60,
        ///        HeaderTextFormat = "MMM",
        ///        HeaderTextStyle = new SchedulerTextStyle() { FontSize = 20, FontAttribute = FontAttributes.Italic, FontFamily = "OpenSansBold",  TextColor = Color.FromArgb("#FF6E1825") }
        /// };
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty MonthViewProperty =
            BindableProperty.Create(
                nameof(MonthView),
                typeof(SchedulerMonthView),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => new SchedulerMonthView(),
                propertyChanged: OnMonthViewSettingsChanged);

        /// <summary>
        /// Identifies the <see cref="AgendaView"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is SchedulerAgendaView.
        /// </value>
        /// <remarks>Using <see cref="AgendaView"/> property, the user can Customize the appearance of scheduler in Agenda view.</remarks>
        /// <example>
        /// The following code illustrates how to Customize the appearance of agenda view using the <see cref="AgendaViewProperty"/> property.
        /// <code>
        /// scheduler.AgendaView = new SchedulerAgendaView()
        /// {
        ///        AppointmentBackground = Colors.Blue,
        ///        MonthTextFormat = "MMMM, yyyy",
        ///        HeaderTextFormat = "DD"
        /// };
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty AgendaViewProperty =
            BindableProperty.Create(
                nameof(AgendaView),
                typeof(SchedulerAgendaView),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => new SchedulerAgendaView(),
                propertyChanged: OnAgendaViewSettingsChanged);

        /// <summary>
        /// Identifies the <see cref="WeekNumberStyle"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is SchedulerWeekNumberStyle.
        /// </value>
        /// <remarks>Using this property <see cref="WeekNumberStyle"/>, the user can set the week number style of SfScheduler control month.</remarks>
        /// <example>
        /// The following code illustrates how to set the week number style of scheduler using the <see cref="WeekNumberStyleProperty"/> property.
        /// <code>
        /// scheduler.WeekNumberStyle = new SchedulerWeekNumberStyle() { BackgroundColor = Colors.Blue, FontSize = 15 , FontAttribute = FontAttributes.Italic, FontFamily = "OpenSansBold",  TextColor = Color.FromArgb("#FF6E1825") };
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty WeekNumberStyleProperty =
            BindableProperty.Create(
                nameof(WeekNumberStyle),
                typeof(SchedulerWeekNumberStyle),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => new SchedulerWeekNumberStyle(),
                propertyChanged: OnWeekNumberStyleChanged);

        /// <summary>
        /// Identifies the <see cref="ShowWeekNumber"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is false.
        /// </value>
        /// <remarks>The scheduler control offers a <see cref="ShowWeekNumber"/> property that can be used to show the week number at right side of week row in month view.</remarks>
        /// <example>
        /// The following code illustrates how to show or hide the week number in scheduler using the <see cref="ShowWeekNumberProperty"/> property.
        /// <code>
        /// scheduler.ShowWeekNumber = false;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty ShowWeekNumberProperty =
            BindableProperty.Create(
                nameof(ShowWeekNumber),
                typeof(bool),
                typeof(SfScheduler),
                false,
                propertyChanged: OnShowWeekNumberChanged);

        /// <summary>
        /// Identifies the <see cref="AppointmentMapping"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is null.
        /// </value>
        /// <remarks>Using <see cref="SchedulerAppointmentMapping"/> property, the user can change the appearance of individual appointment in scheduler view.</remarks>
        /// <example>
        /// The following code illustrates how to customize the appearance of individual appointments in scheduler using the <see cref="AppointmentMappingProperty"/> property.
        /// <code>
        /// scheduler.AppointmentMapping = new SchedulerAppointmentMapping();
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty AppointmentMappingProperty =
            BindableProperty.Create(
                nameof(AppointmentMapping),
                typeof(SchedulerAppointmentMapping),
                typeof(SfScheduler));

        /// <summary>
        /// Identifies the <see cref="SelectedAppointmentBackground"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is null.
        /// </value>
        /// <remarks>Using this property, the user can get or set brush for the background color of the selected appointment.</remarks>
        /// <example>
        /// The following code illustrates how to set the color of selected appointment in scheduler using the <see cref="SelectedAppointmentBackgroundProperty"/> property.
        /// <code>
        /// scheduler.SelectedAppointmentBackground = new SolidColorBrush(Colors.Red);
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty SelectedAppointmentBackgroundProperty =
            BindableProperty.Create(
                nameof(SelectedAppointmentBackground),
                typeof(Brush),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => null,
                propertyChanged: OnSelectedAppointmentBackgroundChanged);

        /// <summary>
        /// Identifies the <see cref="HeaderView"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is SchedulerHeaderView.
        /// </value>
        /// <remarks>You can customize the header, using  <see cref="HeaderView"/> to customize the appearance of header view such as text, text style and various other elements.</remarks>
        /// <example>
        /// The following code illustrates how to set the background color of header view using the <see cref="HeaderViewProperty"/> property.
        /// <code>
        /// scheduler.HeaderView = new SchedulerHeaderView()
        /// {
        ///    Background = Colors.Blue,
        ///    TextStyle = new SchedulerTextStyle() {FontSize = 16, FontAttribute = FontAttributes.Italic, FontFamily = "OpenSansBold", TextColor = Color.FromArgb("#FF6E1825") }
        /// };
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty HeaderViewProperty =
            BindableProperty.Create(
                nameof(HeaderView),
                typeof(SchedulerHeaderView),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => new SchedulerHeaderView(),
                propertyChanged: OnHeaderSettingsChanged);

        /// <summary>
        /// Identifies the <see cref="ShowBusyIndicator"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is false.
        /// </value>
        /// <remarks>Using <see cref="ShowBusyIndicator"/> property, the user can enable or disable process indicator when appointment query in progress.</remarks>
        /// <example>
        /// The following code illustrates how to enable or disable showing of busy indicator using the <see cref="ShowBusyIndicatorProperty"/> property.
        /// <code>
        /// scheduler.ShowBusyIndicator = false;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty ShowBusyIndicatorProperty =
            BindableProperty.Create(
                nameof(ShowBusyIndicator),
                typeof(bool),
                typeof(SfScheduler),
                null,
                propertyChanged: OnShowBusyIndicatoryChanged);

        /// <summary>
        /// Identifies the <see cref="QueryAppointmentsCommand"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is null.
        /// </value>
        /// <remarks>
        /// To load huge volumes of data asynchronously, SfScheduler relies on the QueryAppointmentsForResources and QueryAppointmentsForView events. 
        /// Use the <see cref="QueryAppointmentsCommand"/> property, when using the MVVM pattern.
        /// </remarks>
        /// <example>
        /// <code>
        /// In the following example, you need to customize the command defined in the view model using the command pattern, and pass the same to the <see cref="QueryAppointmentsCommand"/> property.
        /// </code>
        /// <code><![CDATA[
        /// <ContentPage xmlns="http://schemas.microsoft.com/dotnet/2021/maui"  
        ///             xmlns:x="http://schemas.microsoft.com/winfx/2009/xaml" 
        ///             xmlns:sf="clr-namespace:Syncfusion.Maui.Scheduler;assembly=Syncfusion.Maui.Scheduler" 
        ///             x:Class="SchedulerQuickStart.QueryAppointmentsCommand"> 
        ///             <ContentPage.BindingContext> 
        ///                 <local:QueryViewModel/> 
        ///             </ContentPage.BindingContext> 
        ///             <ContentPage.Content> 
        ///                 <sf:SfScheduler QueryAppointmentsCommand = "{Binding Command}"/> 
        ///                 <sf:SfScheduler.View> 
        ///                     <sf:SchedulerView>Day</sf:SchedulerView> 
        ///                 </sf:SfScheduler.View> 
        ///             </ContentPage.Content> 
        /// </ContentPage>
        /// ]]></code>
        /// <code>
        /// In the following code snippet, uses the command pattern to implement a command <INLINE> { get; set; }</INLINE>.
        /// </code>
        /// <code>
        /// using Syncfusion.Maui.Scheduler;
        /// using System.Windows.Input;
        /// 
        /// namespace Maui.SchedulerMVVM
        /// {
        ///    public partial class QueryAppointmentsCommand : ContentPage
        ///       {
        ///         public QueryAppointmentsCommand()
        ///         {
        ///             InitializeComponent();
        ///         }
        ///         public class QueryViewModel
        ///         {
        ///             public QueryViewModel()
        ///             {
        ///                 this.Command = new QueryCommand();
        ///             }
        ///             public ICommand? Command { get; set; }
        ///         }
        ///     }
        /// }
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty QueryAppointmentsCommandProperty =
            BindableProperty.Create(
                nameof(QueryAppointmentsCommand),
                typeof(ICommand),
                typeof(SfScheduler),
                null);

        /// <summary>
        /// Identifies the <see cref="TappedCommand"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is null
        /// </value>
        /// <remarks>Executes when the Tapped gesture is performed.</remarks>
        /// <example>
        /// <code>
        /// In the following example, you need to customize the command defined in the view model using the command pattern, and pass the same to the <see cref="TappedCommand"/> property.
        /// </code>
        /// <code><![CDATA[
        ///  XAML:
        /// <ContentPage xmlns="http://schemas.microsoft.com/dotnet/2021/maui"  
        ///             xmlns:x="http://schemas.microsoft.com/winfx/2009/xaml" 
        ///             xmlns:sf="clr-namespace:Syncfusion.Maui.Scheduler;assembly=Syncfusion.Maui.Scheduler" 
        ///             x:Class="SchedulerQuickStart.TappedCommand"> 
        ///             <ContentPage.BindingContext> 
        ///                 <local:TappedViewModel/> 
        ///             </ContentPage.BindingContext> 
        ///             <ContentPage.Content> 
        ///                 <sf:SfScheduler TappedCommand = "{Binding Command}"/> 
        ///                 <sf:SfScheduler.View> 
        ///                     <sf:SchedulerView>Day</sf:SchedulerView> 
        ///                 </sf:SfScheduler.View> 
        ///             </ContentPage.Content> 
        /// </ContentPage>
        /// ]]></code>
        /// <code>
        /// In the following code snippet, uses the command pattern to implement a command <INLINE> { get; set; }</INLINE>.
        /// </code>
        /// <code>
        /// using Syncfusion.Maui.Scheduler;
        /// using System.Windows.Input;
        /// 
        /// namespace SchedulerSamples.SchedulerMVVM
        /// {
        ///     public partial class TappedCommand : ContentPage
        ///     {
        ///        public TappedCommand()
        ///        {
        ///            InitializeComponent();
        ///        }
        ///        public class TappedViewModel
        ///        {
        ///            public TappedViewModel()
        ///            {
        ///                this.Command = new TappedCommand();
        ///            }
        ///            public ICommand? Command { get; set; }
        ///        }
        ///    }
        /// }
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty TappedCommandProperty =
            BindableProperty.Create(
                nameof(TappedCommand),
                typeof(ICommand),
                typeof(SfScheduler),
                null);

        /// <summary>
        /// Identifies the <see cref="DoubleTappedCommand"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is null.
        /// </value>
        /// <remarks>Executes when the DoubleTapped gesture is performed.</remarks>
        /// <example>
        /// <code>
        /// In the following example, you need to customize the command defined in the view model using the command pattern, and pass the same to the <see cref="DoubleTappedCommand"/> property.
        /// </code>
        /// <code><![CDATA[
        ///  XAML:
        /// <ContentPage xmlns="http://schemas.microsoft.com/dotnet/2021/maui"  
        ///             xmlns:x="http://schemas.microsoft.com/winfx/2009/xaml" 
        ///             xmlns:sf="clr-namespace:Syncfusion.Maui.Scheduler;assembly=Syncfusion.Maui.Scheduler" 
        ///             x:Class="SchedulerQuickStart.DoubleTappedCommand"> 
        ///             <ContentPage.BindingContext> 
        ///                 <local:DoubleTappedViewModel/> 
        ///             </ContentPage.BindingContext> 
        ///             <ContentPage.Content> 
        ///                 <sf:SfScheduler DoubleTappedCommand = "{Binding Command}"/> 
        ///                 <sf:SfScheduler.View> 
        ///                     <sf:SchedulerView>Day</sf:SchedulerView> 
        ///                 </sf:SfScheduler.View> 
        ///             </ContentPage.Content> 
        /// </ContentPage>
        /// ]]></code>
        /// <code>
        /// In the following code snippet, uses the command pattern to implement a command <INLINE> { get; set; }</INLINE>.
        /// </code>
        /// <code>
        /// using Syncfusion.Maui.Scheduler;
        /// using System.Windows.Input;
        /// 
        /// namespace SchedulerSamples.SchedulerMVVM
        /// {
        ///     public partial class DoubleTappedCommand : ContentPage
        ///     {
        ///          public DoubleTappedCommand()
        ///          {
        ///              InitializeComponent();
        ///          }
        ///          public class DoubleTappedViewModel
        ///          {
        ///              public DoubleTappedViewModel()
        ///              {
        ///                  this.Command = new DoubleTappedCommand();
        ///              }
        ///              public ICommand? Command { get; set; }
        ///          }
        ///      }
        /// }
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty DoubleTappedCommandProperty =
            BindableProperty.Create(
                nameof(DoubleTappedCommand),
                typeof(ICommand),
                typeof(SfScheduler),
                null);

        /// <summary>
        /// Identifies the <see cref="LongPressedCommand"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is null.
        /// </value>
        /// <remarks>Executes when the LongPressed gesture is performed.</remarks>
        /// <example>
        /// <code>
        /// In the following example, you need to customize the command defined in the view model using the command pattern, and pass the same to the <see cref="LongPressedCommand"/> property.
        /// </code>
        /// <code><![CDATA[
        ///  XAML:
        /// <ContentPage xmlns="http://schemas.microsoft.com/dotnet/2021/maui"  
        ///             xmlns:x="http://schemas.microsoft.com/winfx/2009/xaml" 
        ///             xmlns:sf="clr-namespace:Syncfusion.Maui.Scheduler;assembly=Syncfusion.Maui.Scheduler" 
        ///             x:Class="SchedulerQuickStart.LongPressedCommand"> 
        ///             <ContentPage.BindingContext> 
        ///                 <local:LongPressedViewModel/> 
        ///             </ContentPage.BindingContext> 
        ///             <ContentPage.Content> 
        ///                 <sf:SfScheduler LongPressedCommand="{Binding Command}"/> 
        ///                 <sf:SfScheduler.View> 
        ///                     <sf:SchedulerView>Day</sf:SchedulerView> 
        ///                 </sf:SfScheduler.View> 
        ///             </ContentPage.Content> 
        /// </ContentPage>
        /// ]]></code>
        /// <code>
        /// In the following code snippet, uses the command pattern to implement a command <INLINE> { get; set; }</INLINE>.
        /// </code>
        /// <code>
        /// using Syncfusion.Maui.Scheduler;
        /// using System.Windows.Input;
        /// 
        /// namespace SchedulerSamples.SchedulerMVVM
        /// {
        ///     public partial class LongPressedCommand : ContentPage
        ///     {
        ///          public LongPressedCommand()
        ///          {
        ///              InitializeComponent();
        ///          }
        ///          public class LongPressedViewModel
        ///          {
        ///              public LongPressedViewModel()
        ///              {
        ///                  this.Command = new LongPressedCommand();
        ///              }
        ///              public ICommand Command { get; set; }
        ///          }
        ///      }
        /// }
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty LongPressedCommandProperty =
            BindableProperty.Create(
                nameof(LongPressedCommand),
                typeof(ICommand),
                typeof(SfScheduler),
                null);

        /// <summary>
        /// Identifies the <see cref="SelectionChangedCommand"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is null.
        /// </value>
        /// <remarks>Executes when the selection changed gesture is performed.</remarks>
        /// <example>
        /// <code>
        /// In the following example, you need to customize the command defined in the view model using the command pattern, and pass the same to the <see cref="SelectionChangedCommand"/> property.
        /// </code>
        /// <code><![CDATA[
        ///  XAML:
        /// <ContentPage xmlns="http://schemas.microsoft.com/dotnet/2021/maui"  
        ///             xmlns:x="http://schemas.microsoft.com/winfx/2009/xaml" 
        ///             xmlns:sf="clr-namespace:Syncfusion.Maui.Scheduler;assembly=Syncfusion.Maui.Scheduler" 
        ///             x:Class="SchedulerQuickStart.SelectionChangedCommand"> 
        ///             <ContentPage.BindingContext> 
        ///                 <local:SelectionChangedViewModel/> 
        ///             </ContentPage.BindingContext> 
        ///             <ContentPage.Content> 
        ///                 <sf:SfScheduler SelectionChangedCommand = "{Binding Command}"/> 
        ///                 <sf:SfScheduler.View> 
        ///                     <sf:SchedulerView>Day</sf:SchedulerView> 
        ///                 </sf:SfScheduler.View> 
        ///             </ContentPage.Content> 
        /// </ContentPage>
        /// ]]></code>
        /// <code>
        /// In the following code snippet, uses the command pattern to implement a command <INLINE> { get; set; }</INLINE>.
        /// </code>
        /// <code>
        /// using Syncfusion.Maui.Scheduler;
        /// using System.Windows.Input;
        /// 
        /// namespace SchedulerSamples.SchedulerMVVM
        /// {
        ///     public partial class SelectionChangedCommand : ContentPage
        ///     {
        ///          public SelectionChangedCommand()
        ///          {
        ///              InitializeComponent();
        ///          }
        ///          public class SelectionChangedViewModel
        ///          {
        ///              public SelectionChangedViewModel()
        ///              {
        ///                  this.Command = new SelectionChangedCommand();
        ///              }
        ///              public ICommand? Command { get; set; }
        ///          }
        ///      }
        /// }
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty SelectionChangedCommandProperty =
            BindableProperty.Create(
                nameof(SelectionChangedCommand),
                typeof(ICommand),
                typeof(SfScheduler),
                null);

        /// <summary>
        /// Identifies the <see cref="ViewChangedCommand"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is null.
        /// </value>
        /// <remarks>Executes when the <see cref="View"/> of the <see cref="SfScheduler"/> changed.</remarks>
        /// <example>
        /// <code>
        /// In the following example, you need to customize the command defined in the view model using the command pattern, and pass the same to the <see cref="ViewChangedCommand"/> property.
        /// </code>
        /// <code><![CDATA[
        ///  XAML:
        /// <ContentPage xmlns="http://schemas.microsoft.com/dotnet/2021/maui"  
        ///             xmlns:x="http://schemas.microsoft.com/winfx/2009/xaml" 
        ///             xmlns:sf="clr-namespace:Syncfusion.Maui.Scheduler;assembly=Syncfusion.Maui.Scheduler" 
        ///             x:Class="SchedulerQuickStart.ViewChangedCommand"> 
        ///             <ContentPage.BindingContext> 
        ///                 <local:ViewChangedViewModel/> 
        ///             </ContentPage.BindingContext> 
        ///             <ContentPage.Content> 
        ///                 <sf:SfScheduler ViewChangedCommand="{Binding Command}"/> 
        ///                 <sf:SfScheduler.View> 
        ///                     <sf:SchedulerView>Day</sf:SchedulerView> 
        ///                 </sf:SfScheduler.View> 
        ///             </ContentPage.Content> 
        /// </ContentPage>
        /// ]]></code>
        /// <code>
        /// In the following code snippet, uses the command pattern to implement a command <INLINE> { get; set; }</INLINE>.
        /// </code>
        /// <code>
        /// using Syncfusion.Maui.Scheduler;
        /// using System.Windows.Input;
        /// 
        /// namespace SchedulerSamples.SchedulerMVVM
        /// {
        ///     public partial class ViewChangedCommand : ContentPage
        ///      {
        ///          public ViewChangedCommand()
        ///          {
        ///              InitializeComponent();
        ///          }
        ///          public class ViewChangedViewModel
        ///          {
        ///              public ViewChangedViewModel()
        ///              {
        ///                  this.Command = new ViewChangedCommand();
        ///              }
        ///              public ICommand? Command { get; set; }
        ///          }
        ///      }
        /// }
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty ViewChangedCommandProperty =
            BindableProperty.Create(
                nameof(ViewChangedCommand),
                typeof(ICommand),
                typeof(SfScheduler),
                null);

        /// <summary>
        /// Identifies the <see cref="BusyIndicatorTemplate"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is null.
        /// </value>
        /// <remarks>Using <see cref="BusyIndicatorTemplate"/> property, the user can set the custom control as busy indicator, which will appear when appointment query in progress.</remarks>
        /// <example>
        /// The following code illustrates how to set the busy indicator template of scheduler using the <see cref="BusyIndicatorTemplateProperty"/> property.
        /// <code>
        /// scheduler.BusyIndicatorTemplate = new DataTemplate(() =>
        ///                                  {
        ///                                    this.activityIndicator = new ActivityIndicator() { Color = Colors.Red, Scale = 2 };
        ///                                    return this.activityIndicator;
        ///                                  });
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty BusyIndicatorTemplateProperty =
            BindableProperty.Create(
                nameof(BusyIndicatorTemplate),
                typeof(DataTemplate),
                typeof(SfScheduler),
                null);

        /// <summary>
        /// Identifies the <see cref="ResourceView"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is SchedulerResourceView.
        /// </value>
        /// <remarks>Using <see cref="ResourceView"/> property, the user can customize the appearance of scheduler’s resource.</remarks>
        /// <example>
        /// The following code illustrates how to customize the appearance of scheduler resource using the <see cref="ResourceViewProperty"/> property.
        /// <code>
        /// scheduler.ResourceView = new SchedulerResourceView()
        ///  {
        ///       AppointmentBackGround = Color.FromArgb("#727653"),
        ///       HeaderStyle = new SchedulerTextStyle() {FontSize = 16, FontAttribute = FontAttributes.Italic, FontFamily = "OpenSansBold",  TextColor = Color.FromArgb("#FF6E1825") },
        ///       AppointmentTextStyle = new SchedulerTextStyle() {FontSize = 15, FontAttribute = FontAttributes.Bold, FontFamily = "OpenSansBold",  TextColor = Color.FromArgb("#FF6E1825") },
        ///       SpacingBetweenResource = 5,
        ///       ResourceToLine = 15,
        ///       DayViewResourceAppointmentHeight = 70,
        ///       TimelineViewResourceAppointmentHeight = 40
        ///   };
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty ResourceViewProperty =
            BindableProperty.Create(
                nameof(ResourceView),
                typeof(SchedulerResourceView),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => new SchedulerResourceView(),
                propertyChanged: OnResourceViewSettingsChanged);

        /// <summary>
        /// Identifies the <see cref="EnableReminder"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is false.
        /// </value>
        /// <remarks>Using this property, the user can set or get whether to show reminder for the appointment which has alert reminder.</remarks>
        /// <example>
        /// The following code illustrates how to enable or disable showing of alert for appointment using the <see cref="EnableReminderProperty"/> property.
        /// <code>
        /// scheduler.EnableReminder = true;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty EnableReminderProperty =
            BindableProperty.Create(
                nameof(EnableReminder),
                typeof(bool),
                typeof(SfScheduler),
                false,
                propertyChanged: OnEnableReminderChanged);

        /// <summary>
        /// Identifies the <see cref="AllowAppointmentDrag"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value of this property is true.
        /// </value>
        /// <remarks> Using <see cref="AllowAppointmentDrag"/> property, the user can enable or disable dragging of appointments.</remarks>
        /// <example>
        /// The following code illustrates how to enable or disable dragging of appointments using the <see cref="AllowAppointmentDragProperty"/> property.
        /// <code>
        /// scheduler.AllowAppointmentDrag = true;
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty AllowAppointmentDragProperty =
            BindableProperty.Create(
                nameof(AllowAppointmentDrag),
                typeof(bool),
                typeof(SfScheduler),
                true,
                propertyChanged: OnAllowAppointmentDragPropertyChanged);

        /// <summary>
        /// Identifies the <see cref="DragDropSettings"/> bindable property.
        /// </summary>
        /// <remarks>
        /// Using <see cref="DragDropSettings"/> property, the user can enable or disable the dragging of appointment for user actions such as selection, navigation and program. By default, in <see cref="DragDropSettings.ControlActionTrigger"/>, selection for day, week and timeline is enabled, navigation is enabled for all the views and all the appointments can be moved to a time slot that is not occupied by another appointment.
        /// </remarks>
        /// <example>
        /// The following code illustrates how to enable the drag and drop option for half an hour interval time and to enable the drag and drop option immediately using the <see cref="DragDropSettingsProperty"/> property.
        /// <code>
        /// scheduler.DragDropSettings = new DragDropSettings()
        /// {
        ///     ControlActionTrigger = new ControlActionTrigger() { SelectionDuration = new TimeSpan(0, 30, 0), NavigationDuration = TimeSpan.Zero, SelectionExecution = ExecutionMode.EnabledOnTap, NavigationExecution = ExecutionMode.EnabledOnTap },
        /// };
        /// </code>
        /// </example>
        [Preserve(Conditional = true)]
        public static readonly BindableProperty DragDropSettingsProperty =
            BindableProperty.Create(
                nameof(DragDropSettings),
                typeof(DragDropSettings),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => new DragDropSettings());

        internal static readonly BindableProperty SchedulerHoverColorProperty =
            BindableProperty.Create(
                nameof(SchedulerHoverColor),
                typeof(Color),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => null);


        internal static readonly BindableProperty AgendaViewAppointmentTextColorProperty =
            BindableProperty.Create(
                nameof(AgendaViewAppointmentTextColor),
                typeof(Color),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => null);

        internal static readonly BindableProperty MoreAppointmentIndicatorColorProperty =
            BindableProperty.Create(
                nameof(MoreAppointmentIndicatorColor),
                typeof(Color),
                typeof(SfScheduler),
                defaultValueCreator: (Microsoft.Maui.Controls.BindableObject bindable) => null);

        internal static readonly BindableProperty SuspendAppointmentUpdateProperty =
            BindableProperty.Create(
                nameof(SuspendAppointmentUpdate),
                typeof(bool),
                typeof(SfScheduler),
                false,
                propertyChanged: OnSuspendAppointmentsUpdatePropertyChanged);
        #endregion
    }
}
