// Stand-in for Syncfusion.Maui.Core.Internals.SfToolbarItem: one item of a SfToolbar, a name and the view
// the toolbar shows for it.
namespace Syncfusion.Maui.Core.Internals;

public class SfToolbarItem : BindableObject
{
    public static readonly BindableProperty NameProperty = BindableProperty.Create(nameof(Name), typeof(string), typeof(SfToolbarItem));
    public static readonly BindableProperty ViewProperty = BindableProperty.Create(nameof(View), typeof(View), typeof(SfToolbarItem));

    public string? Name { get => (string?)GetValue(NameProperty); set => SetValue(NameProperty, value); }

    public View? View { get => (View?)GetValue(ViewProperty); set => SetValue(ViewProperty, value); }
}
