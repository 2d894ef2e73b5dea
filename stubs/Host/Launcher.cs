// Part of the device stand-in: the launcher and Android's own screens. `widget` places the app's home-screen
// widget (the receiver whose manifest entry has the widget update filter and the android.appwidget.provider
// meta-data) and shows the home screen with it; `widget tap <item text|view id>` taps it there. An activity
// of the app's own views (e.g. the widget's add form) shows in front, takes `type` and `tap`, and `back` closes
// it. The home screen is left by opening the app from the widget.
using System.Reflection;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Views;
using Android.Widget;
using Microsoft.Maui;

namespace Host;

public sealed partial class Device
{
    private readonly HashSet<Activity> _startedFromHome = new();
    private bool _home;
    private int _widgetId;

    /// <summary>The activity in front when it shows views of its own rather than the app's pages.</summary>
    private Activity? ActivityInFront =>
        !_home && AndroidSystem.Activities.LastOrDefault() is { } activity and not MauiAppCompatActivity ? activity : null;

    private void WatchActivities()
    {
        AndroidSystem.ActivityStarted += activity =>
        {
            lock (_startedFromHome)
            {
                if (_home)
                {
                    _startedFromHome.Add(activity);
                }

                _home = false;
            }
        };
        AndroidSystem.ActivityFinished += activity =>
        {
            lock (_startedFromHome)
            {
                _home |= _startedFromHome.Remove(activity);
            }
        };
    }

    private string Render() => _home || ActivityInFront != null ? RenderAndroid() : Screen.Render(this);

    private string TryRender() => _home || ActivityInFront != null ? RenderAndroid() : Screen.TryRender(this);

    private string? Widget(string argument)
    {
        var app = AndroidSystem.Application!;
        if (_widgetId == 0)
        {
            var provider = AndroidSystem.Components<BroadcastReceiverAttribute>().First(t =>
                t.GetCustomAttributes<MetaDataAttribute>().Any(m => m.Name == "android.appwidget.provider")
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(AppWidgetManager.ActionAppwidgetUpdate)));
            _widgetId = new AppWidgetHost(app, 1).AllocateAppWidgetId();
            AppWidgetManager.GetInstance(app)!.BindAppWidgetIdIfAllowed(_widgetId, new ComponentName(app.PackageName, provider.FullName!));
            app.SendBroadcast(new Intent(app, provider).SetAction(AppWidgetManager.ActionAppwidgetUpdate)
                .PutExtra(AppWidgetManager.ExtraAppwidgetIds, new[] { _widgetId }));
        }

        _home = true;
        return argument.StartsWith("tap ", StringComparison.Ordinal) ? TapView(WidgetView()!, argument[4..].Trim())
            : argument.Length == 0 ? null : $"unknown: widget {argument} (widget, widget tap <item text|view id>)";
    }

    private View? WidgetView() => new AppWidgetHost(AndroidSystem.Application, 1).CreateView(AndroidSystem.Application, _widgetId);

    /// <summary>Taps the view with that id name or text, or the view around it that reacts to a tap.</summary>
    private static string? TapView(View root, string target)
    {
        for (var view = Descendants(root).FirstOrDefault(v => v.Visibility == ViewStates.Visible && Names(v, target)); view != null; view = view.Parent)
        {
            if (view.PerformClick())
            {
                return null;
            }
        }

        return $"nothing to tap: '{target}'";
    }

    private static string? TypeView(View root, string argument)
    {
        foreach (var (name, text) in Splits(argument))
        {
            if (Descendants(root).OfType<EditText>().FirstOrDefault(e => Matches(e.Hint, name) || Matches(IdName(e), name)) is { } field)
            {
                // The whole text is set in one step, so a text watcher sees one change, where
                // typing on a device gives one per key.
                field.Text = text;
                return null;
            }
        }

        return $"no field for '{argument}'";
    }

    private static string? Close(Activity activity)
    {
        activity.Finish();
        return null;
    }

    private static IEnumerable<View> Descendants(View view) =>
        new[] { view }.Concat(view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Descendants(group.GetChildAt(i)!)) : []);

    private static bool Names(View view, string target) => Matches(IdName(view), target) || view is TextView text && Matches(text.Text, target);

    private static string? IdName(View view) => view.Id == 0 ? null : AndroidSystem.ResourceName("Id", view.Id);

    private string RenderAndroid()
    {
        var activity = ActivityInFront;
        var root = activity != null ? activity.ContentView : _widgetId != 0 ? WidgetView() : null;
        var lines = new List<string> { activity != null ? $"== {activity.GetType().GetCustomAttribute<ActivityAttribute>()?.Label} ==" : "== home screen ==" };
        if (root != null)
        {
            RenderView(root, 1, lines);
        }

        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>Texts as lines, buttons as [text] (id), fields as "hint: text", list rows as "- ".</summary>
    private static void RenderView(View view, int indent, List<string> lines)
    {
        var pad = new string(' ', indent * 2);
        switch (view)
        {
            case { Visibility: not ViewStates.Visible }:
                return;
            case EditText field:
                lines.Add($"{pad}{field.Hint}: {field.Text}");
                return;
            case Button button:
                lines.Add($"{pad}[{button.Text}] ({IdName(button)})");
                return;
            case TextView text:
                if (text.Text.Length > 0)
                {
                    lines.Add(pad + text.Text);
                }

                return;
            case ListView list:
                for (var i = 0; i < list.ChildCount; i++)
                {
                    lines.Add(pad + "- " + string.Join(" | ", Descendants(list.GetChildAt(i)!).OfType<TextView>().Select(t => t.Text)));
                }

                return;
            case ViewGroup group:
                for (var i = 0; i < group.ChildCount; i++)
                {
                    RenderView(group.GetChildAt(i)!, indent, lines);
                }

                return;
        }
    }
}
