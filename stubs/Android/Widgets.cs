// Stand-in for the .NET for Android API of views and home-screen widgets the app calls: views inflated from the
// app's layouts (text views, edit texts, buttons, lists) with their clicks, Toast (handed to the device),
// RemoteViews (the actions recorded and applied to freshly inflated views, as the launcher does), a list bound
// to a RemoteViewsService through its factory, AppWidgetManager, AppWidgetProvider, and the launcher's
// AppWidgetHost. Nothing is drawn: the device (stubs/Host) prints the views.
using Android.App;
using Android.Content;
using Android.Views;
using Microsoft.Maui.Hosting;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public class View : Java.Lang.Object
    {
        public int Id { get; set; }

        public ViewStates Visibility { get; set; }

        public ViewGroup? Parent { get; internal set; }

        public event EventHandler? Click;

        public bool HasOnClickListeners => Click != null;

        /// <summary>The fill-in intent of a list row's view, sent with the list's pending intent template.</summary>
        internal Intent? FillInIntent { get; set; }

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public T? FindViewById<T>(int id) where T : View => Find(id) as T;

        internal virtual View? Find(int id) => Id == id ? this : null;
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new();

        public int ChildCount => _children.Count;

        public View? GetChildAt(int index) => _children[index];

        public void AddView(View? child)
        {
            _children.Add(child!);
            child!.Parent = this;
        }

        internal override View? Find(int id) => base.Find(id) ?? _children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
    }
}

namespace Android.Widget
{
    using Android.Appwidget;

    public class TextView : View
    {
        public string Text { get; set; } = string.Empty;

        public string? Hint { get; set; }
    }

    public class EditText : TextView
    {
    }

    public class Button : TextView
    {
    }

    public class ListView : ViewGroup
    {
        internal RemoteViewsService.IRemoteViewsFactory? Factory { get; set; }

        internal PendingIntent? PendingIntentTemplate { get; set; }

        internal View? EmptyView { get; set; }

        /// <summary>One row per item of the factory, each row's fill-in click sending the template; the empty view shows without rows.</summary>
        internal void ShowRows(Context context)
        {
            var count = Factory?.Count ?? 0;
            for (var position = 0; position < count; position++)
            {
                var row = Factory!.GetViewAt(position)!.Apply(context, this);
                foreach (var view in Descendants(row).Where(v => v.FillInIntent != null))
                {
                    view.Click += (_, _) => PendingIntentTemplate?.Send(context, 0, view.FillInIntent);
                }

                AddView(row);
            }

            if (EmptyView != null)
            {
                EmptyView.Visibility = count == 0 ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        internal static IEnumerable<View> Descendants(View view) =>
            new[] { view }.Concat(view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Descendants(group.GetChildAt(i)!)) : []);
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public sealed class Toast : Java.Lang.Object
    {
        private readonly string _text;

        private Toast(string text) => _text = text;

        public static Toast MakeText(Context? context, string? text, ToastLength duration) => new(text ?? string.Empty);

        public void Show() => DeviceHost.Toast(_text);
    }

    /// <summary>A layout and the actions to apply to its views, applied by the launcher to views it inflates.</summary>
    public class RemoteViews : Java.Lang.Object
    {
        private readonly int _layoutId;
        private readonly List<Action<View, Context>> _actions = new();
        private readonly Dictionary<int, Intent> _adapters = new();

        public RemoteViews(string? packageName, int layoutId) => _layoutId = layoutId;

        public void SetTextViewText(int viewId, string? text) =>
            _actions.Add((root, _) => root.FindViewById<TextView>(viewId)!.Text = text ?? string.Empty);

        public void SetOnClickPendingIntent(int viewId, PendingIntent? pendingIntent) =>
            _actions.Add((root, context) => root.FindViewById<View>(viewId)!.Click += (_, _) => pendingIntent?.Send(context, 0, null));

        public void SetOnClickFillInIntent(int viewId, Intent? fillInIntent) =>
            _actions.Add((root, _) => root.FindViewById<View>(viewId)!.FillInIntent = fillInIntent);

        public void SetPendingIntentTemplate(int viewId, PendingIntent? pendingIntentTemplate) =>
            _actions.Add((root, _) => root.FindViewById<ListView>(viewId)!.PendingIntentTemplate = pendingIntentTemplate);

        public void SetEmptyView(int viewId, int emptyViewId) =>
            _actions.Add((root, _) => root.FindViewById<ListView>(viewId)!.EmptyView = root.FindViewById<View>(emptyViewId));

        public void SetRemoteAdapter(int viewId, Intent? intent)
        {
            _adapters[viewId] = intent!;
            _actions.Add((root, _) => root.FindViewById<ListView>(viewId)!.Factory = AndroidSystem.BindRemoteViewsService(intent!));
        }

        /// <summary>The intent of the service that fills the list <paramref name="viewId"/>.</summary>
        internal Intent? AdapterOf(int viewId) => _adapters.GetValueOrDefault(viewId);

        public View Apply(Context? context, ViewGroup? parent)
        {
            var root = AndroidSystem.Inflate(_layoutId);
            foreach (var action in _actions)
            {
                action(root, context!);
            }

            foreach (var list in ListView.Descendants(root).OfType<ListView>())
            {
                list.ShowRows(context!);
            }

            return root;
        }
    }

    public abstract class RemoteViewsService : Service
    {
        public abstract IRemoteViewsFactory? OnGetViewFactory(Intent? intent);

        public interface IRemoteViewsFactory
        {
            int Count { get; }

            void OnCreate();

            void OnDataSetChanged();

            RemoteViews? GetViewAt(int position);
        }
    }
}

namespace Android.Appwidget
{
    using Android.Widget;

