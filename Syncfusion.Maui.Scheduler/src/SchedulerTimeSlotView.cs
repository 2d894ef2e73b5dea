using System.Collections.ObjectModel;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The settings the day, week and timeline views share: hours, time interval, non-working days, time regions, time ruler and current-time indicator.
/// </summary>
public class SchedulerTimeSlotView : Element, IThemeElement
{
    /// <summary>
    /// Identifies the <see cref="StartHour"/> dependency property.
    /// </summary>
    public static readonly BindableProperty StartHourProperty =
        BindableProperty.Create(nameof(StartHour), typeof(double), typeof(SchedulerTimeSlotView), defaultValue: 0d, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerTimeSlotView)bindable).RaisePropertyChanged(nameof(StartHour), oldValue));

    /// <summary>
    /// Identifies the <see cref="EndHour"/> dependency property.
    /// </summary>
    public static readonly BindableProperty EndHourProperty =
        BindableProperty.Create(nameof(EndHour), typeof(double), typeof(SchedulerTimeSlotView), defaultValue: 24d, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerTimeSlotView)bindable).RaisePropertyChanged(nameof(EndHour), oldValue));

    /// <summary>
    /// Identifies the <see cref="TimeInterval"/> dependency property.
    /// </summary>
    public static readonly BindableProperty TimeIntervalProperty =
        BindableProperty.Create(nameof(TimeInterval), typeof(TimeSpan), typeof(SchedulerTimeSlotView), defaultValue: TimeSpan.FromMinutes(60), propertyChanged: (bindable, oldValue, newValue) => ((SchedulerTimeSlotView)bindable).RaisePropertyChanged(nameof(TimeInterval), oldValue));

    /// <summary>
    /// Identifies the <see cref="MinimumAppointmentDuration"/> dependency property.
    /// </summary>
    public static readonly BindableProperty MinimumAppointmentDurationProperty =
        BindableProperty.Create(nameof(MinimumAppointmentDuration), typeof(TimeSpan), typeof(SchedulerTimeSlotView), defaultValue: TimeSpan.Zero, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerTimeSlotView)bindable).RaisePropertyChanged(nameof(MinimumAppointmentDuration), oldValue));

    /// <summary>
    /// Identifies the <see cref="NonWorkingDays"/> dependency property.
    /// </summary>
    public static readonly BindableProperty NonWorkingDaysProperty =
        BindableProperty.Create(nameof(NonWorkingDays), typeof(SchedulerWeekDays), typeof(SchedulerTimeSlotView), defaultValue: SchedulerWeekDays.Saturday | SchedulerWeekDays.Sunday, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerTimeSlotView)bindable).RaisePropertyChanged(nameof(NonWorkingDays), oldValue));

    /// <summary>
    /// Identifies the <see cref="NumberOfVisibleDays"/> dependency property.
    /// </summary>
    public static readonly BindableProperty NumberOfVisibleDaysProperty =
        BindableProperty.Create(nameof(NumberOfVisibleDays), typeof(int), typeof(SchedulerTimeSlotView), defaultValue: -1, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerTimeSlotView)bindable).RaisePropertyChanged(nameof(NumberOfVisibleDays), oldValue));

    /// <summary>
    /// Identifies the <see cref="TimeRegions"/> dependency property.
    /// </summary>
    public static readonly BindableProperty TimeRegionsProperty =
        BindableProperty.Create(nameof(TimeRegions), typeof(ObservableCollection<SchedulerTimeRegion>), typeof(SchedulerTimeSlotView), defaultValueCreator: bindable => new ObservableCollection<SchedulerTimeRegion>(), propertyChanged: (bindable, oldValue, newValue) => ((SchedulerTimeSlotView)bindable).RaisePropertyChanged(nameof(TimeRegions), oldValue));

    /// <summary>
    /// Identifies the <see cref="TimeRegionTemplate"/> dependency property.
    /// </summary>
    public static readonly BindableProperty TimeRegionTemplateProperty =
        BindableProperty.Create(nameof(TimeRegionTemplate), typeof(DataTemplate), typeof(SchedulerTimeSlotView), defaultValue: null, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerTimeSlotView)bindable).RaisePropertyChanged(nameof(TimeRegionTemplate), oldValue));

    /// <summary>
    /// Identifies the <see cref="ShowCurrentTimeIndicator"/> dependency property.
    /// </summary>
    public static readonly BindableProperty ShowCurrentTimeIndicatorProperty =
        BindableProperty.Create(nameof(ShowCurrentTimeIndicator), typeof(bool), typeof(SchedulerTimeSlotView), defaultValue: true, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerTimeSlotView)bindable).RaisePropertyChanged(nameof(ShowCurrentTimeIndicator), oldValue));

    /// <summary>
    /// Identifies the <see cref="CurrentTimeIndicatorBrush"/> dependency property.
    /// </summary>
    public static readonly BindableProperty CurrentTimeIndicatorBrushProperty =
        BindableProperty.Create(nameof(CurrentTimeIndicatorBrush), typeof(Brush), typeof(SchedulerTimeSlotView), defaultValueCreator: bindable => new SolidColorBrush(Color.FromArgb("#B3261E")), propertyChanged: (bindable, oldValue, newValue) => ((SchedulerTimeSlotView)bindable).RaisePropertyChanged(nameof(CurrentTimeIndicatorBrush), oldValue));

    /// <summary>
    /// Identifies the <see cref="TimeRulerTextStyle"/> dependency property.
    /// </summary>
    public static readonly BindableProperty TimeRulerTextStyleProperty =
        BindableProperty.Create(nameof(TimeRulerTextStyle), typeof(SchedulerTextStyle), typeof(SchedulerTimeSlotView), defaultValueCreator: bindable => new SchedulerTextStyle { TextColor = Color.FromArgb("#49454F"), FontSize = -1 }, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerTimeSlotView)bindable).OnStyleChanged(nameof(TimeRulerTextStyle), oldValue, newValue));

    /// <summary>
    /// Identifies the <see cref="ViewHeaderSettings"/> dependency property.
    /// </summary>
    public static readonly BindableProperty ViewHeaderSettingsProperty =
        BindableProperty.Create(nameof(ViewHeaderSettings), typeof(SchedulerViewHeaderSettings), typeof(SchedulerTimeSlotView), defaultValueCreator: bindable => new SchedulerViewHeaderSettings(), propertyChanged: (bindable, oldValue, newValue) => ((SchedulerTimeSlotView)bindable).OnStyleChanged(nameof(ViewHeaderSettings), oldValue, newValue));

    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulerTimeSlotView"/> class.
    /// </summary>
    public SchedulerTimeSlotView()
    {
        // Theme resources load first, so values they supply are in place before the styles are
        // tied to this object.
        ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
        // A default made by defaultValueCreator does not run propertyChanged, so OnStyleChanged
        // never parents it. The parent is set here instead. Reading the property also creates this
        // object's own instance, so no two views share a default style.
        this.TimeRulerTextStyle.Parent = this;
        this.ViewHeaderSettings.Parent = this;
    }

    /// <summary>
    /// Occurs when a property of the settings changes (the scheduler updates its view).
    /// </summary>
    internal event EventHandler<SchedulerPropertyChangedEventArgs>? SchedulerPropertyChanged;

    /// <summary>
    /// Gets or sets the hour the time slots start.
    /// </summary>
    public double StartHour
    {
        // Hours are doubles, so 8.5 means 8:30. GetHorizontalLinesCount clamps the start at 0 and
        // the end at 24. An end at or before the start gives no time slots.
        get { return (double)this.GetValue(StartHourProperty); }
        set { this.SetValue(StartHourProperty, value); }
    }

    /// <summary>
    /// Gets or sets the hour the time slots end.
    /// </summary>
    public double EndHour
    {
        get { return (double)this.GetValue(EndHourProperty); }
        set { this.SetValue(EndHourProperty, value); }
    }

    /// <summary>
    /// Gets or sets the length of one time slot.
    /// </summary>
    public TimeSpan TimeInterval
    {
        // GetTimeInterval reads a zero or negative interval as 60 minutes.
        get { return (TimeSpan)this.GetValue(TimeIntervalProperty); }
        set { this.SetValue(TimeIntervalProperty, value); }
    }

    /// <summary>
    /// Gets or sets the shortest length an appointment is shown with.
    /// </summary>
    public TimeSpan MinimumAppointmentDuration
    {
        get { return (TimeSpan)this.GetValue(MinimumAppointmentDurationProperty); }
        set { this.SetValue(MinimumAppointmentDurationProperty, value); }
    }

    /// <summary>
    /// Gets or sets the days the work week and timeline work week views leave out.
    /// </summary>
    public SchedulerWeekDays NonWorkingDays
    {
        // A flags value: Saturday | Sunday by default. Several days may be combined.
        get { return (SchedulerWeekDays)this.GetValue(NonWorkingDaysProperty); }
        set { this.SetValue(NonWorkingDaysProperty, value); }
    }

    /// <summary>
    /// Gets or sets how many days the view shows; -1 takes the view's own count (1, 7 or the working days).
    /// </summary>
    public int NumberOfVisibleDays
    {
        // -1 is the marker for the view's own count. IsSingleNumberOfDay treats -1 as one day only
        // for the day view.
        get { return (int)this.GetValue(NumberOfVisibleDaysProperty); }
        set { this.SetValue(NumberOfVisibleDaysProperty, value); }
    }

    /// <summary>
    /// Gets or sets the special time regions (blocked or coloured ranges) of the view.
    /// </summary>
    public ObservableCollection<SchedulerTimeRegion> TimeRegions
    {
        // defaultValueCreator gives each instance its own collection. Only replacing the
        // collection raises SchedulerPropertyChanged here; adding or removing items does not.
        get { return (ObservableCollection<SchedulerTimeRegion>)this.GetValue(TimeRegionsProperty); }
        set { this.SetValue(TimeRegionsProperty, value); }
    }

    /// <summary>
    /// Gets or sets the template of the time regions.
    /// </summary>
    public DataTemplate TimeRegionTemplate
    {
        get { return (DataTemplate)this.GetValue(TimeRegionTemplateProperty); }
        set { this.SetValue(TimeRegionTemplateProperty, value); }
    }

    /// <summary>
    /// Gets or sets whether a line shows the current time.
    /// </summary>
    public bool ShowCurrentTimeIndicator
    {
        get { return (bool)this.GetValue(ShowCurrentTimeIndicatorProperty); }
        set { this.SetValue(ShowCurrentTimeIndicatorProperty, value); }
    }

    /// <summary>
    /// Gets or sets the colour of the current-time line.
    /// </summary>
    public Brush CurrentTimeIndicatorBrush
    {
        get { return (Brush)this.GetValue(CurrentTimeIndicatorBrushProperty); }
        set { this.SetValue(CurrentTimeIndicatorBrushProperty, value); }
    }

    /// <summary>
    /// Gets or sets the text style of the time ruler.
    /// </summary>
    public SchedulerTextStyle TimeRulerTextStyle
    {
        // A new style is moved under this object by OnStyleChanged, and the old style loses its
        // parent.
        get { return (SchedulerTextStyle)this.GetValue(TimeRulerTextStyleProperty); }
        set { this.SetValue(TimeRulerTextStyleProperty, value); }
    }

    /// <summary>
    /// Gets or sets the view header settings of the view.
    /// </summary>
    public SchedulerViewHeaderSettings ViewHeaderSettings
    {
        get { return (SchedulerViewHeaderSettings)this.GetValue(ViewHeaderSettingsProperty); }
        set { this.SetValue(ViewHeaderSettingsProperty, value); }
    }

    void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
    {
    }

    void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
    {
    }

    /// <summary>
    /// The parent moves before the event, so listeners already see the new style attached and the
    /// old one detached.
    /// </summary>
    private void OnStyleChanged(string propertyName, object? oldValue, object? newValue)
    {
        SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, this);
        this.RaisePropertyChanged(propertyName, oldValue);
    }

    /// <summary>
    /// Raises <see cref="SchedulerPropertyChanged"/> with the old value.
    /// </summary>
    internal void RaisePropertyChanged(string propertyName, object? oldValue = null)
    {
        // Only the old value travels with the event; listeners read the new value from the
        // property. Without subscribers, nothing happens.
        this.SchedulerPropertyChanged?.Invoke(this, new SchedulerPropertyChangedEventArgs(propertyName) { OldValue = oldValue });
    }
}
