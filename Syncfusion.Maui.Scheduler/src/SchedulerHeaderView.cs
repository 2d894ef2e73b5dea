using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The header of the scheduler: its height, look, text format and template.
/// </summary>
public class SchedulerHeaderView : Element, IThemeElement
{
    /// <summary>
    /// Identifies the <see cref="Height"/> dependency property.
    /// </summary>
    public static readonly BindableProperty HeightProperty =
        BindableProperty.Create(nameof(Height), typeof(double), typeof(SchedulerHeaderView), defaultValue: 50d, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerHeaderView)bindable).RaisePropertyChanged(nameof(Height), oldValue));

    /// <summary>
    /// Identifies the <see cref="Background"/> dependency property.
    /// </summary>
    public static readonly BindableProperty BackgroundProperty =
        BindableProperty.Create(nameof(Background), typeof(Brush), typeof(SchedulerHeaderView), defaultValueCreator: bindable => Brush.Transparent, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerHeaderView)bindable).RaisePropertyChanged(nameof(Background), oldValue));

    /// <summary>
    /// Identifies the <see cref="TextFormat"/> dependency property.
    /// </summary>
    public static readonly BindableProperty TextFormatProperty =
        BindableProperty.Create(nameof(TextFormat), typeof(string), typeof(SchedulerHeaderView), defaultValue: string.Empty, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerHeaderView)bindable).RaisePropertyChanged(nameof(TextFormat), oldValue));

    /// <summary>
    /// Identifies the <see cref="HeaderTemplate"/> dependency property.
    /// </summary>
    public static readonly BindableProperty HeaderTemplateProperty =
        BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(SchedulerHeaderView), defaultValue: null, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerHeaderView)bindable).RaisePropertyChanged(nameof(HeaderTemplate), oldValue));

    /// <summary>
    /// Identifies the <see cref="TextStyle"/> dependency property.
    /// </summary>
    public static readonly BindableProperty TextStyleProperty =
        BindableProperty.Create(nameof(TextStyle), typeof(SchedulerTextStyle), typeof(SchedulerHeaderView), defaultValueCreator: bindable => new SchedulerTextStyle { TextColor = Color.FromArgb("#1C1B1F"), FontSize = -1 }, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerHeaderView)bindable).OnStyleChanged(nameof(TextStyle), oldValue, newValue));

    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulerHeaderView"/> class.
    /// </summary>
    public SchedulerHeaderView()
    {
        // Theme resources are loaded before TextStyle is read below, so the default style exists
        // before it is given a parent.
        ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
        // Only the default style is parented here; a replacement style gets its parent in
        // OnStyleChanged.
        this.TextStyle.Parent = this;
    }

    /// <summary>
    /// Occurs when a property of the settings changes (the scheduler updates its view).
    /// </summary>
    internal event EventHandler<SchedulerPropertyChangedEventArgs>? SchedulerPropertyChanged;

    /// <summary>
    /// Gets or sets the height of the header; 0 hides it.
    /// </summary>
    public double Height
    {
        // The default height is 50.
        get { return (double)this.GetValue(HeightProperty); }
        set { this.SetValue(HeightProperty, value); }
    }

    /// <summary>
    /// Gets or sets the background of the header.
    /// </summary>
    public Brush Background
    {
        get { return (Brush)this.GetValue(BackgroundProperty); }
        set { this.SetValue(BackgroundProperty, value); }
    }

    /// <summary>
    /// Gets or sets the format of the header text; empty takes the view's default.
    /// </summary>
    public string TextFormat
    {
        // An empty string, the default, means the view's default format is used.
        get { return (string)this.GetValue(TextFormatProperty); }
        set { this.SetValue(TextFormatProperty, value); }
    }

    /// <summary>
    /// Gets or sets the template of the header; its binding context is a <see cref="SchedulerHeaderDetails"/>.
    /// </summary>
    public DataTemplate HeaderTemplate
    {
        // This returns null until a template is set, and the header then shows its text instead.
        get { return (DataTemplate)this.GetValue(HeaderTemplateProperty); }
        set { this.SetValue(HeaderTemplateProperty, value); }
    }

    /// <summary>
    /// Gets or sets the text style of the header text.
    /// </summary>
    public SchedulerTextStyle TextStyle
    {
        // Setting a new style runs OnStyleChanged, which moves the parent link before listeners
        // are told.
        get { return (SchedulerTextStyle)this.GetValue(TextStyleProperty); }
        set { this.SetValue(TextStyleProperty, value); }
    }

    /// <summary>
    /// Theme changes need no work here; the header keeps the values it already holds.
    /// </summary>
    void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
    {
    }

    void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
    {
    }

    private void OnStyleChanged(string propertyName, object? oldValue, object? newValue)
    {
        // The parent is moved from the old style to the new one before the event is raised, so
        // listeners already see the new style attached to this header.
        SchedulerViewHelper.SetParent(oldValue as Element, newValue as Element, this);
        this.RaisePropertyChanged(propertyName, oldValue);
    }

    /// <summary>
    /// Raises <see cref="SchedulerPropertyChanged"/> with the old value.
    /// </summary>
    internal void RaisePropertyChanged(string propertyName, object? oldValue = null)
    {
        // The old value is passed on so that listeners can undo what depended on it. Changes made
        // before the scheduler subscribes raise nothing.
        this.SchedulerPropertyChanged?.Invoke(this, new SchedulerPropertyChangedEventArgs(propertyName) { OldValue = oldValue });
    }
}
