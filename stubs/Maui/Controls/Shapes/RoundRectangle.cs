// Stand-in for Microsoft.Maui.Controls.Shapes.RoundRectangle: a rectangle with rounded corners (a border's shape).
namespace Microsoft.Maui.Controls.Shapes;

public class RoundRectangle : Shape
{
    public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(RoundRectangle), default(CornerRadius));

    public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty)!; set => SetValue(CornerRadiusProperty, value); }
}
