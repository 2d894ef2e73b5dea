/*
 * Runs an Android home-screen widget that shows a shopping list and reacts to taps on it. OnUpdate
 * and RefreshRemoteViews both build one RemoteViews per widget id through UpdateWidgetListView,
 * which sets the texts, wires the click PendingIntents and binds the list to WidgetService as its
 * remote adapter. Every tap comes back as a broadcast to this same class, and OnReceive picks a
 * branch by comparing the intent action: open the app, mark a row done in the database, start
 * TransparentActivity and wait for input, or refresh. OnReceive calls GoAsync so the broadcast
 * stays open across its awaits, and finishes it in finally.
 */
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Widget;
using Common.Maui.Database.Reader;
using meinhaushalt.Maui.Database.Reader;
using meinhaushalt.Maui.Database.Sql;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;
using System.Net.NetworkInformation;

namespace meinhaushalt.Maui.Droid;
[BroadcastReceiver(Label = "Einkaufsliste")]
[IntentFilter(new[] { AppWidgetManager.ActionAppwidgetUpdate })]
[MetaData("android.appwidget.provider", Resource = "@xml/appwidgetprovider")]
public class AppWidget : AppWidgetProvider
{
    // These action strings tag the broadcasts this provider sends to itself; OnReceive compares
    // intent.Action against them to choose what to do.
    static readonly string OpenAppClick = "OpenAppClickTag";
    static readonly string SelectListItem = "SelectListItemTag";
    static readonly string AddShoppingItem = "AddShoppingItemTag";

    public override void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
    {
        base.OnUpdate(context, appWidgetManager, appWidgetIds);

        foreach (var appWidgetId in appWidgetIds)
        {
            var widgetView = UpdateWidgetListView(context, appWidgetId);

            // The template gives each row's fill-in intent a broadcast with the SelectListItem
            // action, so a tap on a row reaches OnReceive.
            widgetView.SetPendingIntentTemplate(Resource.Id.lv_widget_list, GetPendingSelfIntent(context, SelectListItem));

            appWidgetManager.UpdateAppWidget(appWidgetId, widgetView);
        }
    }

    private RemoteViews UpdateWidgetListView(Context context, int appWidgetId)
    {
        var widgetView = new RemoteViews(context.PackageName, Resource.Layout.current_device_appwidget);
        var packageName = context.PackageName;

        SetTextViewText(widgetView);
        RegisterClicks(context, appWidgetId, widgetView);

        var svcIntent = new Intent(context, typeof(WidgetService));
        svcIntent.SetPackage(packageName);
        // The widget id travels to WidgetService as an extra on the service intent.
        svcIntent.PutExtra("appWidgetId", appWidgetId);

        // Android compares intents without their extras, so putting the intent's own URI form into
        // its data makes the intents for different widget ids differ; without it, several widgets
        // could end up bound to one shared adapter.
        svcIntent.SetData(Android.Net.Uri.Parse(svcIntent.ToUri(Android.Content.IntentUriType.AndroidAppScheme)));
        // The empty view is shown in place of the list while the adapter has no rows.
        widgetView.SetEmptyView(Resource.Id.lv_widget_list, Resource.Id.empty_view);
        widgetView.SetRemoteAdapter(Resource.Id.lv_widget_list, svcIntent);

        return widgetView;
    }

    private void SetTextViewText(RemoteViews widgetView)
    {
        widgetView.SetTextViewText(Resource.Id.tv_title, "Einkaufsliste");
        // The timestamp uses local time in day.month.year and 24-hour hour:minute form.
        widgetView.SetTextViewText(Resource.Id.lbl_update_time, string.Format("Aktualisiert: {0:dd.MM.yyyy HH:mm}", DateTime.Now));
    }

