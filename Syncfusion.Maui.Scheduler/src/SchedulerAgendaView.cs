using System.ComponentModel;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// Represents the properties of agenda view which contains collection of appointments to display in Rows alongside of its Date.
/// </summary>
public class SchedulerAgendaView : Element, Themes.IThemeElement
{
    /// <summary>
    /// Identifies the <see cref="DayHeaderSettings"/> property.
    /// </summary>
    /// <value>The <see cref="DayHeaderSettings"/> property uses an <see cref="SchedulerDayHeaderSettings"/> type. The default value is a new <see cref="SchedulerDayHeaderSettings"/> instance.</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty DayHeaderSettingsProperty =
        BindableProperty.Create(
            nameof(DayHeaderSettings),
            typeof(SchedulerDayHeaderSettings),
            typeof(SchedulerAgendaView),
            defaultValue: null,
            defaultValueCreator: (bindable) => new SchedulerDayHeaderSettings(),
            propertyChanged: (bindable, oldValue, newValue) => OnAgendaPropertyChanged(bindable, nameof(DayHeaderSettings), oldValue, newValue));

    /// <summary>
    /// Identifies the <see cref="WeekHeaderSettings"/> property.
    /// </summary>
    /// <value>The <see cref="WeekHeaderSettings"/> property uses an <see cref="SchedulerWeekHeaderSettings"/> type. The default value is a new <see cref="SchedulerWeekHeaderSettings"/> instance.</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty WeekHeaderSettingsProperty =
        BindableProperty.Create(
            nameof(WeekHeaderSettings),
            typeof(SchedulerWeekHeaderSettings),
            typeof(SchedulerAgendaView),
            defaultValue: null,
            defaultValueCreator: (bindable) => new SchedulerWeekHeaderSettings(),
            propertyChanged: (bindable, oldValue, newValue) => OnAgendaPropertyChanged(bindable, nameof(WeekHeaderSettings), oldValue, newValue));

    /// <summary>
    /// Identifies the <see cref="MonthHeaderSettings"/> property.
    /// </summary>
    /// <value>The <see cref="SchedulerAgendaView.MonthHeaderSettings"/> property uses an <see cref="SchedulerMonthHeaderSettings"/> type. The default value is a new <see cref="SchedulerMonthHeaderSettings"/> instance.</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty MonthHeaderSettingsProperty =
        BindableProperty.Create(
            nameof(MonthHeaderSettings),
            typeof(SchedulerMonthHeaderSettings),
            typeof(SchedulerAgendaView),
            defaultValue: null,
            defaultValueCreator: (bindable) => new SchedulerMonthHeaderSettings(),
            propertyChanged: (bindable, oldValue, newValue) => OnAgendaPropertyChanged(bindable, nameof(MonthHeaderSettings), oldValue, newValue));

    /// <summary>
    /// Identifies the <see cref="MonthHeaderTemplate"/> property.
    /// </summary>
    /// <value>The <see cref="SchedulerAgendaView.MonthHeaderTemplate"/> property uses an <see cref="DataTemplate"/> type.</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty MonthHeaderTemplateProperty =
        BindableProperty.Create(
            nameof(MonthHeaderTemplate),
            typeof(DataTemplate),
            typeof(SchedulerAgendaView));

    /// <summary>
    /// Identifies the <see cref="AppointmentTimeFormat"/> property.
    /// </summary>
    /// <value>The <see cref="AppointmentTimeFormat"/> property uses an <see cref="string"/> type. The default value is "hh:mm tt".</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty AppointmentTimeFormatProperty =
    BindableProperty.Create(
        nameof(AppointmentTimeFormat),
        typeof(string),
        typeof(SchedulerAgendaView),
        defaultValue: "hh:mm tt",
        propertyChanged: (bindable, oldValue, newValue) => OnAgendaAppointmentTimeFormatChanged(bindable, nameof(AppointmentTimeFormat), oldValue));

    /// <summary>
    /// Identifies the <see cref="AppointmentTemplate"/> property.
    /// </summary>
    /// <value>The <see cref="AppointmentTemplate"/> property uses an <see cref="DataTemplate"/> type.</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty AppointmentTemplateProperty =
    BindableProperty.Create(
        nameof(AppointmentTemplate),
        typeof(DataTemplate),
        typeof(SchedulerAgendaView));

    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulerAgendaView"/> class.
    /// </summary>
    public SchedulerAgendaView()
    {
        // Theme resources are registered first. The three reads below then run each property's
        // defaultValueCreator, which hands this view its own new settings instance, so no two
        // views share one.
        Themes.ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
        // Values produced by defaultValueCreator never go through propertyChanged, so
        // OnAgendaPropertyChanged never parents the default settings. Without these three
        // assignments they would have no Parent until someone replaced them.
        MonthHeaderSettings.Parent = this;
        WeekHeaderSettings.Parent = this;
        DayHeaderSettings.Parent = this;
    }

