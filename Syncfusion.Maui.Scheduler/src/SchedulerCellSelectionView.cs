using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The look of the selected cell of the scheduler.
/// </summary>
public class SchedulerCellSelectionView : Element, IThemeElement
{
    /// <summary>
    /// Identifies the <see cref="Background"/> dependency property.
    /// </summary>
    public static readonly BindableProperty BackgroundProperty =
        BindableProperty.Create(nameof(Background), typeof(Brush), typeof(SchedulerCellSelectionView), defaultValueCreator: bindable => Brush.Transparent, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerCellSelectionView)bindable).RaisePropertyChanged(nameof(Background), oldValue));

    /// <summary>
    /// Identifies the <see cref="Stroke"/> dependency property.
    /// </summary>
    public static readonly BindableProperty StrokeProperty =
        BindableProperty.Create(nameof(Stroke), typeof(Brush), typeof(SchedulerCellSelectionView), defaultValueCreator: bindable => new SolidColorBrush(Color.FromArgb("#6750A4")), propertyChanged: (bindable, oldValue, newValue) => ((SchedulerCellSelectionView)bindable).RaisePropertyChanged(nameof(Stroke), oldValue));

    /// <summary>
    /// Identifies the <see cref="Template"/> dependency property.
    /// </summary>
    public static readonly BindableProperty TemplateProperty =
        BindableProperty.Create(nameof(Template), typeof(DataTemplate), typeof(SchedulerCellSelectionView), defaultValue: null, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerCellSelectionView)bindable).RaisePropertyChanged(nameof(Template), oldValue));

    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulerCellSelectionView"/> class.
    /// </summary>
    public SchedulerCellSelectionView()
    {
        // Theme resources are loaded in the constructor, so themed values are in place before the
        // scheduler reads any property of this element.
        ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
    }

    /// <summary>
    /// Occurs when a property of the settings changes (the scheduler updates its view).
    /// </summary>
    internal event EventHandler<SchedulerPropertyChangedEventArgs>? SchedulerPropertyChanged;

    /// <summary>
    /// Gets or sets the background of the selected cell.
    /// </summary>
    public Brush Background
    {
        // The default brush comes from a creator, so each instance gets its own default rather
        // than one value shared by all instances.
        get { return (Brush)this.GetValue(BackgroundProperty); }
        set { this.SetValue(BackgroundProperty, value); }
    }

    /// <summary>
    /// Gets or sets the border of the selected cell.
    /// </summary>
    public Brush Stroke
    {
        // Each instance gets a new default brush, so changing one instance's stroke never changes
        // another's.
        get { return (Brush)this.GetValue(StrokeProperty); }
        set { this.SetValue(StrokeProperty, value); }
    }

    /// <summary>
    /// Gets or sets the template of the selected cell; its binding context is the selected date.
    /// </summary>
    public DataTemplate Template
    {
        // This returns null until a template is set, because the default is null; the scheduler
        // then draws the background and stroke instead.
        get { return (DataTemplate)this.GetValue(TemplateProperty); }
        set { this.SetValue(TemplateProperty, value); }
    }

    /// <summary>
    /// Theme changes need no work here; the element keeps the values it already holds.
    /// </summary>
    void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
    {
    }

    void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
    {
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
