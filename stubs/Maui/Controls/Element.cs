// Stand-in for Microsoft.Maui.Controls.Element: the element tree (parent, logical children), the
// binding context handed down to the children, resource lookup up the tree to the application,
// name scopes for FindByName, and dynamic resources.
namespace Microsoft.Maui.Controls;

public partial class Element : BindableObject
{
    private Element? _parent;

    public Element? Parent
    {
        get => _parent;
        set
        {
            if (_parent == value)
            {
                return;
            }

            _parent = value;
            if (value != null)
            {
                SetInheritedBindingContext(this, value.BindingContext);
            }

            OnParentSet();
            ParentChanged?.Invoke(this, EventArgs.Empty);
            Reattach(this);
        }
    }

    private IElementHandler? _handler;

    /// <summary>The element's platform part; headless an element gets one when it is shown in a window.</summary>
    public IElementHandler? Handler
    {
        get => _handler;
        set
        {
            if (_handler == value)
            {
                return;
            }

            _handler = value;
            OnHandlerChanged();
        }
    }

    protected virtual void OnHandlerChanged()
    {
    }

    public string? StyleId { get; set; }

    public string? AutomationId { get; set; }

    public string? ClassId { get; set; }

    public event EventHandler? ParentChanged;

    public event EventHandler<ElementEventArgs>? ChildAdded;

    public event EventHandler<ElementEventArgs>? ChildRemoved;

    /// <summary>The names of the XAML file this element is the root of.</summary>
    internal NameScope? NameScope { get; set; }

    private List<Element>? _addedLogicalChildren;

    /// <summary>The children this element hands its binding context and resources on to.</summary>
    internal IEnumerable<Element> LogicalChildrenInternal =>
        _addedLogicalChildren == null ? OwnLogicalChildren : OwnLogicalChildren.Concat(_addedLogicalChildren.ToList());

    /// <summary>The children that come with the element's own content (layout children, content, items).</summary>
    internal virtual IEnumerable<Element> OwnLogicalChildren => [];

    public IReadOnlyList<Element> LogicalChildren => LogicalChildrenInternal.ToList();

    public void AddLogicalChild(Element element)
    {
        (_addedLogicalChildren ??= new List<Element>()).Add(element);
        OnChildAdded(element);
    }

    public void RemoveLogicalChild(Element element)
    {
        var index = _addedLogicalChildren?.IndexOf(element) ?? -1;
        if (index >= 0)
        {
            _addedLogicalChildren!.RemoveAt(index);
            OnChildRemoved(element, index);
        }
    }

    protected virtual void OnParentSet()
    {
    }

    protected virtual void OnChildAdded(Element child)
    {
        child.Parent = this;
        ChildAdded?.Invoke(this, new ElementEventArgs(child));
    }

    protected virtual void OnChildRemoved(Element child, int oldLogicalIndex)
    {
        if (child.Parent == this)
        {
            child.Parent = null;
        }

        ChildRemoved?.Invoke(this, new ElementEventArgs(child));
    }

    protected override void OnBindingContextChanged()
    {
        foreach (var child in LogicalChildrenInternal)
        {
            SetInheritedBindingContext(child, BindingContext);
        }

        base.OnBindingContextChanged();
    }

    public object? FindByName(string name)
    {
        for (var e = this; e != null; e = e.Parent)
        {
            if (e.NameScope != null)
            {
                return e.NameScope.FindByName(name);
            }
        }

        return null;
    }

    public void SetDynamicResource(BindableProperty property, string key) => SetDynamicResourceCore(property, key);

    internal override bool TryGetResource(string key, out object? value)
    {
        for (var e = this; e != null; e = e.Parent)
        {
            if (e is VisualElement { IsResourcesCreated: true } visual && visual.Resources.TryGetValue(key, out value))
            {
                return true;
            }

            if (e is Application application && application.Resources.TryGetValue(key, out value))
            {
                return true;
            }
        }

        return base.TryGetResource(key, out value);
    }

    /// <summary>After a move in the tree, relative bindings and dynamic resources of the subtree look again.</summary>
    private static void Reattach(Element element) => Reattach(element, element.IsInWindow());

    private static void Reattach(Element element, bool inWindow)
    {
        element.ReapplyBindings();
        if (element.Handler == null && inWindow)
        {
            element.Handler = new ElementHandler(element);
        }

        foreach (var child in element.LogicalChildrenInternal)
        {
            Reattach(child, inWindow || element is Window);
        }
    }
}

public partial class Element
{
    /// <summary>Whether the element's parents reach a window.</summary>
    internal bool IsInWindow()
    {
        for (var e = Parent; e != null; e = e.Parent)
        {
            if (e is Window)
            {
                return true;
            }
        }

        return false;
    }
}

public class ElementEventArgs(Element element) : EventArgs
{
    public Element Element { get; } = element;
}

public interface INameScope
{
    object? FindByName(string name);

    void RegisterName(string name, object scopedElement);
}

/// <summary>The names given with x:Name in one XAML file (or one template instance).</summary>
public sealed class NameScope : INameScope
{
    private readonly Dictionary<string, object> _names = new();

    public object? FindByName(string name) => _names.TryGetValue(name, out var element) ? element : null;

    public void RegisterName(string name, object scopedElement) => _names[name] = scopedElement;
}

public static class ElementExtensions
{
    public static T FindByName<T>(this Element element, string name) => (T)element.FindByName(name)!;
}
