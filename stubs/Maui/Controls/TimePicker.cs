// Stand-in for Microsoft.Maui.Controls.TimePicker: a time of day (Time, two-way) shown in Format.
namespace Microsoft.Maui.Controls;

public class TimePicker : View
{
    public static readonly BindableProperty TimeProperty = BindableProperty.Create(nameof(Time), typeof(TimeSpan), typeof(TimePicker), TimeSpan.Zero, BindingMode.TwoWay);
    public static readonly BindableProperty FormatProperty = BindableProperty.Create(nameof(Format), typeof(string), typeof(TimePicker), "t");

    public TimeSpan Time { get => (TimeSpan)GetValue(TimeProperty)!; set => SetValue(TimeProperty, value); }

    public string Format { get => (string)GetValue(FormatProperty)!; set => SetValue(FormatProperty, value); }
}
