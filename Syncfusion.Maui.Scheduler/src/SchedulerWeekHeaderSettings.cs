using Microsoft.Maui.Graphics;
using System.ComponentModel;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// Represents the properties of <see cref="SchedulerAgendaView"/> WeekHeaderSettings.
/// </summary>
public class SchedulerWeekHeaderSettings : Element, Themes.IThemeElement
{
    /// <summary>
    /// Identifies the <see cref="Height"/> property.
    /// </summary>
    /// <value>The <see cref="Height"/> property uses an <see cref="double"/> type. The default value is 30.</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty HeightProperty =
    BindableProperty.Create(
        nameof(Height),
        typeof(double),
        typeof(SchedulerWeekHeaderSettings),
        defaultValue: 30.0,
        propertyChanged: (bindable, oldValue, newValue) => OnAgendaPropertyChanged(bindable, nameof(Height), oldValue));

    /// <summary>
    /// Identifies the <see cref="Background"/> property.
    /// </summary>
    /// <value>The <see cref="Background"/> property uses an <see cref="Brush"/> type. The default value is a <see cref="SolidColorBrush"/> of color F3EDF7.</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty BackgroundProperty =
    BindableProperty.Create(
        nameof(Background),
        typeof(Brush),
        typeof(SchedulerWeekHeaderSettings),
        defaultValueCreator: (bindable) => new SolidColorBrush(Color.FromArgb("F3EDF7")),
        propertyChanged: (bindable, oldValue, newValue) => OnAgendaPropertyChanged(bindable, nameof(Background), oldValue));

    /// <summary>
    ///  Identifies the <see cref="DateFormat"/> property.
    /// </summary>
    /// <value>The <see cref="DateFormat"/> property uses an <see cref="string"/> type. The default value is "MMM dd".</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty DateFormatProperty =
    BindableProperty.Create(
        nameof(DateFormat),
        typeof(string),
        typeof(SchedulerWeekHeaderSettings),
        defaultValue: "MMM dd",
        propertyChanged: (bindable, oldValue, newValue) => OnAgendaPropertyChanged(bindable, nameof(DateFormat), oldValue));

    /// <summary>
    ///  Identifies the <see cref="TextStyle"/> property.
    /// </summary>
    /// <value>The <see cref="TextStyle"/> property uses an <see cref="SchedulerTextStyle"/> type. The default value is a text style with color #49454F and font size 15.</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty TextStyleProperty =
    BindableProperty.Create(
        nameof(TextStyle),
        typeof(SchedulerTextStyle),
        typeof(SchedulerWeekHeaderSettings),
        defaultValueCreator: (bindable) => new SchedulerTextStyle
        {
            TextColor = Color.FromArgb("#49454F"),
            FontSize = 15,
        },
        propertyChanged: (bindable, oldValue, newValue) => OnAgendaPropertyStyleChanged(bindable, nameof(TextStyle), oldValue, newValue));

    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulerWeekHeaderSettings"/> class.
    /// </summary>
    public SchedulerWeekHeaderSettings()
    {
        // Theme resources are registered first. The read below then creates this instance's own
        // default text style (font size 15).
        Themes.ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
        // The default style from defaultValueCreator bypasses propertyChanged, so its Parent has
        // to be set here.
        TextStyle.Parent = this;
    }

    /// <summary>
    /// Internal, so it is visible only to code in this assembly. The args report the old value; the
    /// new value is read from the property.
    /// </summary>
    internal event EventHandler<SchedulerPropertyChangedEventArgs>? SchedulerPropertyChanged;

    /// <summary>
    /// Gets or sets the Height of the WeekHeaderSettings.
    /// </summary>
    public double Height
    {
        get
        {
            // The default is 30.0, written as a double because BindableProperty.Create rejects a
            // default of another type. No range check is applied here.
            return (double)GetValue(HeightProperty);
        }

        set
        {
            SetValue(HeightProperty, value);
        }
    }

    /// <summary>
    /// Gets or sets the background of the WeekHeaderSettings.
    /// </summary>
    public Brush Background
    {
        get
        {
            // Each instance receives a new SolidColorBrush from defaultValueCreator, so changing
            // one header's brush does not affect another's.
            return (Brush)GetValue(BackgroundProperty);
        }

        set
        {
            SetValue(BackgroundProperty, value);
        }
    }

    /// <summary>
    /// Gets or sets the date text format of the week.
    /// </summary>
    public string DateFormat
    {
        get
        {
            // The default "MMM dd" gives the abbreviated month name and a two-digit day, so day 5
            // shows as "05".
            return (string)GetValue(DateFormatProperty);
        }

        set
        {
            SetValue(DateFormatProperty, value);
        }
    }

    /// <summary>
    /// Gets or sets the text style of the week.
    /// </summary>
    public SchedulerTextStyle TextStyle
    {
        get
        {
            // Returns null once null is assigned; the default style is not recreated.
            return (SchedulerTextStyle)GetValue(TextStyleProperty);
        }

        set
        {
            SetValue(TextStyleProperty, value);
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
    /// Plain values are only forwarded; no parent needs to change.
    /// </summary>
    private static void OnAgendaPropertyChanged(BindableObject bindable, string propertyName, object? oldValue)
    {
        (bindable as SchedulerWeekHeaderSettings)?.RaisePropertyChanged(propertyName, oldValue);
    }

    /// <summary>
    /// Detaches the replaced style, then attaches the new one, then raises the event. A style
    /// shared between two settings stays parented to the last one that assigned it.
    /// </summary>
    private static void OnAgendaPropertyStyleChanged(BindableObject bindable, string propertyName, object? oldValue, object? newValue)
    {
        if (oldValue != null)
        {
            ((Element)oldValue).Parent = null;
        }

        if (newValue != null)
        {
            ((Element)newValue).Parent = bindable as SchedulerWeekHeaderSettings;
        }

        (bindable as SchedulerWeekHeaderSettings)?.RaisePropertyChanged(propertyName, oldValue);
    }

    private void RaisePropertyChanged(string propertyName, object? oldValue = null)
    {
        // Event args are only allocated when at least one subscriber exists.
        SchedulerPropertyChanged?.Invoke(this, new SchedulerPropertyChangedEventArgs(propertyName)
        {
            OldValue = oldValue
        });
    }
}
