// Stand-in for Microsoft.Maui.Controls.VisualElement and View: the visual properties, styles,
// behaviors, focus, gestures and a layout pass (Measure/Arrange calling MeasureOverride/ArrangeOverride
// and OnSizeAllocated). Nothing is drawn.
using System.Collections.ObjectModel;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls;

public class NavigableElement : Element
{
    public INavigation Navigation => (this as Page)?.NavigationProxy ?? FindPage()?.NavigationProxy ?? NavigationProxy.None;

    private Page? FindPage()
    {
        for (var e = Parent; e != null; e = e.Parent)
        {
            if (e is Page page)
            {
                return page;
            }
        }

        return null;
    }
}

public class VisualElement : NavigableElement, IAnimatable
{
    public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true,
        propertyChanged: (b, o, n) => ((VisualElement)b).InvalidateMeasure());
    public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true);
    public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(VisualElement), 1d);
    public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement));
    public static readonly BindableProperty BackgroundProperty = BindableProperty.Create(nameof(Background), typeof(Brush), typeof(VisualElement));
    public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1d,
        propertyChanged: (b, o, n) => ((VisualElement)b).InvalidateMeasure());
    public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1d,
        propertyChanged: (b, o, n) => ((VisualElement)b).InvalidateMeasure());
    public static readonly BindableProperty MinimumWidthRequestProperty = BindableProperty.Create(nameof(MinimumWidthRequest), typeof(double), typeof(VisualElement), -1d);
    public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Create(nameof(MinimumHeightRequest), typeof(double), typeof(VisualElement), -1d);
    public static readonly BindableProperty InputTransparentProperty = BindableProperty.Create(nameof(InputTransparent), typeof(bool), typeof(VisualElement), false);
    public static readonly BindableProperty ScaleProperty = BindableProperty.Create(nameof(Scale), typeof(double), typeof(VisualElement), 1d);
    public static readonly BindableProperty TranslationXProperty = BindableProperty.Create(nameof(TranslationX), typeof(double), typeof(VisualElement), 0d);
    public static readonly BindableProperty TranslationYProperty = BindableProperty.Create(nameof(TranslationY), typeof(double), typeof(VisualElement), 0d);
    public static readonly BindableProperty AnchorXProperty = BindableProperty.Create(nameof(AnchorX), typeof(double), typeof(VisualElement), 0.5d);
    public static readonly BindableProperty AnchorYProperty = BindableProperty.Create(nameof(AnchorY), typeof(double), typeof(VisualElement), 0.5d);
    public static readonly BindableProperty ZIndexProperty = BindableProperty.Create(nameof(ZIndex), typeof(int), typeof(VisualElement), 0);
    /// <summary>
    /// Only the Style set here is applied; implicit styles from Resources are never looked up,
    /// unlike MAUI, which merges implicit and class styles into the applied style.
    /// </summary>
    public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(VisualElement),
        propertyChanged: (b, o, n) => ((VisualElement)b).ApplyStyle((Style?)o, (Style?)n));

    public static readonly BindableProperty FlowDirectionProperty = BindableProperty.Create(nameof(FlowDirection), typeof(FlowDirection), typeof(VisualElement), FlowDirection.MatchParent);
    public static readonly BindableProperty RotationProperty = BindableProperty.Create(nameof(Rotation), typeof(double), typeof(VisualElement), 0d);
    public static readonly BindableProperty RotationXProperty = BindableProperty.Create(nameof(RotationX), typeof(double), typeof(VisualElement), 0d);
    public static readonly BindableProperty RotationYProperty = BindableProperty.Create(nameof(RotationY), typeof(double), typeof(VisualElement), 0d);
    public static readonly BindableProperty ScaleXProperty = BindableProperty.Create(nameof(ScaleX), typeof(double), typeof(VisualElement), 1d);
    public static readonly BindableProperty ScaleYProperty = BindableProperty.Create(nameof(ScaleY), typeof(double), typeof(VisualElement), 1d);

    public static readonly BindableProperty MaximumWidthRequestProperty = BindableProperty.Create(nameof(MaximumWidthRequest), typeof(double), typeof(VisualElement), double.PositiveInfinity);
    public static readonly BindableProperty ClipProperty = BindableProperty.Create(nameof(Clip), typeof(Microsoft.Maui.Controls.Shapes.Geometry), typeof(VisualElement));

    public double MaximumWidthRequest { get => (double)GetValue(MaximumWidthRequestProperty)!; set => SetValue(MaximumWidthRequestProperty, value); }


    public Microsoft.Maui.Controls.Shapes.Geometry? Clip { get => (Microsoft.Maui.Controls.Shapes.Geometry?)GetValue(ClipProperty); set => SetValue(ClipProperty, value); }

    public FlowDirection FlowDirection { get => (FlowDirection)GetValue(FlowDirectionProperty)!; set => SetValue(FlowDirectionProperty, value); }

    public double Rotation { get => (double)GetValue(RotationProperty)!; set => SetValue(RotationProperty, value); }

    public double RotationX { get => (double)GetValue(RotationXProperty)!; set => SetValue(RotationXProperty, value); }

    public double RotationY { get => (double)GetValue(RotationYProperty)!; set => SetValue(RotationYProperty, value); }

    public double ScaleX { get => (double)GetValue(ScaleXProperty)!; set => SetValue(ScaleXProperty, value); }

    public double ScaleY { get => (double)GetValue(ScaleYProperty)!; set => SetValue(ScaleYProperty, value); }

    private ResourceDictionary? _resources;

    public bool IsVisible { get => (bool)GetValue(IsVisibleProperty)!; set => SetValue(IsVisibleProperty, value); }

    public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty)!; set => SetValue(IsEnabledProperty, value); }

    public double Opacity { get => (double)GetValue(OpacityProperty)!; set => SetValue(OpacityProperty, value); }

    public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty)!; set => SetValue(BackgroundColorProperty, value); }

    public Brush Background { get => (Brush)GetValue(BackgroundProperty)!; set => SetValue(BackgroundProperty, value); }

    public double WidthRequest { get => (double)GetValue(WidthRequestProperty)!; set => SetValue(WidthRequestProperty, value); }

    public double HeightRequest { get => (double)GetValue(HeightRequestProperty)!; set => SetValue(HeightRequestProperty, value); }

    public double MinimumWidthRequest { get => (double)GetValue(MinimumWidthRequestProperty)!; set => SetValue(MinimumWidthRequestProperty, value); }

    public double MinimumHeightRequest { get => (double)GetValue(MinimumHeightRequestProperty)!; set => SetValue(MinimumHeightRequestProperty, value); }

    public bool InputTransparent { get => (bool)GetValue(InputTransparentProperty)!; set => SetValue(InputTransparentProperty, value); }

    public double Scale { get => (double)GetValue(ScaleProperty)!; set => SetValue(ScaleProperty, value); }

    public double TranslationX { get => (double)GetValue(TranslationXProperty)!; set => SetValue(TranslationXProperty, value); }

    public double TranslationY { get => (double)GetValue(TranslationYProperty)!; set => SetValue(TranslationYProperty, value); }

    public double AnchorX { get => (double)GetValue(AnchorXProperty)!; set => SetValue(AnchorXProperty, value); }

    public double AnchorY { get => (double)GetValue(AnchorYProperty)!; set => SetValue(AnchorYProperty, value); }

    public int ZIndex { get => (int)GetValue(ZIndexProperty)!; set => SetValue(ZIndexProperty, value); }

    public Style? Style { get => (Style?)GetValue(StyleProperty); set => SetValue(StyleProperty, value); }

    public ResourceDictionary Resources
    {
        get => _resources ??= new ResourceDictionary();
        set => _resources = value;
    }

    internal bool IsResourcesCreated => _resources != null;

    public IList<Behavior> Behaviors => _behaviors ??= CreateBehaviors();

    private ObservableCollection<Behavior>? _behaviors;

    private ObservableCollection<Behavior> CreateBehaviors()
    {
        var behaviors = new ObservableCollection<Behavior>();
        // Clear() raises a Reset change with no OldItems, so cleared behaviors are never detached
        // here; MAUI's behavior collection detaches each item when it is cleared.
        behaviors.CollectionChanged += (s, e) =>
        {
            foreach (Behavior behavior in e.NewItems ?? Array.Empty<Behavior>())
            {
                behavior.AttachTo(this);
            }

            foreach (Behavior behavior in e.OldItems ?? Array.Empty<Behavior>())
            {
                behavior.DetachFrom(this);
            }
        };
        return behaviors;
    }

    private void ApplyStyle(Style? oldStyle, Style? newStyle)
    {
        oldStyle?.UnApply(this);
        newStyle?.Apply(this);
    }

    /// <summary>Whether the element is shown in a window: headless, whether its parents reach a Window.</summary>
    public bool IsLoaded
    {
        get
        {
            for (Element? e = Parent; e != null; e = e.Parent)
            {
                if (e is Window)
                {
                    return true;
                }
            }

            return false;
        }
    }

    // focus

    public bool IsFocused { get; private set; }

    public event EventHandler<FocusEventArgs>? Focused;

    public event EventHandler<FocusEventArgs>? Unfocused;

    public bool Focus()
    {
        if (!IsEnabled || !IsVisible)
        {
            return false;
        }

        IsFocused = true;
        Focused?.Invoke(this, new FocusEventArgs(this, true));
        return true;
    }

    public void Unfocus()
    {
        IsFocused = false;
        Unfocused?.Invoke(this, new FocusEventArgs(this, false));
    }

    // layout pass

    public double X => Bounds.X;

    public double Y => Bounds.Y;

    public double Width => Bounds.Width;

    public double Height => Bounds.Height;

    public Rect Bounds { get; private set; } = new(0, 0, -1, -1);

    public Rect Frame => Bounds;

    public Size DesiredSize { get; private set; }

    public event EventHandler? SizeChanged;

    public event EventHandler? MeasureInvalidated;

    public virtual Size Measure(double widthConstraint, double heightConstraint)
    {
        if (!IsVisible)
        {
            return DesiredSize = Size.Zero;
        }

        var margin = (this as View)?.Margin ?? default;
        var size = MeasureOverride(Math.Max(0, widthConstraint - margin.HorizontalThickness),
            Math.Max(0, heightConstraint - margin.VerticalThickness));
        // MinimumWidthRequest, MinimumHeightRequest and MaximumWidthRequest are not applied here,
        // so a request or measured size outside them is returned unchanged, unlike MAUI's measure,
        // which clamps the desired size to those limits.
        if (WidthRequest >= 0)
        {
            size.Width = WidthRequest;
        }

        if (HeightRequest >= 0)
        {
            size.Height = HeightRequest;
        }

        return DesiredSize = new Size(size.Width + margin.HorizontalThickness, size.Height + margin.VerticalThickness);
    }

    protected virtual Size MeasureOverride(double widthConstraint, double heightConstraint) =>
        new(WidthRequest >= 0 ? WidthRequest : 0, HeightRequest >= 0 ? HeightRequest : 0);

    public void Arrange(Rect bounds)
    {
        var margin = (this as View)?.Margin ?? default;
        var frame = new Rect(bounds.X + margin.Left, bounds.Y + margin.Top,
            Math.Max(0, bounds.Width - margin.HorizontalThickness), Math.Max(0, bounds.Height - margin.VerticalThickness));
        var resized = frame.Width != Bounds.Width || frame.Height != Bounds.Height;
        Bounds = frame;
        ArrangeOverride(frame);
        if (resized)
        {
            OnSizeAllocated(frame.Width, frame.Height);
            SizeChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    protected virtual Size ArrangeOverride(Rect bounds) => bounds.Size;

    protected virtual void OnSizeAllocated(double width, double height)
    {
    }

    public void InvalidateMeasure() => MeasureInvalidated?.Invoke(this, EventArgs.Empty);

    protected virtual void InvalidateMeasureOverride() => InvalidateMeasure();
}

public class FocusEventArgs(VisualElement visualElement, bool isFocused) : EventArgs
{
    public VisualElement VisualElement { get; } = visualElement;

    public bool IsFocused { get; } = isFocused;
}

public class View : VisualElement, IView
{
    public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), default(Thickness));
    public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
    public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);

    private readonly ObservableCollection<IGestureRecognizer> _gestureRecognizers = new();

    public View()
    {
        _gestureRecognizers.CollectionChanged += (s, e) =>
        {
            foreach (var recognizer in e.NewItems?.OfType<Element>() ?? [])
            {
                recognizer.Parent = this;
            }
        };
    }

    public Thickness Margin { get => (Thickness)GetValue(MarginProperty)!; set => SetValue(MarginProperty, value); }

    public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty)!; set => SetValue(HorizontalOptionsProperty, value); }

    public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty)!; set => SetValue(VerticalOptionsProperty, value); }

    public IList<IGestureRecognizer> GestureRecognizers => _gestureRecognizers;

    internal override IEnumerable<Element> OwnLogicalChildren => _gestureRecognizers.OfType<Element>();

    Size IView.Arrange(Rect bounds)
    {
        Arrange(bounds);
        return Bounds.Size;
    }

    /// <summary>
    /// Does nothing in this stub, so a call never re-runs Arrange; in MAUI it asks the handler to
    /// arrange the platform view again.
    /// </summary>
    void IView.InvalidateArrange()
    {
    }
}

public abstract class Behavior : BindableObject
{
    internal void AttachTo(BindableObject bindable) => OnAttachedTo(bindable);

    internal void DetachFrom(BindableObject bindable) => OnDetachingFrom(bindable);

    protected virtual void OnAttachedTo(BindableObject bindable)
    {
    }

    protected virtual void OnDetachingFrom(BindableObject bindable)
    {
    }
}

public abstract class Behavior<T> : Behavior where T : BindableObject
{
    protected override void OnAttachedTo(BindableObject bindable) => OnAttachedTo((T)bindable);

    protected override void OnDetachingFrom(BindableObject bindable) => OnDetachingFrom((T)bindable);

    protected virtual void OnAttachedTo(T bindable)
    {
    }

    protected virtual void OnDetachingFrom(T bindable)
    {
    }
}
