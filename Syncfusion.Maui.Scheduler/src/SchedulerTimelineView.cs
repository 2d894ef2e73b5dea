namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The settings of the timeline views.
/// </summary>
public class SchedulerTimelineView : SchedulerTimeSlotView
{
    /// <summary>
    /// Identifies the <see cref="TimeIntervalWidth"/> dependency property.
    /// </summary>
    public static readonly BindableProperty TimeIntervalWidthProperty =
        BindableProperty.Create(nameof(TimeIntervalWidth), typeof(double), typeof(SchedulerTimelineView), defaultValue: 50d, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerTimelineView)bindable).RaisePropertyChanged(nameof(TimeIntervalWidth), oldValue));

    /// <summary>
    /// Identifies the <see cref="AppointmentHeight"/> dependency property.
    /// </summary>
    public static readonly BindableProperty AppointmentHeightProperty =
        BindableProperty.Create(nameof(AppointmentHeight), typeof(double), typeof(SchedulerTimelineView), defaultValue: -1d, propertyChanged: (bindable, oldValue, newValue) => ((SchedulerTimelineView)bindable).RaisePropertyChanged(nameof(AppointmentHeight), oldValue));

    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulerTimelineView"/> class.
    /// </summary>
    public SchedulerTimelineView()
    {
    }

    /// <summary>
    /// Gets or sets the width of one time slot; -1 fits the slots into the view.
    /// </summary>
    public double TimeIntervalWidth
    {
        // 50 by default, a fixed width. At -1, GetTimeIntervalSize divides the view size by the
        // slot count: 1200 wide with 24 slots gives 50 each. With no slots or no size, it falls
        // back to 50.
        get { return (double)this.GetValue(TimeIntervalWidthProperty); }
        set { this.SetValue(TimeIntervalWidthProperty, value); }
    }

    /// <summary>
    /// Gets or sets the height of an appointment; -1 takes the default.
    /// </summary>
    public double AppointmentHeight
    {
        // -1 by default, the marker for the view's own height.
        get { return (double)this.GetValue(AppointmentHeightProperty); }
        set { this.SetValue(AppointmentHeightProperty, value); }
    }
}
