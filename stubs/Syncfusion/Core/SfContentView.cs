// Stand-in for Syncfusion.Maui.Core.SfContentView: an SfView with one content view.
namespace Syncfusion.Maui.Core;

/// <summary>A view with one content view.</summary>
public class SfContentView : SfView
{
    public static readonly BindableProperty ContentProperty =
        BindableProperty.Create(nameof(Content), typeof(View), typeof(SfContentView), null, propertyChanged: OnContentChanged);

    /// <summary>The content view.</summary>
    public View? Content
    {
        get => (View?)this.GetValue(ContentProperty);
        set => this.SetValue(ContentProperty, value);
    }

    private static void OnContentChanged(BindableObject bindable, object? oldValue, object? newValue)
    {
        var view = (SfContentView)bindable;
        if (oldValue is View oldView)
        {
            view.Remove(oldView);
        }

        if (newValue is View newView)
        {
            view.Add(newView);
        }
    }
}