    public sealed class AppWidgetManager : Java.Lang.Object
    {
        public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";
        public const string ExtraAppwidgetIds = "appWidgetIds";

        internal static readonly AppWidgetManager Instance = new();
        private readonly Dictionary<int, (ComponentName Provider, RemoteViews? Views)> _widgets = new();

        public static AppWidgetManager? GetInstance(Context? context) => Instance;

        public bool BindAppWidgetIdIfAllowed(int appWidgetId, ComponentName? provider)
        {
            lock (_widgets)
            {
                _widgets[appWidgetId] = (provider!, null);
            }

            return true;
        }

        public int[] GetAppWidgetIds(ComponentName? provider)
        {
            lock (_widgets)
            {
                return _widgets.Where(w => w.Value.Provider.ClassName == provider?.ClassName).Select(w => w.Key).ToArray();
            }
        }

        /// <summary>Replaces the views of the widget with <paramref name="views"/>, as a whole.</summary>
        public void UpdateAppWidget(int appWidgetId, RemoteViews? views)
        {
            lock (_widgets)
            {
                _widgets[appWidgetId] = (_widgets[appWidgetId].Provider, views);
            }
        }

        /// <summary>The lists <paramref name="viewId"/> of the widgets load their data again from their factories.</summary>
        public void NotifyAppWidgetViewDataChanged(int[]? appWidgetIds, int viewId)
        {
            foreach (var appWidgetId in appWidgetIds ?? [])
            {
                if (ViewsOf(appWidgetId)?.AdapterOf(viewId) is { } intent)
                {
                    AndroidSystem.NotifyDataSetChanged(intent);
                }
            }
        }

        internal RemoteViews? ViewsOf(int appWidgetId)
        {
            lock (_widgets)
            {
                return _widgets.GetValueOrDefault(appWidgetId).Views;
            }
        }
    }

    public class AppWidgetProvider : BroadcastReceiver
    {
        /// <summary>An update broadcast with the ids of widgets updates them.</summary>
        public override void OnReceive(Context? context, Intent? intent)
        {
            if (intent?.Action == AppWidgetManager.ActionAppwidgetUpdate && intent.Extras?.GetIntArray(AppWidgetManager.ExtraAppwidgetIds) is { Length: > 0 } ids)
            {
                OnUpdate(context, AppWidgetManager.GetInstance(context), ids);
            }
        }

        public virtual void OnUpdate(Context? context, AppWidgetManager? appWidgetManager, int[]? appWidgetIds)
        {
        }
    }

    /// <summary>The launcher's side of widgets: it places them and shows their views.</summary>
    public class AppWidgetHost(Context? context, int hostId) : Java.Lang.Object
    {
        private static int _lastId;

        public int AllocateAppWidgetId() => Interlocked.Increment(ref _lastId);

        /// <summary>The widget as the launcher shows it: its views applied to a fresh inflation of its layout.</summary>
        public View? CreateView(Context? viewContext, int appWidgetId) => AppWidgetManager.Instance.ViewsOf(appWidgetId)?.Apply(viewContext, null);
    }
}
