// Stand-in for Syncfusion.Maui.Buttons.SfSegmentedControl: a row of segments, one per item of ItemsSource,
// of which one is selected (SelectedIndex, two-way). Nothing is drawn; the device selects by index.
using System.Collections;
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Buttons;

public class SfSegmentedControl : View
{
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfSegmentedControl));
    public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int?), typeof(SfSegmentedControl), null, BindingMode.TwoWay);

    public SfSegmentedControl()
    {
        LicenseHelper.ValidateLicense(this);
    }

    public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

    public int? SelectedIndex { get => (int?)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
}
