// Stand-in for Microsoft.Maui.Controls.Picker: picks one item of ItemsSource (SelectedItem, two-way, and
// its SelectedIndex), raising SelectedIndexChanged. Nothing is drawn; the device sets the selected item.
using System.Collections;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls;

public class Picker : View
{
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(Picker));
    public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(Picker), null, BindingMode.TwoWay,
        propertyChanged: (b, o, n) => ((Picker)b).SelectedIndexChanged?.Invoke(b, EventArgs.Empty));
    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Picker));
    public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(Picker), 14d);
    public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(Picker));
    public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(Picker), FontAttributes.None);

    public IList? ItemsSource { get => (IList?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

    public object? SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

    /// <summary>
    /// Read-only here and found on each read by IndexOf of SelectedItem in ItemsSource, giving -1
    /// when either is null or the item is absent; in MAUI, SelectedIndex is a settable bindable
    /// property.
    /// </summary>
    public int SelectedIndex => SelectedItem == null ? -1 : ItemsSource?.IndexOf(SelectedItem) ?? -1;

    public Color TextColor { get => (Color)GetValue(TextColorProperty)!; set => SetValue(TextColorProperty, value); }

    public double FontSize { get => (double)GetValue(FontSizeProperty)!; set => SetValue(FontSizeProperty, value); }

    public string? FontFamily { get => (string?)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }

    public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty)!; set => SetValue(FontAttributesProperty, value); }

    public event EventHandler? SelectedIndexChanged;
}
