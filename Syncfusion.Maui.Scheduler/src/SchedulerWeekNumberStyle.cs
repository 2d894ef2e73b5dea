using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The look of the week number shown in the header or the month view.
/// </summary>
public class SchedulerWeekNumberStyle : Element, IThemeElement
{
    /// <summary>
    /// Identifies the <see cref="Background"/> dependency property.
    /// </summary>
    public static readonly BindableProperty BackgroundProperty =
        BindableProperty.Create(nameof(Background), typeof(Brush), typeof(SchedulerWeekNumberStyle), defaultValueCreator: bindable => new SolidColorBrush(Color.FromArgb("#E7E0EC")), propertyChanged: (bindable, oldValue, newValue) => ((SchedulerWeekNumberStyle)bindable).RaisePropertyChanged(nameof(Background), oldValue));

    /// <summary>
    /// Identifies the <see cref="TextStyle"/> dependency property.
    /// </summary>
    public static readonly BindableProperty TextStyleProperty =
        BindableProperty.Create(nameof(TextStyle), typeof(SchedulerTextStyle), typeof(SchedulerWeekNumberStyle), defaultValueCreator: bindable => new SchedulerTextStyle { TextColor = Color.FromArgb("#1C1B1F"), FontSize = -1 }, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerWeekNumberStyle)bindable).OnStyleChanged(nameof(TextStyle), oldValue, newValue));

    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulerWeekNumberStyle"/> class.
    /// </summary>
    public SchedulerWeekNumberStyle()
    {
        // Loads the theme resources registered under "SfSchedulerTheme" for this element as soon
        // as it is created.
        ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
        // The default text style comes from the default value creator, which raises no property
        // change, so OnStyleChanged never parents it; it is parented here instead.
        this.TextStyle.Parent = this;
    }

    /// <summary>
    /// Occurs when a property of the settings changes (the scheduler updates its view).
    /// </summary>
    internal event EventHandler<SchedulerPropertyChangedEventArgs>? SchedulerPropertyChanged;

    /// <summary>
    /// Gets or sets the background of the week number.
    /// </summary>
    public Brush Background
    {
        get { return (Brush)this.GetValue(BackgroundProperty); }
        set { this.SetValue(BackgroundProperty, value); }
    }

    /// <summary>
    /// Gets or sets the text style of the week number.
    /// </summary>
    public SchedulerTextStyle TextStyle
    {
        get { return (SchedulerTextStyle)this.GetValue(TextStyleProperty); }
        set { this.SetValue(TextStyleProperty, value); }
    }

    /// <summary>
    /// Theme changes need no handling here; the members exist only to meet the interface.
    /// </summary>
    void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
    {
    }

    void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
    {
    }

    private void OnStyleChanged(string propertyName, object? oldValue, object? newValue)
    {
        // Moves the parent from the replaced style to the new one, so only the current style hangs
        // under this element; either side may be null.
        SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, this);
        this.RaisePropertyChanged(propertyName, oldValue);
    }

    /// <summary>
    /// Raises <see cref="SchedulerPropertyChanged"/> with the old value.
    /// </summary>
    internal void RaisePropertyChanged(string propertyName, object? oldValue = null)
    {
        // The old value travels with the event so the scheduler can compare it with the current
        // one; with no subscriber nothing is raised.
        this.SchedulerPropertyChanged?.Invoke(this, new SchedulerPropertyChangedEventArgs(propertyName) { OldValue = oldValue });
    }
}