    private void RegisterClicks(Context context, int appWidgetId, RemoteViews widgetView)
    {
        // A tap on the time label or the refresh button sends the standard update action to this
        // class, which OnReceive handles with RefreshWidget for every instance, not only this id;
        // the "appWidgetIds" extra here holds a single int.
        var updateIntent = new Intent(context, typeof(AppWidget));

        updateIntent.SetAction(AppWidgetManager.ActionAppwidgetUpdate);
        updateIntent.PutExtra("appWidgetIds", appWidgetId);

        // With request code 0 and UpdateCurrent, all widgets share one PendingIntent, and each
        // call replaces its extras with the latest widget id.
        var pendingUpdate = PendingIntent.GetBroadcast(context, 0, updateIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

        widgetView.SetOnClickPendingIntent(Resource.Id.lbl_update_time, pendingUpdate);
        widgetView.SetOnClickPendingIntent(Resource.Id.refresh, pendingUpdate);
        // Both the title and the launch button send OpenAppClick.
        widgetView.SetOnClickPendingIntent(Resource.Id.tv_title, GetPendingSelfIntent(context, OpenAppClick));

        widgetView.SetOnClickPendingIntent(Resource.Id.add, GetPendingSelfIntent(context, AddShoppingItem));
        widgetView.SetOnClickPendingIntent(Resource.Id.launch_current_device, GetPendingSelfIntent(context, OpenAppClick));
    }

    private PendingIntent GetPendingSelfIntent(Context context, string action)
    {
        var intent = new Intent(context, typeof(AppWidget));
        intent.SetAction(action);
        // Mutable is needed because this PendingIntent also serves as the list template, and
        // Android must merge each row's fill-in extras into it.
        return PendingIntent.GetBroadcast(context, 0, intent, PendingIntentFlags.Mutable);
    }

    public override async void OnReceive(Context context, Intent intent)
    {
        base.OnReceive(context, intent);

        // Without GoAsync the broadcast would count as handled at the first await; finally calls
        // Finish on every path, including the early returns.
        var pendingResult = GoAsync();
        try
        {

        if (OpenAppClick.Equals(intent.Action))
        {
            var manager = context.PackageManager;

            try
            {
                // Get the LaunchIntent for your application's package name:
                string packageName = "com.zaltetra.meinhaushalt";
                // The launch intent is resolved for a fixed package name; any failure to resolve
                // or start it is ignored.
                var i = manager.GetLaunchIntentForPackage(packageName);
                context.StartActivity(i);
            }
            catch
            {

            }
        }

        // Here when an item in the ListView is selected, only for list
        if (SelectListItem.Equals(intent.Action))
        {
            try
            {
                // The selected row's id is read from the "itemid" entry of the "itemExtra" bundle;
                // a missing bundle throws and ends up in the catch below.
                Bundle b = intent.Extras.GetBundle("itemExtra");

                // Connection settings come from Preferences and default to empty strings when
                // unset.
                string host = Preferences.Get("meinhaushalt_db_host", "");
                string port = Preferences.Get("meinhaushalt_db_port", "");
                string database = Preferences.Get("meinhaushalt_db_name", "");

                IDatabaseReaderBase reader = new DatabaseReader(new MySqlDatabase(host,
                                                                                    port,
                                                                                    database,
                                                                                    "useradmin",
                                                                                    "DB_PASSWORD_PLACEHOLDER",
                                                                                    true));
                if (reader == null)
                {
                    return;
                }

                int itemId = b.GetInt("itemid");

                // The whole list is loaded and filtered in memory; if no row has the id, nothing
                // is changed and no refresh happens.
                var allItems = await reader!.GetData(new ShoppingListSql());
                var item = allItems.Where(x => x.Id == itemId).FirstOrDefault();

                if (item == null)
                {
                    return;
                }

                item.Done = true;

                // Only after the write does the widget refresh and show a confirmation toast.
                await reader.UpdateData(new ShoppingListSql(), item);

                RefreshWidget(context);

                ShowToast(context, item.Name + " wurde als Erledigt markiert.");
            }
            catch (Exception exc)
            {
                System.Console.Error.WriteLine(exc.Message);
            }
        }

        if (AddShoppingItem.Equals(intent.Action))
        {
            Intent activity = new Intent(context, typeof(TransparentActivity));
            // NewTask is required because the activity is started from a receiver context, not
            // from an activity.
            activity.SetFlags(ActivityFlags.NewTask);
            context.StartActivity(activity);

            // Prüfe alle 0,5 Sekunden, ob der Speicherprozess durchgeführt wurde
            // Maximale Wartezeit 10 Sekunden
            DateTime endStamp = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < endStamp)
            {
                await Task.Delay(500);
                if (Preferences.Get("meinhaushalt_widget_update_after_input", false))
                {
                    RefreshWidget(context);
                    break;
                }
            }
        }

        // This branch also handles the update broadcast sent by the refresh taps set up in
        // RegisterClicks.
        if (intent.Action.Equals(AppWidgetManager.ActionAppwidgetUpdate))
        {
            RefreshWidget(context);
        }
        }
        finally
        {
            pendingResult?.Finish();
        }
    }

    private void ShowToast(Context context, string message)
    {
        Toast.MakeText(context, message, ToastLength.Short).Show();
    }

    private void RefreshWidget(Context context)
    {
        // All ids of this provider are looked up, their list data is marked stale so each adapter
        // reloads, and then each widget's views are rebuilt.
        AppWidgetManager? appWidgetManager = AppWidgetManager.GetInstance(context);
        ComponentName? currentWidget = new ComponentName(context.PackageName, Class.Name);

        int[] appWidgetIds = appWidgetManager.GetAppWidgetIds(currentWidget);
        appWidgetManager.NotifyAppWidgetViewDataChanged(appWidgetIds, Resource.Id.lv_widget_list);

        // Update the remote views
        RefreshRemoteViews(appWidgetIds, context, appWidgetManager);

    }

    private void RefreshRemoteViews(int[] appWidgetIds, Context context, AppWidgetManager appWidgetManager)
    {
        foreach (var appWidgetId in appWidgetIds)
        {
            var widgetView = UpdateWidgetListView(context, appWidgetId);
            widgetView.SetPendingIntentTemplate(Resource.Id.lv_widget_list, GetPendingSelfIntent(context, SelectListItem));
            appWidgetManager.UpdateAppWidget(appWidgetId, widgetView);
        }
    }
}
