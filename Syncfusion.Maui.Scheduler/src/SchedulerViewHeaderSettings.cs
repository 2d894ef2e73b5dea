using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The view header (the day and date row) of the day, week, timeline and month views.
/// </summary>
public class SchedulerViewHeaderSettings : Element, IThemeElement
{
    /// <summary>
    /// Identifies the <see cref="Height"/> dependency property.
    /// </summary>
    public static readonly BindableProperty HeightProperty =
        BindableProperty.Create(nameof(Height), typeof(double), typeof(SchedulerViewHeaderSettings), defaultValue: -1d, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerViewHeaderSettings)bindable).RaisePropertyChanged(nameof(Height), oldValue));

    /// <summary>
    /// Identifies the <see cref="Background"/> dependency property.
    /// </summary>
    public static readonly BindableProperty BackgroundProperty =
        BindableProperty.Create(nameof(Background), typeof(Brush), typeof(SchedulerViewHeaderSettings), defaultValueCreator: bindable => Brush.Transparent, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerViewHeaderSettings)bindable).RaisePropertyChanged(nameof(Background), oldValue));

    /// <summary>
    /// Identifies the <see cref="DayTextStyle"/> dependency property.
    /// </summary>
    public static readonly BindableProperty DayTextStyleProperty =
        BindableProperty.Create(nameof(DayTextStyle), typeof(SchedulerTextStyle), typeof(SchedulerViewHeaderSettings), defaultValueCreator: bindable => new SchedulerTextStyle { TextColor = Color.FromArgb("#49454F"), FontSize = -1 }, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerViewHeaderSettings)bindable).OnStyleChanged(nameof(DayTextStyle), oldValue, newValue));

    /// <summary>
    /// Identifies the <see cref="DateTextStyle"/> dependency property.
    /// </summary>
    public static readonly BindableProperty DateTextStyleProperty =
        BindableProperty.Create(nameof(DateTextStyle), typeof(SchedulerTextStyle), typeof(SchedulerViewHeaderSettings), defaultValueCreator: bindable => new SchedulerTextStyle { TextColor = Color.FromArgb("#1C1B1F"), FontSize = -1 }, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerViewHeaderSettings)bindable).OnStyleChanged(nameof(DateTextStyle), oldValue, newValue));

    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulerViewHeaderSettings"/> class.
    /// </summary>
    public SchedulerViewHeaderSettings()
    {
        // Theme resources load before the default styles are parented below.
        ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
        // Defaults from defaultValueCreator skip OnStyleChanged, so they get their parent here.
        // Each instance creates its own two styles.
        this.DayTextStyle.Parent = this;
        this.DateTextStyle.Parent = this;
    }

    /// <summary>
    /// Occurs when a property of the settings changes (the scheduler updates its view).
    /// </summary>
    internal event EventHandler<SchedulerPropertyChangedEventArgs>? SchedulerPropertyChanged;

    /// <summary>
    /// Gets or sets the height of the view header; -1 takes the view's default.
    /// </summary>
    public double Height
    {
        // At -1, GetViewHeaderHeight gives 25 for the month view and 50 for every other view. Any
        // other value is used as given.
        get { return (double)this.GetValue(HeightProperty); }
        set { this.SetValue(HeightProperty, value); }
    }

    /// <summary>
    /// Gets or sets the background of the view header.
    /// </summary>
    public Brush Background
    {
        get { return (Brush)this.GetValue(BackgroundProperty); }
        set { this.SetValue(BackgroundProperty, value); }
    }

    /// <summary>
    /// Gets or sets the text style of the day text.
    /// </summary>
    public SchedulerTextStyle DayTextStyle
    {
        // Day and date texts keep separate styles with different default colours. Both take the
        // view's default font size (-1).
        get { return (SchedulerTextStyle)this.GetValue(DayTextStyleProperty); }
        set { this.SetValue(DayTextStyleProperty, value); }
    }

    /// <summary>
    /// Gets or sets the text style of the date text.
    /// </summary>
    public SchedulerTextStyle DateTextStyle
    {
        get { return (SchedulerTextStyle)this.GetValue(DateTextStyleProperty); }
        set { this.SetValue(DateTextStyleProperty, value); }
    }

    void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
    {
    }

    void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
    {
    }

    private void OnStyleChanged(string propertyName, object? oldValue, object? newValue)
    {
        // The old style is detached and the new one attached before listeners hear of the change.
        SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, this);
        this.RaisePropertyChanged(propertyName, oldValue);
    }

    /// <summary>
    /// Raises <see cref="SchedulerPropertyChanged"/> with the old value.
    /// </summary>
    internal void RaisePropertyChanged(string propertyName, object? oldValue = null)
    {
        // Listeners get the old value only; the new one is read from the property.
        this.SchedulerPropertyChanged?.Invoke(this, new SchedulerPropertyChangedEventArgs(propertyName) { OldValue = oldValue });
    }
}
