// Stand-in for MAUI's templates and item views: DataTemplate (from a type or a factory, and the XAML
// loader's deferred content), CollectionView with its items layouts. The
// collection view makes one view per item of ItemsSource (kept up to date with the collection's changes),
// with the item as binding context.
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls;

public class ElementTemplate
{
    private readonly Func<object>? _loadTemplate;

    protected ElementTemplate()
    {
    }

    protected ElementTemplate(Type type) : this(() => Activator.CreateInstance(type)!)
    {
        Type = type;
    }

    protected ElementTemplate(Func<object> loadTemplate)
    {
        _loadTemplate = loadTemplate;
    }

    internal Type? Type { get; }

    public Func<object>? LoadTemplate { get; set; }

    /// <summary>
    /// CreateContent in this stub only runs the loader, and the Values stored by SetValue are never
    /// put on the view it makes. MAUI's DataTemplate sets those values on each view it creates.
    /// </summary>
    public object CreateContent() =>
        (LoadTemplate ?? _loadTemplate)?.Invoke() ?? throw new InvalidOperationException("The template has no content.");
}

public class DataTemplate : ElementTemplate
{
    public DataTemplate()
    {
    }

    public DataTemplate(Type type) : base(type)
    {
    }

    public DataTemplate(Func<object> loadTemplate) : base(loadTemplate)
    {
    }

    public IDictionary<BindableProperty, object> Values { get; } = new Dictionary<BindableProperty, object>();

    public void SetValue(BindableProperty property, object value) => Values[property] = value;
}

public enum ItemsLayoutOrientation
{
    Vertical,
    Horizontal
}

[TypeConverter(typeof(ItemsLayoutTypeConverter))]
public interface IItemsLayout
{
}

public abstract class ItemsLayout : BindableObject, IItemsLayout
{
    protected ItemsLayout(ItemsLayoutOrientation orientation)
    {
        Orientation = orientation;
    }

    public ItemsLayoutOrientation Orientation { get; }
}

public class LinearItemsLayout(ItemsLayoutOrientation orientation) : ItemsLayout(orientation)
{
    public static readonly IItemsLayout Vertical = new LinearItemsLayout(ItemsLayoutOrientation.Vertical);

    public static readonly IItemsLayout Horizontal = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal);

    public double ItemSpacing { get; set; }
}

[ContentProperty(nameof(Span))]
public class GridItemsLayout : ItemsLayout
{
    public GridItemsLayout(ItemsLayoutOrientation orientation) : base(orientation)
    {
    }

    public GridItemsLayout(int span, ItemsLayoutOrientation orientation) : base(orientation)
    {
        Span = span;
    }

    public int Span { get; set; } = 1;

    public double HorizontalItemSpacing { get; set; }

    public double VerticalItemSpacing { get; set; }
}

/// <summary>"VerticalList", "HorizontalList", "VerticalGrid, 3", "HorizontalGrid, 2".</summary>
public class ItemsLayoutTypeConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType) => sourceType == typeof(string);

    public override object ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
    {
        var parts = ((string)value).Split(',', StringSplitOptions.TrimEntries);
        var span = parts.Length > 1 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : 1;
        return parts[0] switch
        {
            "VerticalList" => LinearItemsLayout.Vertical,
            "HorizontalList" => LinearItemsLayout.Horizontal,
            "VerticalGrid" => new GridItemsLayout(span, ItemsLayoutOrientation.Vertical),
            "HorizontalGrid" => new GridItemsLayout(span, ItemsLayoutOrientation.Horizontal),
            _ => throw new FormatException($"Cannot convert '{value}' into IItemsLayout.")
        };
    }
}

public abstract class ItemsView : View
{
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsView),
        propertyChanged: (b, o, n) => ((ItemsView)b).ItemsSourceChanged((IEnumerable?)o, (IEnumerable?)n));
    public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ItemsView),
        propertyChanged: (b, o, n) => ((ItemsView)b).Realize());
    /// <summary>
    /// EmptyView is only stored here, and nothing shows it when ItemsSource is null or empty. MAUI
    /// shows the empty view in place of the items.
    /// </summary>
    public static readonly BindableProperty EmptyViewProperty = BindableProperty.Create(nameof(EmptyView), typeof(object), typeof(ItemsView));

    private readonly List<View> _itemViews = new();

    public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

    public DataTemplate? ItemTemplate { get => (DataTemplate?)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

    public object? EmptyView { get => GetValue(EmptyViewProperty); set => SetValue(EmptyViewProperty, value); }

    /// <summary>The views made for the items, in the order of the items.</summary>
    internal IReadOnlyList<View> ItemViews => _itemViews;

    internal override IEnumerable<Element> OwnLogicalChildren => _itemViews.Concat(base.OwnLogicalChildren);

    private void ItemsSourceChanged(IEnumerable? oldSource, IEnumerable? newSource)
    {
        if (oldSource is INotifyCollectionChanged oldNotify)
        {
            oldNotify.CollectionChanged -= OnCollectionChanged;
        }

        if (newSource is INotifyCollectionChanged newNotify)
        {
            newNotify.CollectionChanged += OnCollectionChanged;
        }

        Realize();
    }

    private void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e) => Realize();

    private void Realize()
    {
        lock (_itemViews)
        {
            foreach (var view in _itemViews)
            {
                view.Parent = null;
            }

            _itemViews.Clear();
            foreach (var item in ItemsSource?.Cast<object>().ToList() ?? [])
            {
                var view = ItemTemplate?.CreateContent() as View ?? new Label { Text = item?.ToString() };
                view.BindingContext = item;
                _itemViews.Add(view);
                view.Parent = this;
            }
        }

        InvalidateMeasure();
    }

    /// <summary>
    /// Items are always stacked top to bottom at full width, whatever ItemsLayout holds, while
    /// MAUI's CollectionView lays them out as a horizontal list or a grid when asked. Realize also
    /// makes a view for every item up front, with no virtualization.
    /// </summary>
    protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
    {
        double height = 0, width = 0;
        foreach (var view in _itemViews.ToList())
        {
            var size = view.Measure(widthConstraint, double.PositiveInfinity);
            height += size.Height;
            width = Math.Max(width, size.Width);
        }

        return new Size(width, height);
    }

    protected override Size ArrangeOverride(Rect bounds)
    {
        double y = 0;
        foreach (var view in _itemViews.ToList())
        {
            view.Arrange(new Rect(0, y, bounds.Width, view.DesiredSize.Height));
            y += view.DesiredSize.Height;
        }

        return bounds.Size;
    }
}

public class CollectionView : ItemsView
{
    public static readonly BindableProperty ItemsLayoutProperty = BindableProperty.Create(nameof(ItemsLayout), typeof(IItemsLayout), typeof(CollectionView), LinearItemsLayout.Vertical);

    public IItemsLayout ItemsLayout { get => (IItemsLayout)GetValue(ItemsLayoutProperty)!; set => SetValue(ItemsLayoutProperty, value); }
}
