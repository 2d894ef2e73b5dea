// Stand-in for MAUI Shell: items (ShellItem > ShellSection > ShellContent, with a bare ShellContent
// standing for its own item), the current item and page, the navigation stack of the current section,
// routes (Routing.RegisterRoute) and GoToAsync ("route", "//route", ".."). Pages of a ShellContent
// template and of a route are made by the app's services (dependency injection), once per content.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui.Controls;

public static class Routing
{
    private static readonly Dictionary<string, Type> Routes = new();

    public static void RegisterRoute(string route, Type type) => Routes[route] = type;

    internal static Type? GetRoute(string route) => Routes.TryGetValue(route, out var type) ? type : null;

    /// <summary>Makes a page as the app does: from its services when it is registered there.</summary>
    internal static object CreateContent(Type type) =>
        MauiApp.Current?.Services is { } services
            ? ActivatorUtilities.GetServiceOrCreateInstance(services, type)
            : Activator.CreateInstance(type)!;
}

public class ShellNavigationState
{
    public ShellNavigationState(string location)
    {
        Location = new Uri(location, UriKind.RelativeOrAbsolute);
    }

    public Uri Location { get; }

    public static implicit operator ShellNavigationState(string location) => new(location);

    public override string ToString() => Location.OriginalString;
}

public class ShellNavigatedEventArgs(ShellNavigationState? previous, ShellNavigationState current) : EventArgs
{
    public ShellNavigationState? Previous { get; } = previous;

    public ShellNavigationState Current { get; } = current;
}

public class BaseShellItem : NavigableElement
{
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(BaseShellItem));
    public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(BaseShellItem),
        propertyChanged: (b, o, n) =>
        {
            if (n is ImageSource icon)
            {
                icon.Parent = (Element)b;
            }
        });
    public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(BaseShellItem), true);

    public string? Title { get => (string?)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

    public ImageSource? Icon { get => (ImageSource?)GetValue(IconProperty); set => SetValue(IconProperty, value); }

    public bool IsVisible { get => (bool)GetValue(IsVisibleProperty)!; set => SetValue(IsVisibleProperty, value); }

    /// <summary>
    /// A plain property here, null until it is set; MAUI gives an item without a route a generated
    /// one, so here "//" navigation finds only items given a Route.
    /// </summary>
    public string? Route { get; set; }

    internal override IEnumerable<Element> OwnLogicalChildren => Icon != null ? [Icon] : [];
}

[ContentProperty(nameof(Content))]
public class ShellContent : BaseShellItem
{
    public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(object), typeof(ShellContent));
    public static readonly BindableProperty ContentTemplateProperty = BindableProperty.Create(nameof(ContentTemplate), typeof(DataTemplate), typeof(ShellContent));

    private Page? _page;

    public object? Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

    public DataTemplate? ContentTemplate { get => (DataTemplate?)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }

    /// <summary>The page of this content, made the first time it is shown.</summary>
    internal Page GetOrCreatePage()
    {
        if (_page == null)
        {
            _page = Content as Page ?? (ContentTemplate?.Type is { } type
                ? (Page)Routing.CreateContent(type)
                : (Page)ContentTemplate!.CreateContent());
            if (string.IsNullOrEmpty(_page.Title) && Title != null)
            {
                _page.Title = Title;
            }

            _page.Parent = this;
        }

        return _page;
    }

    internal override IEnumerable<Element> OwnLogicalChildren =>
        _page != null ? base.OwnLogicalChildren.Append(_page) : base.OwnLogicalChildren;
}

[ContentProperty(nameof(Items))]
public class ShellSection : BaseShellItem
{
    private NavigationProxy? _navigation;

    public IList<ShellContent> Items { get; } = new ShellElementCollection<ShellContent>();

    public ShellSection()
    {
        ((ShellElementCollection<ShellContent>)Items).Owner = this;
    }

    public ShellContent? CurrentItem { get; set; }

    internal ShellContent? Current => CurrentItem ?? Items.FirstOrDefault();

    /// <summary>The pages of this section: the content's page first, then the pages pushed by routes.</summary>
    internal NavigationProxy Stack
    {
        get
        {
            if (_navigation == null)
            {
                // The stack is built once, from the content that is current on first use, so later
                // changes to this section's CurrentItem leave its pages as they are; in MAUI,
                // switching content shows that content's page.
                var root = Current!.GetOrCreatePage();
                _navigation = new NavigationProxy(this, root);
                root.NavigationProxy = _navigation;
            }

            return _navigation;
        }
    }

    internal override IEnumerable<Element> OwnLogicalChildren => base.OwnLogicalChildren.Concat(Items);

