// Stand-in for the MAUI layouts (Layout, StackLayout, VerticalStackLayout, HorizontalStackLayout, Grid)
// and content views (ContentView, ScrollView, Frame, Border): their children and a plain layout pass.
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui
{
    /// <summary>A view of the element tree (what MAUI's handlers see).</summary>
    public interface IView
    {
        bool IsVisible { get; }

        Size Measure(double widthConstraint, double heightConstraint);

        Size Arrange(Rect bounds);

        void InvalidateMeasure();

        void InvalidateArrange();

        Size DesiredSize { get; }
    }

    public interface IPadding
    {
        Thickness Padding { get; }
    }
}

namespace Microsoft.Maui.Layouts
{
    /// <summary>
    /// ComputeDesiredSize in this stub only calls Measure. MAUI's extension also takes in the
    /// view's margin and its explicit, minimum and maximum sizes.
    /// </summary>
    public static class LayoutExtensions
    {
        /// <summary>Measures the view in the constraints and gives the size it wants.</summary>
        public static Size ComputeDesiredSize(this IView view, double widthConstraint, double heightConstraint) =>
            view.Measure(widthConstraint, heightConstraint);
    }

    /// <summary>Measures and arranges the children of a layout.</summary>
    public interface ILayoutManager
    {
        Size Measure(double widthConstraint, double heightConstraint);

        Size ArrangeChildren(Rect bounds);
    }
}

namespace Microsoft.Maui.Controls
{
    using Microsoft.Maui.Layouts;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute(string name) : Attribute
    {
        public string Name { get; } = name;
    }

