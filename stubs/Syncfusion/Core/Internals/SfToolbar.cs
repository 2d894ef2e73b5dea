// Stand-in for Syncfusion.Maui.Core.Internals.SfToolbar: a bar of items (Items) whose views it lays out in a
// row or a column (Orientation), ItemSpacing apart and placed by ItemAlignment; the views are its children
// (logical children, so they take its binding context and sit in the element tree). A tap on an item raises
// Tapped with the item and the one tapped before it. Nothing is drawn; headless a tap arrives through Tap.
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Syncfusion.Maui.Core.Internals;

public class SfToolbar : View
{
    public static readonly BindableProperty NameProperty = BindableProperty.Create(nameof(Name), typeof(string), typeof(SfToolbar));
    public static readonly BindableProperty ItemSpacingProperty = BindableProperty.Create(nameof(ItemSpacing), typeof(double), typeof(SfToolbar), 0d,
        propertyChanged: (b, o, n) => ((SfToolbar)b).InvalidateMeasure());
    public static readonly BindableProperty ItemAlignmentProperty = BindableProperty.Create(nameof(ItemAlignment), typeof(ToolbarItemAlignment), typeof(SfToolbar), ToolbarItemAlignment.Start,
        propertyChanged: (b, o, n) => ((SfToolbar)b).InvalidateMeasure());
    public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(ToolbarOrientation), typeof(SfToolbar), ToolbarOrientation.Horizontal,
        propertyChanged: (b, o, n) => ((SfToolbar)b).InvalidateMeasure());

    private readonly ObservableCollection<SfToolbarItem> _items = new();
    private SfToolbarItem? _lastTapped;

    public SfToolbar()
    {
        _items.CollectionChanged += OnItemsChanged;
    }

    public IList<SfToolbarItem> Items => _items;

    public string? Name { get => (string?)GetValue(NameProperty); set => SetValue(NameProperty, value); }

    public double ItemSpacing { get => (double)GetValue(ItemSpacingProperty)!; set => SetValue(ItemSpacingProperty, value); }

    public ToolbarItemAlignment ItemAlignment { get => (ToolbarItemAlignment)GetValue(ItemAlignmentProperty)!; set => SetValue(ItemAlignmentProperty, value); }

    public ToolbarOrientation Orientation { get => (ToolbarOrientation)GetValue(OrientationProperty)!; set => SetValue(OrientationProperty, value); }

    public event EventHandler<ToolbarTappedEventArgs>? Tapped;

    public event EventHandler<ToolbarTouchEventArgs>? Touch;

    public event EventHandler<ToolbarLongPressEventArgs>? LongPressed;

    /// <summary>
    /// A finger's tap on the item (the headless entry a host or test uses): raises Tapped with the item and the one
    /// tapped before it, as the toolbar does for a tap on the screen. An item that cannot be tapped (not in this
    /// toolbar, without a view, hidden or disabled, or the toolbar hidden) raises nothing; the result says which.
    /// </summary>
    public bool Tap(SfToolbarItem item)
    {
        if (!IsVisible || !IsEnabled || !_items.Contains(item) || item.View is not { IsVisible: true, IsEnabled: true })
        {
            return false;
        }

        var previous = _lastTapped;
        _lastTapped = item;
        Tapped?.Invoke(this, new ToolbarTappedEventArgs(item, previous));
        return true;
    }

    private void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var item in e.OldItems?.OfType<SfToolbarItem>() ?? [])
        {
            if (item.View != null)
            {
                RemoveLogicalChild(item.View);
            }

            if (item == _lastTapped)
            {
                _lastTapped = null;
            }
        }

        foreach (var item in e.NewItems?.OfType<SfToolbarItem>() ?? [])
        {
            if (item.View != null)
            {
                AddLogicalChild(item.View);
            }
        }

        InvalidateMeasure();
    }

    private IEnumerable<View> VisibleViews => _items.Select(i => i.View).OfType<View>().Where(v => v.IsVisible);

    protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
    {
        var horizontal = Orientation == ToolbarOrientation.Horizontal;
        double length = 0, thickness = 0;
        var count = 0;
        foreach (var view in VisibleViews)
        {
            var size = horizontal ? view.Measure(double.PositiveInfinity, heightConstraint) : view.Measure(widthConstraint, double.PositiveInfinity);
            length += horizontal ? size.Width : size.Height;
            thickness = Math.Max(thickness, horizontal ? size.Height : size.Width);
            count++;
        }

        length += ItemSpacing * Math.Max(0, count - 1);
        return horizontal ? new Size(length, thickness) : new Size(thickness, length);
    }

    protected override Size ArrangeOverride(Rect bounds)
    {
        // the views are measured for these bounds: a parent may arrange the toolbar without measuring it first
        MeasureOverride(bounds.Width, bounds.Height);
        var horizontal = Orientation == ToolbarOrientation.Horizontal;
        var views = VisibleViews.ToList();
        var content = views.Sum(v => horizontal ? v.DesiredSize.Width : v.DesiredSize.Height) + ItemSpacing * Math.Max(0, views.Count - 1);
        var extent = horizontal ? bounds.Width : bounds.Height;
        var position = ItemAlignment switch
        {
            ToolbarItemAlignment.Center => Math.Max(0, (extent - content) / 2),
            ToolbarItemAlignment.End => Math.Max(0, extent - content),
            _ => 0,
        };
        foreach (var view in views)
        {
            var size = view.DesiredSize;
            view.Arrange(horizontal
                ? new Rect(position, Math.Max(0, (bounds.Height - size.Height) / 2), size.Width, size.Height)
                : new Rect(Math.Max(0, (bounds.Width - size.Width) / 2), position, size.Width, size.Height));
            position += (horizontal ? size.Width : size.Height) + ItemSpacing;
        }

        return bounds.Size;
    }
}
