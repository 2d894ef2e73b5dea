// Stand-in for Syncfusion.Maui.Expander.SfExpander: a header and a content view under it, the content
// shown only while IsExpanded; a tap on the header expands or collapses. Both views are children of the
// expander (each in a ContentView of its own), so they take its binding context and sit in the element tree.
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Expander;

[ContentProperty(nameof(Content))]
public class SfExpander : VerticalStackLayout
{
    public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(View), typeof(SfExpander),
        propertyChanged: (b, o, n) => ((SfExpander)b)._headerHost.Content = (View?)n);
    public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(SfExpander),
        propertyChanged: (b, o, n) => ((SfExpander)b)._contentHost.Content = (View?)n);
    public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(SfExpander), false, BindingMode.TwoWay,
        propertyChanged: (b, o, n) => ((SfExpander)b)._contentHost.IsVisible = (bool)n);

    private readonly ContentView _headerHost = new();
    private readonly ContentView _contentHost = new() { IsVisible = false };

    public SfExpander()
    {
        LicenseHelper.ValidateLicense(this);
        _headerHost.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsExpanded = !IsExpanded) });
        Add(_headerHost);
        Add(_contentHost);
    }

    public View? Header { get => (View?)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

    public View? Content { get => (View?)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

    public bool IsExpanded { get => (bool)GetValue(IsExpandedProperty)!; set => SetValue(IsExpandedProperty, value); }
}
