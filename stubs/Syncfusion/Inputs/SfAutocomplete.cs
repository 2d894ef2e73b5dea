// Stand-in for Syncfusion.Maui.Inputs.SfAutocomplete: a text entry that suggests the items of
// ItemsSource. Headless it keeps the text (two-way) and the items; the device types the text.
using System.Collections;
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Inputs;

public class SfAutocomplete : View
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfAutocomplete), string.Empty, BindingMode.TwoWay);
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfAutocomplete));

    public SfAutocomplete()
    {
        LicenseHelper.ValidateLicense(this);
    }

    public string Text { get => (string)GetValue(TextProperty)!; set => SetValue(TextProperty, value); }

    public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
}
