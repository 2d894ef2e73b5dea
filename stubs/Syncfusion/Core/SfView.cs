// Stand-in for Syncfusion.Maui.Core.SfView: the base of the Syncfusion controls, a view with child views
// (logical children, so they take its binding context and sit in the element tree) that the control
// measures in MeasureContent. Nothing is drawn.
namespace Syncfusion.Maui.Core;

public abstract class SfView : View
{
    private readonly List<View> _children = new();

    protected IList<View> Children => _children;

    public void Add(View view)
    {
        _children.Add(view);
        AddLogicalChild(view);
        InvalidateMeasure();
    }

    /// <summary>Whether the view's own drawing goes below or above its children (nothing is drawn here).</summary>
    public DrawingOrder DrawingOrder { get; set; }

    /// <summary>The space kept free inside the view's edges.</summary>
    public Thickness Padding { get; set; }

    protected void Insert(int index, View view)
    {
        _children.Insert(index, view);
        AddLogicalChild(view);
        InvalidateMeasure();
    }

    protected void Remove(View view)
    {
        if (_children.Remove(view))
        {
            RemoveLogicalChild(view);
            InvalidateMeasure();
        }
    }

    /// <summary>Draws the view on the canvas; headless no canvas is ever handed in.</summary>
    protected virtual void OnDraw(ICanvas canvas, RectF dirtyRect)
    {
    }

    /// <summary>Asks for the view to be drawn again; headless nothing is drawn.</summary>
    public void InvalidateDrawable()
    {
    }

    /// <summary>The accessibility nodes of the view (its texts and their bounds).</summary>
    protected virtual List<Syncfusion.Maui.Graphics.Internals.SemanticsNode>? GetSemanticsNodesCore(double width, double height) => null;

    /// <summary>What a screen reader asks the view for: its accessibility nodes at its size.</summary>
    public List<Syncfusion.Maui.Graphics.Internals.SemanticsNode>? GetSemanticsNodes(double width, double height) => GetSemanticsNodesCore(width, height);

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