    public static implicit operator ShellSection(ShellContent content)
    {
        var section = new ShellSection { Title = content.Title, Route = content.Route };
        section.Items.Add(content);
        return section;
    }
}

[ContentProperty(nameof(Items))]
public class ShellItem : BaseShellItem
{
    public ShellItem()
    {
        ((ShellElementCollection<ShellSection>)Items).Owner = this;
    }

    public IList<ShellSection> Items { get; } = new ShellElementCollection<ShellSection>();

    public ShellSection? CurrentItem { get; set; }

    internal ShellSection? Current => CurrentItem ?? Items.FirstOrDefault();

    internal override IEnumerable<Element> OwnLogicalChildren => base.OwnLogicalChildren.Concat(Items);

    public static implicit operator ShellItem(ShellContent content) => (ShellSection)content;

    public static implicit operator ShellItem(ShellSection section)
    {
        var item = new ShellItem { Title = section.Title, Route = section.Route };
        item.Items.Add(section);
        return item;
    }
}

internal sealed class ShellElementCollection<T> : System.Collections.ObjectModel.Collection<T> where T : Element
{
    public Element? Owner { get; set; }

    protected override void InsertItem(int index, T item)
    {
        base.InsertItem(index, item);
        item.Parent = Owner;
    }
}

[ContentProperty(nameof(Items))]
public class Shell : Page
{
    private ShellItem? _currentItem;
    private ShellNavigationState? _state;

    public Shell()
    {
        ((ShellElementCollection<ShellItem>)Items).Owner = this;
    }

    public static Shell? Current => (Application.Current?.Windows.FirstOrDefault()?.Page ?? Application.Current?.MainPage) as Shell;

    public IList<ShellItem> Items { get; } = new ShellElementCollection<ShellItem>();

    public ShellItem? CurrentItem
    {
        get => _currentItem ?? Items.FirstOrDefault();
        set
        {
            if (value == CurrentItem && _currentItem != null)
            {
                return;
            }

            var previous = IsAppeared ? CurrentPage : null;
            _currentItem = value;
            previous?.SendDisappearing();
            if (IsAppeared)
            {
                CurrentPage?.SendAppearing();
            }
        }
    }

    private ShellSection? CurrentSection => CurrentItem?.Current;

    /// <summary>The page shown: the last of the current section's stack.</summary>
    public Page? CurrentPage => CurrentSection?.Stack.Top;

    public ShellNavigationState? CurrentState => _state;

    public new INavigation Navigation => CurrentSection?.Stack ?? NavigationProxy.None;

    internal override IEnumerable<Element> OwnLogicalChildren => base.OwnLogicalChildren.Concat(Items);

    public event EventHandler<ShellNavigatedEventArgs>? Navigated;

    public override void SendAppearing()
    {
        base.SendAppearing();
        CurrentPage?.SendAppearing();
    }

    public override void SendDisappearing()
    {
        CurrentPage?.SendDisappearing();
        base.SendDisappearing();
    }

    public Task GoToAsync(ShellNavigationState state) => GoToAsync(state, true);

    public async Task GoToAsync(ShellNavigationState state, bool animate)
    {
        var location = state.Location.OriginalString;
        var query = location.IndexOf('?');
        // Everything from '?' on is dropped, so no query values reach the pages, whereas MAUI
        // hands them on through QueryProperty attributes and IQueryAttributable.
        var path = query >= 0 ? location[..query] : location;
        if (path.StartsWith("//", StringComparison.Ordinal))
        {
            var route = path[2..].Split('/', StringSplitOptions.RemoveEmptyEntries);
            // The first segment may name an item, a section or a content, but only the ShellItem
            // that holds it becomes current, and the section and content current inside it stay as
            // they were, unlike MAUI; the remaining segments are pushed as registered routes.
            // Example: "//tabs/details" selects the item matching tabs, pops to root, then pushes
            // the page registered as details.
            var item = Items.FirstOrDefault(i => i.Route == route[0] || i.Items.Any(s => s.Route == route[0] || s.Items.Any(c => c.Route == route[0])))
                ?? throw new ArgumentException($"Global routes currently cannot be the only page on the stack: {location}");
            CurrentItem = item;
            await CurrentSection!.Stack.PopToRootAsync();
            path = string.Join('/', route.Skip(1));
        }

        foreach (var segment in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            if (segment == "..")
            {
                await CurrentSection!.Stack.PopAsync(animate);
                continue;
            }

            var type = Routing.GetRoute(segment) ?? throw new ArgumentException($"unable to figure out route for: {location}");
            await CurrentSection!.Stack.PushAsync((Page)Routing.CreateContent(type), animate);
        }

        var previous = _state;
        _state = new ShellNavigationState(location);
        Navigated?.Invoke(this, new ShellNavigatedEventArgs(previous, _state));
    }
}
