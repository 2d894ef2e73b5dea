namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The settings of the day, week and work week views.
/// </summary>
public class SchedulerDaysView : SchedulerTimeSlotView
{
    /// <summary>
    /// Identifies the <see cref="TimeRulerWidth"/> dependency property.
    /// </summary>
    public static readonly BindableProperty TimeRulerWidthProperty =
        BindableProperty.Create(nameof(TimeRulerWidth), typeof(double), typeof(SchedulerDaysView), defaultValue: 50d, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerDaysView)bindable).RaisePropertyChanged(nameof(TimeRulerWidth), oldValue));

    /// <summary>
    /// Identifies the <see cref="TimeIntervalHeight"/> dependency property.
    /// </summary>
    public static readonly BindableProperty TimeIntervalHeightProperty =
        BindableProperty.Create(nameof(TimeIntervalHeight), typeof(double), typeof(SchedulerDaysView), defaultValue: 50d, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerDaysView)bindable).RaisePropertyChanged(nameof(TimeIntervalHeight), oldValue));

    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulerDaysView"/> class.
    /// </summary>
    public SchedulerDaysView()
    {
    }

    /// <summary>
    /// Gets or sets the width of the time ruler.
    /// </summary>
    public double TimeRulerWidth
    {
        // The default width is 50.
        get { return (double)this.GetValue(TimeRulerWidthProperty); }
        set { this.SetValue(TimeRulerWidthProperty, value); }
    }

    /// <summary>
    /// Gets or sets the height of one time slot; -1 fits the slots into the view.
    /// </summary>
    public double TimeIntervalHeight
    {
        // The default height is 50; only -1 is documented to fit the slots into the view.
        get { return (double)this.GetValue(TimeIntervalHeightProperty); }
        // The change callback runs only when the value differs, and it passes the old value on.
        set { this.SetValue(TimeIntervalHeightProperty, value); }
    }
}