    /// <summary>
    /// Raised after any change to the three settings properties or to AppointmentTimeFormat. It is
    /// not raised for MonthHeaderTemplate or AppointmentTemplate, because those properties register
    /// no propertyChanged callback. The args carry only the property name and the old value, so
    /// handlers read the new value from the property itself.
    /// </summary>
    internal event EventHandler<SchedulerPropertyChangedEventArgs>? SchedulerPropertyChanged;

    /// <summary>
    /// Gets or sets the DayHeaderSettings of <see cref="SchedulerAgendaView"/>.
    /// </summary>
    public SchedulerDayHeaderSettings DayHeaderSettings
    {
        get
        {
            // Once a caller sets null, this returns null; the default instance is not created
            // again.
            return (SchedulerDayHeaderSettings)GetValue(DayHeaderSettingsProperty);
        }

        set
        {
            SetValue(DayHeaderSettingsProperty, value);
        }
    }

    /// <summary>
    /// Gets or sets the WeekHeaderSettings of <see cref="SchedulerAgendaView"/>.
    /// </summary>
    public SchedulerWeekHeaderSettings WeekHeaderSettings
    {
        get
        {
            return (SchedulerWeekHeaderSettings)GetValue(WeekHeaderSettingsProperty);
        }

        set
        {
            SetValue(WeekHeaderSettingsProperty, value);
        }
    }

    /// <summary>
    /// Gets or sets the MonthHeaderSettings of <see cref="SchedulerAgendaView"/>.
    /// </summary>
    public SchedulerMonthHeaderSettings MonthHeaderSettings
    {
        get
        {
            return (SchedulerMonthHeaderSettings)GetValue(MonthHeaderSettingsProperty);
        }

        set
        {
            SetValue(MonthHeaderSettingsProperty, value);
        }
    }

    /// <summary>
    /// This property enables to customize the month header view of Scheduler's agenda view.
    /// </summary>
    /// <value>
    /// It takes <see cref="DataTemplate"/> and its default value is null.
    /// </value>
    public DataTemplate MonthHeaderTemplate
    {
        get
        {
            // Null unless a template is assigned. Changing it raises no SchedulerPropertyChanged,
            // so listeners of that event are not told.
            return (DataTemplate)GetValue(MonthHeaderTemplateProperty);
        }

        set
        {
            SetValue(MonthHeaderTemplateProperty, value);
        }
    }

    /// <summary>
    /// Gets or sets the AppointmentTimeFormat of <see cref="SchedulerAgendaView"/>.
    /// </summary>
    public string AppointmentTimeFormat
    {
        get
        {
            // The default "hh:mm tt" is a 12-hour pattern with a designator: 14:05 formats as
            // "02:05 PM" under an en-US culture.
            return (string)GetValue(AppointmentTimeFormatProperty);
        }

        set
        {
            SetValue(AppointmentTimeFormatProperty, value);
        }
    }

    /// <summary>
    /// This property enables to customize the appointment view of Scheduler's agenda view.
    /// </summary>
    /// <value>
    /// It takes <see cref="DataTemplate"/> and its default value is null.
    /// </value>
    public DataTemplate AppointmentTemplate
    {
        get
        {
            return (DataTemplate)GetValue(AppointmentTemplateProperty);
        }

        set
        {
            SetValue(AppointmentTemplateProperty, value);
        }
    }

    /// <summary>
    /// Indicates when the control theme is changed.
    /// </summary>
    /// <param name="oldTheme">Indicates given theme.</param>
    /// <param name="newTheme">Indicates new theme of the element.</param>
    void Themes.IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
    {
    }

    /// <summary>
    /// To be called when the common theme is changed.
    /// </summary>
    /// <param name="oldTheme">Indicates given theme.</param>
    /// <param name="newTheme">Indicates new theme of the element.</param>
    void Themes.IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
    {
    }

    /// <summary>
    /// Hands over ownership in a fixed order: the replaced settings object is detached, the new one
    /// is attached, and only then is the change announced, so handlers already see the new Parent.
    /// The Element casts hold because every property using this callback is typed as an Element
    /// subclass. Assigning null only detaches the old object. Assigning the same instance again
    /// counts as no change, so this callback does not run.
    /// </summary>
    private static void OnAgendaPropertyChanged(BindableObject bindable, string propertyName, object? oldValue, object? newValue)
    {
        if (oldValue != null)
        {
            ((Element)oldValue).Parent = null;
        }

        if (newValue != null)
        {
            ((Element)newValue).Parent = bindable as SchedulerAgendaView;
        }

        (bindable as SchedulerAgendaView)?.RaisePropertyChanged(propertyName, oldValue);
    }

    /// <summary>
    /// A format string has no parent to manage, so this only forwards the name and the previous
    /// format.
    /// </summary>
    private static void OnAgendaAppointmentTimeFormatChanged(BindableObject bindable, string propertyName, object? oldValue)
    {
        (bindable as SchedulerAgendaView)?.RaisePropertyChanged(propertyName, oldValue);
    }

    private void RaisePropertyChanged(string propertyName, object? oldValue = null)
    {
        // With no subscriber, the null-conditional call skips building the event args entirely.
        SchedulerPropertyChanged?.Invoke(this, new SchedulerPropertyChangedEventArgs(propertyName)
        {
            OldValue = oldValue
        });
    }
}
