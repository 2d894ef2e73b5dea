// Stand-in for Syncfusion.Maui.Inputs.SfComboBox: picks one item of ItemsSource (SelectedItem, two-way),
// shown by the property DisplayMemberPath names. The device picks an item by the text GetDisplayText gives.
using System.Collections;
using System.Reflection;
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Inputs;

public class SfComboBox : View
{
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfComboBox));
    public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfComboBox), null, BindingMode.TwoWay);
    public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(SfComboBox), string.Empty);

    public SfComboBox()
    {
        LicenseHelper.ValidateLicense(this);
    }

    public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

    public object? SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

    public string DisplayMemberPath { get => (string)GetValue(DisplayMemberPathProperty)!; set => SetValue(DisplayMemberPathProperty, value); }

    /// <summary>The text an item is shown with: its DisplayMemberPath property, or the item itself when it has none.</summary>
    public string GetDisplayText(object? item)
    {
        if (item == null)
        {
            return string.Empty;
        }

        var property = string.IsNullOrEmpty(DisplayMemberPath)
            ? null
            : item.GetType().GetProperty(DisplayMemberPath, BindingFlags.Public | BindingFlags.Instance);
        return (property != null ? property.GetValue(item) : item)?.ToString() ?? string.Empty;
    }
}
