/*
 * Feeds the list of the Android home-screen widget. The service hands out a factory that reads the
 * shopping list items from MySQL whenever the list's data is refreshed and builds one row per
 * item. Each row shows the item's name and carries its id in a fill-in intent, so a tap on the
 * name merges that id into the widget's click template.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Common.Maui.Database.Reader;
using meinhaushalt.Maui.Data;
using meinhaushalt.Maui.Database.Reader;
using meinhaushalt.Maui.Database.Sql;
using meinhaushalt.Maui.Settings;

namespace meinhaushalt.Maui.Droid;

/// <summary> Fills the list of the widget with the open items of the shopping list. </summary>
[Service(Permission = "android.permission.BIND_REMOTEVIEWS")]
public class WidgetService : RemoteViewsService
{
    public override IRemoteViewsFactory OnGetViewFactory(Intent intent)
    {
        return new ShoppingListViewsFactory(this);
    }

    private class ShoppingListViewsFactory(Context context) : Java.Lang.Object, IRemoteViewsFactory
    {
        /// <summary>
        /// Starts empty, so Count is 0 until the first refresh.
        /// </summary>
        private List<ShoppingListItem> _items = new();

        public int Count => _items.Count;

        public void OnCreate()
        {
        }

        public void OnDataSetChanged()
        {
            var settings = new DatabaseSettings();
            var reader = new DatabaseReader(new MySqlDatabase(settings.Host, settings.Port, settings.Database, "useradmin", "DB_PASSWORD_PLACEHOLDER", true));

            // Waits for the query, so _items holds the new rows when the method returns.
            _items = reader.GetData(new ShoppingListSql(false)).Result;
        }

        public RemoteViews GetViewAt(int position)
        {
            var row = new RemoteViews(context.PackageName, Resource.Layout.widget_list_item);
            row.SetTextViewText(Resource.Id.tv_item_name, _items[position].Name);

            var extras = new Bundle();
            // The id is put in a nested bundle under "itemExtra", keyed "itemid".
            extras.PutInt("itemid", _items[position].Id);
            var fillInIntent = new Intent();
            fillInIntent.PutExtra("itemExtra", extras);
            row.SetOnClickFillInIntent(Resource.Id.tv_item_name, fillInIntent);

            return row;
        }
    }
}
