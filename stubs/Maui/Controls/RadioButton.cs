// Stand-in for Microsoft.Maui.Controls.RadioButton: a choice (Content shown, Value meant) that is checked
// or not; checking one unchecks the others of its GroupName in the same parent. The device sets IsChecked.
namespace Microsoft.Maui.Controls;

public class RadioButton : View
{
    public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(object), typeof(RadioButton));
    public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(object), typeof(RadioButton));
    public static readonly BindableProperty GroupNameProperty = BindableProperty.Create(nameof(GroupName), typeof(string), typeof(RadioButton));
    public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(RadioButton), false, BindingMode.TwoWay,
        propertyChanged: (b, o, n) => ((RadioButton)b).OnIsCheckedChanged((bool)n));

    public object? Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

    public object? Value { get => GetValue(ValueProperty); set => SetValue(ValueProperty, value); }

    public string? GroupName { get => (string?)GetValue(GroupNameProperty); set => SetValue(GroupNameProperty, value); }

    public bool IsChecked { get => (bool)GetValue(IsCheckedProperty)!; set => SetValue(IsCheckedProperty, value); }

    public event EventHandler<CheckedChangedEventArgs>? CheckedChanged;

    private void OnIsCheckedChanged(bool isChecked)
    {
        // Only siblings in a Layout parent that share a non-empty GroupName are unchecked; MAUI
        // also groups radio buttons that have no group name by their shared parent.
        if (isChecked && !string.IsNullOrEmpty(GroupName) && Parent is Layout layout)
        {
            foreach (var other in layout.OfType<RadioButton>().Where(r => r != this && r.GroupName == GroupName))
            {
                other.IsChecked = false;
            }
        }

        CheckedChanged?.Invoke(this, new CheckedChangedEventArgs(isChecked));
    }
}