    [ContentProperty(nameof(Children))]
    public abstract class Layout : View, IList<IView>, IPadding
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Layout), default(Thickness));
        public static readonly BindableProperty IsClippedToBoundsProperty = BindableProperty.Create(nameof(IsClippedToBounds), typeof(bool), typeof(Layout), false);

        private readonly List<IView> _children = new();

        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty)!; set => SetValue(PaddingProperty, value); }

        public bool IsClippedToBounds { get => (bool)GetValue(IsClippedToBoundsProperty)!; set => SetValue(IsClippedToBoundsProperty, value); }

        public IList<IView> Children => this;

        internal override IEnumerable<Element> OwnLogicalChildren => _children.OfType<Element>().Concat(base.OwnLogicalChildren);

        public int Count => _children.Count;

        public bool IsReadOnly => false;

        public IView this[int index]
        {
            get => _children[index];
            set
            {
                RemoveAt(index);
                Insert(index, value);
            }
        }

        public void Add(IView child) => Insert(_children.Count, child);

        public void Insert(int index, IView child)
        {
            _children.Insert(index, child);
            if (child is Element element)
            {
                OnChildAdded(element);
            }

            InvalidateMeasure();
        }

        public bool Remove(IView child)
        {
            var index = _children.IndexOf(child);
            if (index < 0)
            {
                return false;
            }

            RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            var child = _children[index];
            _children.RemoveAt(index);
            if (child is Element element)
            {
                OnChildRemoved(element, index);
            }

            InvalidateMeasure();
        }

        public void Clear()
        {
            while (_children.Count > 0)
            {
                RemoveAt(_children.Count - 1);
            }
        }

        public bool Contains(IView item) => _children.Contains(item);

        public int IndexOf(IView item) => _children.IndexOf(item);

        public void CopyTo(IView[] array, int arrayIndex) => _children.CopyTo(array, arrayIndex);

        public IEnumerator<IView> GetEnumerator() => _children.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        protected abstract ILayoutManager CreateLayoutManager();

        protected override Size MeasureOverride(double widthConstraint, double heightConstraint) =>
            CreateLayoutManager().Measure(widthConstraint, heightConstraint);

        protected override Size ArrangeOverride(Rect bounds) => CreateLayoutManager().ArrangeChildren(bounds);

        internal IEnumerable<VisualElement> VisibleChildren => _children.OfType<VisualElement>().Where(c => c.IsVisible);
    }

    public abstract class StackBase : Layout
    {
        public static readonly BindableProperty SpacingProperty = BindableProperty.Create(nameof(Spacing), typeof(double), typeof(StackBase), 0d);

        public double Spacing { get => (double)GetValue(SpacingProperty)!; set => SetValue(SpacingProperty, value); }

        internal virtual StackOrientation StackOrientation => StackOrientation.Vertical;

        protected override ILayoutManager CreateLayoutManager() => new StackLayoutManager(this);
    }

    public class StackLayout : StackBase
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(StackLayout), StackOrientation.Vertical);

        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty)!; set => SetValue(OrientationProperty, value); }

        internal override StackOrientation StackOrientation => Orientation;
    }

    public class VerticalStackLayout : StackBase
    {
    }

    public class HorizontalStackLayout : StackBase
    {
        internal override StackOrientation StackOrientation => StackOrientation.Horizontal;
    }

    /// <summary>Children one after the other, each given its own height (or width) and the full other side.</summary>
    internal sealed class StackLayoutManager(StackBase stack) : ILayoutManager
    {
        private bool Vertical => stack.StackOrientation == StackOrientation.Vertical;

        public Size Measure(double widthConstraint, double heightConstraint)
        {
            double along = 0, across = 0;
            var count = 0;
            foreach (var child in stack.VisibleChildren)
            {
                var size = Vertical ? child.Measure(widthConstraint - stack.Padding.HorizontalThickness, double.PositiveInfinity)
                    : child.Measure(double.PositiveInfinity, heightConstraint - stack.Padding.VerticalThickness);
                along += Vertical ? size.Height : size.Width;
                across = Math.Max(across, Vertical ? size.Width : size.Height);
                count++;
            }

            along += Math.Max(0, count - 1) * stack.Spacing;
            return Vertical
                ? new Size(across + stack.Padding.HorizontalThickness, along + stack.Padding.VerticalThickness)
                : new Size(along + stack.Padding.HorizontalThickness, across + stack.Padding.VerticalThickness);
        }

        public Size ArrangeChildren(Rect bounds)
        {
            var x = stack.Padding.Left;
            var y = stack.Padding.Top;
            foreach (var child in stack.VisibleChildren)
            {
                if (Vertical)
                {
                    child.Arrange(new Rect(x, y, bounds.Width - stack.Padding.HorizontalThickness, child.DesiredSize.Height));
                    y += child.DesiredSize.Height + stack.Spacing;
                }
                else
                {
                    child.Arrange(new Rect(x, y, child.DesiredSize.Width, bounds.Height - stack.Padding.VerticalThickness));
                    x += child.DesiredSize.Width + stack.Spacing;
                }
            }

            return bounds.Size;
        }
    }

    public class RowDefinition : BindableObject
    {
        public static readonly BindableProperty HeightProperty = BindableProperty.Create(nameof(Height), typeof(GridLength), typeof(RowDefinition), GridLength.Star);

        public RowDefinition()
        {
        }

        public RowDefinition(GridLength height)
        {
            Height = height;
        }

        public GridLength Height { get => (GridLength)GetValue(HeightProperty)!; set => SetValue(HeightProperty, value); }
    }

    public class ColumnDefinition : BindableObject
    {
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(GridLength), typeof(ColumnDefinition), GridLength.Star);

        public ColumnDefinition()
        {
        }

        public ColumnDefinition(GridLength width)
        {
            Width = width;
        }

        public GridLength Width { get => (GridLength)GetValue(WidthProperty)!; set => SetValue(WidthProperty, value); }
    }

    [TypeConverter(typeof(RowDefinitionCollectionTypeConverter))]
    public sealed class RowDefinitionCollection : ObservableCollection<RowDefinition>
    {
        public RowDefinitionCollection()
        {
        }

        public RowDefinitionCollection(params RowDefinition[] definitions) : base(definitions)
        {
        }
    }

    [TypeConverter(typeof(ColumnDefinitionCollectionTypeConverter))]
    public sealed class ColumnDefinitionCollection : ObservableCollection<ColumnDefinition>
    {
        public ColumnDefinitionCollection()
        {
        }

        public ColumnDefinitionCollection(params ColumnDefinition[] definitions) : base(definitions)
        {
        }
    }

    public class RowDefinitionCollectionTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value) =>
            new RowDefinitionCollection(((string)value).Split(',').Select(p => new RowDefinition(GridLengthTypeConverter.Parse(p))).ToArray());
    }

    public class ColumnDefinitionCollectionTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value) =>
            new ColumnDefinitionCollection(((string)value).Split(',').Select(p => new ColumnDefinition(GridLengthTypeConverter.Parse(p))).ToArray());
    }

    public class Grid : Layout
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty RowDefinitionsProperty = BindableProperty.Create(nameof(RowDefinitions), typeof(RowDefinitionCollection), typeof(Grid),
            defaultValueCreator: b => new RowDefinitionCollection());
        public static readonly BindableProperty ColumnDefinitionsProperty = BindableProperty.Create(nameof(ColumnDefinitions), typeof(ColumnDefinitionCollection), typeof(Grid),
            defaultValueCreator: b => new ColumnDefinitionCollection());
        public static readonly BindableProperty RowSpacingProperty = BindableProperty.Create(nameof(RowSpacing), typeof(double), typeof(Grid), 0d);
        public static readonly BindableProperty ColumnSpacingProperty = BindableProperty.Create(nameof(ColumnSpacing), typeof(double), typeof(Grid), 0d);

        public RowDefinitionCollection RowDefinitions { get => (RowDefinitionCollection)GetValue(RowDefinitionsProperty)!; set => SetValue(RowDefinitionsProperty, value); }

        public ColumnDefinitionCollection ColumnDefinitions { get => (ColumnDefinitionCollection)GetValue(ColumnDefinitionsProperty)!; set => SetValue(ColumnDefinitionsProperty, value); }

        public double RowSpacing { get => (double)GetValue(RowSpacingProperty)!; set => SetValue(RowSpacingProperty, value); }

        public double ColumnSpacing { get => (double)GetValue(ColumnSpacingProperty)!; set => SetValue(ColumnSpacingProperty, value); }

        public static int GetRow(BindableObject bindable) => (int)bindable.GetValue(RowProperty)!;

        public static void SetRow(BindableObject bindable, int value) => bindable.SetValue(RowProperty, value);

        public static int GetColumn(BindableObject bindable) => (int)bindable.GetValue(ColumnProperty)!;

        public static void SetColumn(BindableObject bindable, int value) => bindable.SetValue(ColumnProperty, value);

        public static int GetRowSpan(BindableObject bindable) => (int)bindable.GetValue(RowSpanProperty)!;

        public static void SetRowSpan(BindableObject bindable, int value) => bindable.SetValue(RowSpanProperty, value);

        public static int GetColumnSpan(BindableObject bindable) => (int)bindable.GetValue(ColumnSpanProperty)!;

        public static void SetColumnSpan(BindableObject bindable, int value) => bindable.SetValue(ColumnSpanProperty, value);

        public void Add(IView view, int column = 0, int row = 0)
        {
            if (view is BindableObject bindable)
            {
                SetColumn(bindable, column);
                SetRow(bindable, row);
            }

            base.Add(view);
        }

        protected override ILayoutManager CreateLayoutManager() => new GridLayoutManager(this);
    }

    /// <summary>Absolute and auto rows and columns take their size, star ones share what is left.</summary>
    internal sealed class GridLayoutManager(Grid grid) : ILayoutManager
    {
        private double[] _columns = [];
        private double[] _rows = [];

        private static double[] Sizes(IReadOnlyList<GridLength> lengths, double available, double spacing, Func<int, double> auto)
        {
            var count = Math.Max(1, lengths.Count);
            var sizes = new double[count];
            double fixedTotal = 0, stars = 0;
            for (var i = 0; i < count; i++)
            {
                var length = i < lengths.Count ? lengths[i] : GridLength.Star;
                if (length.IsStar)
                {
                    stars += length.Value;
                    continue;
                }

                sizes[i] = length.IsAbsolute ? length.Value : auto(i);
                fixedTotal += sizes[i];
            }

            var rest = double.IsInfinity(available) ? 0 : Math.Max(0, available - fixedTotal - spacing * (count - 1));
            for (var i = 0; i < count; i++)
            {
                var length = i < lengths.Count ? lengths[i] : GridLength.Star;
                if (length.IsStar)
                {
                    sizes[i] = double.IsInfinity(available) ? auto(i) : rest * length.Value / stars;
                }
            }

            return sizes;
        }

        /// <summary>
        /// Auto sizes here come only from children whose start row or column equals the index.
        /// Spans are ignored, so a child spanning two columns counts fully toward its first one.
        /// Each child is also measured against the whole grid width rather than its column's width.
        /// MAUI's grid spreads spanning children across their cells and measures each child within
        /// its cell.
        /// </summary>
        private double Largest(bool row, int index, double widthConstraint)
        {
            double largest = 0;
            foreach (var child in grid.VisibleChildren)
            {
                if ((row ? Grid.GetRow(child) : Grid.GetColumn(child)) == index)
                {
                    var size = child.Measure(widthConstraint, double.PositiveInfinity);
                    largest = Math.Max(largest, row ? size.Height : size.Width);
                }
            }

            return largest;
        }

        public Size Measure(double widthConstraint, double heightConstraint)
        {
            var width = widthConstraint - grid.Padding.HorizontalThickness;
            _columns = Sizes(grid.ColumnDefinitions.Select(c => c.Width).ToList(), width, grid.ColumnSpacing, i => Largest(false, i, width));
            _rows = Sizes(grid.RowDefinitions.Select(r => r.Height).ToList(), heightConstraint - grid.Padding.VerticalThickness,
                grid.RowSpacing, i => Largest(true, i, width));
            return new Size(_columns.Sum() + grid.ColumnSpacing * (_columns.Length - 1) + grid.Padding.HorizontalThickness,
                _rows.Sum() + grid.RowSpacing * (_rows.Length - 1) + grid.Padding.VerticalThickness);
        }

        public Size ArrangeChildren(Rect bounds)
        {
            Measure(bounds.Width, bounds.Height);
            foreach (var child in grid.VisibleChildren)
            {
                int column = Math.Min(Grid.GetColumn(child), _columns.Length - 1), row = Math.Min(Grid.GetRow(child), _rows.Length - 1);
                var x = grid.Padding.Left + _columns.Take(column).Sum() + column * grid.ColumnSpacing;
                var y = grid.Padding.Top + _rows.Take(row).Sum() + row * grid.RowSpacing;
                var width = _columns.Skip(column).Take(Grid.GetColumnSpan(child)).Sum();
                var height = _rows.Skip(row).Take(Grid.GetRowSpan(child)).Sum();
                child.Arrange(new Rect(x, y, width, height));
            }

            return bounds.Size;
        }
    }

    /// <summary>A view with one content view (ContentView, ScrollView, Frame, Border).</summary>
    [ContentProperty(nameof(Content))]
    public class ContentView : View, IPadding
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentView),
            propertyChanged: (b, o, n) => ((ContentView)b).ContentChanged((View?)o, (View?)n));
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(ContentView), default(Thickness));

        public View? Content { get => (View?)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty)!; set => SetValue(PaddingProperty, value); }

        internal override IEnumerable<Element> OwnLogicalChildren =>
            (Content != null ? new Element[] { Content } : []).Concat(base.OwnLogicalChildren);

        private void ContentChanged(View? oldContent, View? newContent)
        {
            if (oldContent != null)
            {
                OnChildRemoved(oldContent, 0);
            }

            if (newContent != null)
            {
                OnChildAdded(newContent);
            }

            InvalidateMeasure();
        }

        protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
        {
            var size = Content?.Measure(widthConstraint - Padding.HorizontalThickness, heightConstraint - Padding.VerticalThickness) ?? Size.Zero;
            return new Size(size.Width + Padding.HorizontalThickness, size.Height + Padding.VerticalThickness);
        }

        protected override Size ArrangeOverride(Rect bounds)
        {
            Content?.Arrange(new Rect(Padding.Left, Padding.Top, bounds.Width - Padding.HorizontalThickness, bounds.Height - Padding.VerticalThickness));
            return bounds.Size;
        }
    }

    /// <summary>
    /// Measuring and arranging come from ContentView, so the content is held to the viewport's
    /// size. MAUI's ScrollView measures its content with unlimited length along Orientation, so the
    /// content can be larger than the view.
    /// </summary>
    public class ScrollView : ContentView
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(ScrollOrientation), typeof(ScrollView), ScrollOrientation.Vertical);

        public ScrollOrientation Orientation { get => (ScrollOrientation)GetValue(OrientationProperty)!; set => SetValue(OrientationProperty, value); }

        public double ScrollX { get; private set; }

        public double ScrollY { get; private set; }

        public event EventHandler<ScrolledEventArgs>? Scrolled;

        /// <summary>
        /// The position is set at once and Scrolled is raised before the task returns. The animated
        /// argument is ignored, and x and y are not limited to the scrollable range, whereas MAUI
        /// limits the offsets to that range and can animate.
        /// </summary>
        public Task ScrollToAsync(double x, double y, bool animated)
        {
            ScrollX = x;
            ScrollY = y;
            Scrolled?.Invoke(this, new ScrolledEventArgs(x, y));
            return Task.CompletedTask;
        }
    }

    public class Frame : ContentView
    {
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(float), typeof(Frame), -1f);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(Frame));
        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(Frame), true);

        public float CornerRadius { get => (float)GetValue(CornerRadiusProperty)!; set => SetValue(CornerRadiusProperty, value); }

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty)!; set => SetValue(BorderColorProperty, value); }

        public bool HasShadow { get => (bool)GetValue(HasShadowProperty)!; set => SetValue(HasShadowProperty, value); }
    }
}
