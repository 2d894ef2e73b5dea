// Stand-in for Syncfusion.Maui.Core.SfView: the base of the Syncfusion controls, a view with child views
// (logical children, so they take its binding context and sit in the element tree) that the control
// measures in MeasureContent. Nothing is drawn.
namespace Syncfusion.Maui.Core;

public abstract class SfView : View
{
    private readonly List<View> _children = new();

    protected IReadOnlyList<View> Children => _children;

    protected void Add(View view)
    {
        _children.Add(view);
        AddLogicalChild(view);
        InvalidateMeasure();
    }

    protected virtual Size MeasureContent(double widthConstraint, double heightConstraint)
    {
        var size = Size.Zero;
        foreach (var child in _children)
        {
            var childSize = child.Measure(widthConstraint, heightConstraint);
            size = new Size(Math.Max(size.Width, childSize.Width), Math.Max(size.Height, childSize.Height));
        }

        return size;
    }

    protected virtual Size ArrangeContent(Rect bounds)
    {
        foreach (var child in _children)
        {
            child.Arrange(new Rect(0, 0, bounds.Width, bounds.Height));
        }

        return bounds.Size;
    }

    protected override Size MeasureOverride(double widthConstraint, double heightConstraint) => MeasureContent(widthConstraint, heightConstraint);

    protected override Size ArrangeOverride(Rect bounds) => ArrangeContent(bounds);
}
