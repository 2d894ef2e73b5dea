// Stand-in for the MAUI pages: Page (title, toolbar items, appearing, alerts answered by the device),
// ContentPage, MenuItem/ToolbarItem, the navigation stack (INavigation), Window and Application.
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui
{
    public interface IActivationState
    {
    }

    public interface IWindow
    {
    }

    public interface IApplication
    {
        IWindow CreateWindow(IActivationState? activationState);
    }
}

namespace Microsoft.Maui.Controls
{
    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }

        Task PushAsync(Page page);

        Task PushAsync(Page page, bool animated);

        Task<Page?> PopAsync();

        Task<Page?> PopAsync(bool animated);

        Task PopToRootAsync();

        void RemovePage(Page page);
    }

    /// <summary>A stack of pages: the first is the root, the last is shown.</summary>
    public class NavigationProxy : INavigation
    {
        internal static readonly NavigationProxy None = new(null, null);

        private readonly List<Page> _stack = new();
        private readonly Element? _owner;

        internal NavigationProxy(Element? owner, Page? root)
        {
            _owner = owner;
            if (root != null)
            {
                _stack.Add(root);
            }
        }

        public IReadOnlyList<Page> NavigationStack => _stack;

        internal Page? Top => _stack.Count > 0 ? _stack[^1] : null;

        internal void Reset(Page root)
        {
            _stack.Clear();
            _stack.Add(root);
        }

        private void Show(Page? previous, Page next)
        {
            previous?.SendDisappearing();
            next.SendAppearing();
        }

        public Task PushAsync(Page page) => PushAsync(page, true);

        /// <summary>
        /// The page is pushed and Appearing and Disappearing are raised before the task returns,
        /// and the returned task is already complete; animated is ignored. In MAUI the task
        /// finishes when the platform's transition does.
        /// </summary>
        public Task PushAsync(Page page, bool animated)
        {
            var previous = Top;
            page.Parent = _owner;
            page.NavigationProxy = this;
            _stack.Add(page);
            Show(previous, page);
            return Task.CompletedTask;
        }

        public Task<Page?> PopAsync() => PopAsync(true);

        public Task<Page?> PopAsync(bool animated)
        {
            if (_stack.Count < 2)
            {
                return Task.FromResult<Page?>(null);
            }

            var page = _stack[^1];
            _stack.RemoveAt(_stack.Count - 1);
            Show(page, _stack[^1]);
            return Task.FromResult<Page?>(page);
        }

        /// <summary>
        /// Pages are popped one at a time here, so middle pages briefly appear. With the stack A,
        /// B, C: C pops and B gets Appearing, then B pops, gets Disappearing, and A appears. MAUI's
        /// PopToRootAsync shows only the root, without showing the pages in between.
        /// </summary>
        public async Task PopToRootAsync()
        {
            while (_stack.Count > 1)
            {
                await PopAsync();
            }
        }

        public void RemovePage(Page page)
        {
            if (_stack.Count > 0 && _stack[0] == page)
            {
                throw new InvalidOperationException("The root page cannot be removed.");
            }

            if (_stack.Remove(page))
            {
                page.Parent = null;
            }
        }
    }

    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page));
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(Page));
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Page), default(Thickness));
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(Page), false);

        private readonly ObservableCollection<ToolbarItem> _toolbarItems = new();
        private NavigationProxy? _navigation;

        public Page()
        {
            _toolbarItems.CollectionChanged += (s, e) =>
            {
                foreach (ToolbarItem item in e.NewItems ?? Array.Empty<ToolbarItem>())
                {
                    item.Parent = this;
                }
            };
        }

        public string? Title { get => (string?)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

        public ImageSource? IconImageSource { get => (ImageSource?)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }

        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty)!; set => SetValue(PaddingProperty, value); }

        public bool IsBusy { get => (bool)GetValue(IsBusyProperty)!; set => SetValue(IsBusyProperty, value); }

        public IList<ToolbarItem> ToolbarItems => _toolbarItems;

        internal override IEnumerable<Element> OwnLogicalChildren => _toolbarItems;

        internal NavigationProxy NavigationProxy
        {
            get => _navigation ??= new NavigationProxy(Parent, this);
            set => _navigation = value;
        }

        public bool IsAppeared { get; private set; }

        public event EventHandler? Appearing;

        public event EventHandler? Disappearing;

        protected virtual void OnAppearing()
        {
        }

        protected virtual void OnDisappearing()
        {
        }

        public virtual void SendAppearing()
        {
            if (IsAppeared)
            {
                return;
            }

            IsAppeared = true;
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
        }

        public virtual void SendDisappearing()
        {
            if (!IsAppeared)
            {
                return;
            }

            IsAppeared = false;
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The alert is answered by DeviceHost.Alert rather than shown as a platform dialog as in
        /// MAUI.
        /// </summary>
        public Task DisplayAlert(string title, string message, string cancel) =>
            DeviceHost.Alert(title, message, null, cancel);

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel) =>
            DeviceHost.Alert(title, message, accept, cancel);
    }

    [ContentProperty(nameof(Content))]
    public class ContentPage : Page
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage),
            propertyChanged: (b, o, n) =>
            {
                if (o is View old)
                {
                    old.Parent = null;
                }

                if (n is View content)
                {
                    content.Parent = (ContentPage)b;
                }
            });

        public View? Content { get => (View?)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        internal override IEnumerable<Element> OwnLogicalChildren =>
            (Content != null ? new Element[] { Content } : []).Concat(base.OwnLogicalChildren);

        protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
        {
            Content?.Measure(widthConstraint - Padding.HorizontalThickness, heightConstraint - Padding.VerticalThickness);
            return new Size(widthConstraint, heightConstraint);
        }

        protected override Size ArrangeOverride(Rect bounds)
        {
            Content?.Arrange(new Rect(Padding.Left, Padding.Top, bounds.Width - Padding.HorizontalThickness, bounds.Height - Padding.VerticalThickness));
            return bounds.Size;
        }
    }

    public class MenuItem : Element
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(MenuItem));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MenuItem));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(MenuItem));
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(MenuItem));
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(MenuItem), true);

        public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }

        public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        public object? CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        public ImageSource? IconImageSource { get => (ImageSource?)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }

        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty)!; set => SetValue(IsEnabledProperty, value); }

        public event EventHandler? Clicked;

        /// <summary>A tap on the item: the Clicked event, then the command.</summary>
        public void SendClicked()
        {
            if (!IsEnabled)
            {
                return;
            }

            Clicked?.Invoke(this, EventArgs.Empty);
            if (Command?.CanExecute(CommandParameter) == true)
            {
                Command.Execute(CommandParameter);
            }
        }
    }

    public class ToolbarItem : MenuItem
    {
        public ToolbarItemOrder Order { get; set; }

        public int Priority { get; set; }
    }

    public class Window : NavigableElement, IWindow
    {
        private Page? _page;

        public Window()
        {
        }

        public Window(Page page)
        {
            Page = page;
        }

        public Page? Page
        {
            get => _page;
            set
            {
                _page = value;
                if (value != null)
                {
                    value.Parent = this;
                }
            }
        }

        internal override IEnumerable<Element> OwnLogicalChildren => _page != null ? [_page] : [];
    }

    public class Application : Element, IApplication
    {
        private static Application? _current;
        private readonly List<Window> _windows = new();
        private Page? _mainPage;

        public Application()
        {
            _current = this;
        }

        public static Application? Current
        {
            get => _current;
            set => _current = value;
        }

        public ResourceDictionary Resources { get; set; } = new();

        public AppTheme UserAppTheme { get; set; }

        public AppTheme RequestedTheme => UserAppTheme != AppTheme.Unspecified ? UserAppTheme : AppInfo.RequestedTheme;

        public IReadOnlyList<Window> Windows => _windows;

        public Page? MainPage
        {
            get => _windows.Count > 0 ? _windows[0].Page : _mainPage;
            set
            {
                _mainPage = value;
                if (_windows.Count > 0)
                {
                    _windows[0].Page = value;
                }
                else if (value != null)
                {
                    value.Parent = this;
                }
            }
        }

        internal override IEnumerable<Element> OwnLogicalChildren => _windows;

        protected virtual Window CreateWindow(IActivationState? activationState) =>
            new(_mainPage ?? throw new InvalidOperationException("Either set MainPage or override CreateWindow."));

        IWindow IApplication.CreateWindow(IActivationState? activationState)
        {
            var window = CreateWindow(activationState);
            _windows.Add(window);
            window.Parent = this;
            return window;
        }
    }
}
