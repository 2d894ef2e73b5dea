using Microsoft.Maui.Graphics;
using System.ComponentModel;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// Represents the properties of <see cref="SchedulerAgendaView"/> DayHeaderSettings.
/// </summary>
public class SchedulerDayHeaderSettings : Element, Themes.IThemeElement
{
    /// <summary>
    /// Identifies the <see cref="Width"/> property.
    /// </summary>
    /// <value>The <see cref="Width"/> property uses an <see cref="double"/> type. The default value is -1.</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty WidthProperty =
    BindableProperty.Create(
        nameof(Width),
        typeof(double),
        typeof(SchedulerDayHeaderSettings),
        defaultValue: -1.0,
        propertyChanged: (bindable, oldValue, newValue) => OnAgendaPropertyChanged(bindable, nameof(Width), oldValue));

    /// <summary>
    /// Identifies the <see cref="Background"/> property.
    /// </summary>
    /// <value>The <see cref="Background"/> property uses an <see cref="Brush"/> type. The default value is obtained from the <see cref="Brush.Transparent"/>.</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty BackgroundProperty =
    BindableProperty.Create(
        nameof(Background),
        typeof(Brush),
        typeof(SchedulerDayHeaderSettings),
        defaultValueCreator: (bindable) => Brush.Transparent,
        propertyChanged: (bindable, oldValue, newValue) => OnAgendaPropertyChanged(bindable, nameof(Background), oldValue));

    /// <summary>
    ///  Identifies the <see cref="DayFormat"/> property.
    /// </summary>
    /// <value>The <see cref="DayFormat"/> property uses an <see cref="string"/> type. The default value is Empty formatted string. It represents Empty formatted text.</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty DayFormatProperty =
        BindableProperty.Create(
            nameof(DayFormat),
            typeof(string),
            typeof(SchedulerDayHeaderSettings),
            defaultValue: string.Empty,
            propertyChanged: (bindable, oldValue, newValue) => OnAgendaPropertyChanged(bindable, nameof(DayFormat), oldValue));

    /// <summary>
    ///  Identifies the <see cref="DayTextStyle"/> property.
    /// </summary>
    /// <value>The <see cref="DayTextStyle"/> property uses an <see cref="SchedulerTextStyle"/> type. The default value is a text style with color #1C1B1F and font size 12.</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty DayTextStyleProperty =
    BindableProperty.Create(
        nameof(DayTextStyle),
        typeof(SchedulerTextStyle),
        typeof(SchedulerDayHeaderSettings),
        defaultValueCreator: (bindable) => new SchedulerTextStyle
        {
            TextColor = Color.FromArgb("#1C1B1F"),
            FontSize = 12,
        },
        propertyChanged: (bindable, oldValue, newValue) => OnAgendaPropertyStyleChanged(bindable, nameof(DayTextStyle), oldValue, newValue));

    /// <summary>
    ///  Identifies the <see cref="DateTextStyle"/> property.
    /// </summary>
    /// <value>The <see cref="DateTextStyle"/> property uses an <see cref="SchedulerTextStyle"/> type. The default value is a text style with color #1C1B1F and font size 16.</value>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static readonly BindableProperty DateTextStyleProperty =
        BindableProperty.Create(
            nameof(DateTextStyle),
            typeof(SchedulerTextStyle),
            typeof(SchedulerDayHeaderSettings),
            defaultValueCreator: (bindable) => new SchedulerTextStyle
            {
                TextColor = Color.FromArgb("#1C1B1F"),
                FontSize = 16,
            },
            propertyChanged: (bindable, oldValue, newValue) => OnAgendaPropertyStyleChanged(bindable, nameof(DateTextStyle), oldValue, newValue));

    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulerDayHeaderSettings"/> class.
    /// </summary>
    public SchedulerDayHeaderSettings()
    {
        // Theme resources come first. Reading the two styles then runs their defaultValueCreator,
        // which gives this instance its own style objects (date font size 16, day font size 16 vs
        // 12), so editing one header's style never changes another's.
        Themes.ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
        // Default values bypass propertyChanged, so OnAgendaPropertyStyleChanged never parents
        // these defaults. Without these lines both styles would stay unparented until they were
        // replaced.
        DateTextStyle.Parent = this;
        DayTextStyle.Parent = this;
    }

    /// <summary>
    /// Internal, so only code in this assembly can subscribe. Every property of this class raises
    /// it, and the args carry the old value only.
    /// </summary>
    internal event EventHandler<SchedulerPropertyChangedEventArgs>? SchedulerPropertyChanged;

    /// <summary>
    /// Gets or sets the Width of the DayHeaderSettings.
    /// </summary>
    public double Width
    {
        get
        {
            // The default is declared as -1.0, not -1, because BindableProperty.Create rejects a
            // default whose type differs from typeof(double). Values are stored as given, with no
            // range check here.
            return (double)GetValue(WidthProperty);
        }

        set
        {
            SetValue(WidthProperty, value);
        }
    }

    /// <summary>
    /// Gets or sets the background of the DayHeaderSettings.
    /// </summary>
    public Brush Background
    {
        get
        {
            // Unlike the text styles, the brush is never given a Parent; its changes are only
            // forwarded as an event.
            return (Brush)GetValue(BackgroundProperty);
        }

        set
        {
            SetValue(BackgroundProperty, value);
        }
    }

    /// <summary>
    /// Gets or sets the text of the day.
    /// </summary>
    public string DayFormat
    {
        get
        {
            return (string)GetValue(DayFormatProperty);
        }

        set
        {
            SetValue(DayFormatProperty, value);
        }
    }

    /// <summary>
    /// Gets or sets the text style of the day.
    /// </summary>
    public SchedulerTextStyle DayTextStyle
    {
        get
        {
            // Returns null once null has been set. The default style is not recreated.
            return (SchedulerTextStyle)GetValue(DayTextStyleProperty);
        }

        set
        {
            SetValue(DayTextStyleProperty, value);
        }
    }

    /// <summary>
    /// Gets or sets the text style of the date content.
    /// </summary>
    public SchedulerTextStyle DateTextStyle
    {
        get
        {
            return (SchedulerTextStyle)GetValue(DateTextStyleProperty);
        }

        set
        {
            SetValue(DateTextStyleProperty, value);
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
    /// Used for width, background and format, which need no parent handling, so this only forwards
    /// the name and old value.
    /// </summary>
    private static void OnAgendaPropertyChanged(BindableObject bindable, string propertyName, object? oldValue)
    {
        (bindable as SchedulerDayHeaderSettings)?.RaisePropertyChanged(propertyName, oldValue);
    }

    /// <summary>
    /// Moves ownership from the replaced style to the new one before raising the event. A style
    /// instance assigned to two settings ends up parented to whichever assigned it last. Assigning
    /// null only detaches the old style.
    /// </summary>
    private static void OnAgendaPropertyStyleChanged(BindableObject bindable, string propertyName, object? oldValue, object? newValue)
    {
        if (oldValue != null)
        {
            ((Element)oldValue).Parent = null;
        }

        if (newValue != null)
        {
            ((Element)newValue).Parent = bindable as SchedulerDayHeaderSettings;
        }

        (bindable as SchedulerDayHeaderSettings)?.RaisePropertyChanged(propertyName, oldValue);
    }

    private void RaisePropertyChanged(string propertyName, object? oldValue = null)
    {
        // When nothing subscribes, no event args are allocated.
        SchedulerPropertyChanged?.Invoke(this, new SchedulerPropertyChangedEventArgs(propertyName)
        {
            OldValue = oldValue
        });
    }
}
