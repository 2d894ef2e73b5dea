// Stand-in for the Measure and Arrange members of Microsoft.Maui.IView, for code that lays out a layout's
// children (IView items) directly: they hand on to the view's own Measure and Arrange.
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui;

public static class ViewExtensions
{
    public static Size Measure(this IView view, double widthConstraint, double heightConstraint) =>
        view is Controls.VisualElement element ? element.Measure(widthConstraint, heightConstraint) : Size.Zero;

    public static Size Arrange(this IView view, Rect bounds)
    {
        if (view is Controls.VisualElement element)
        {
            element.Arrange(bounds);
        }

        return bounds.Size;
    }
}
