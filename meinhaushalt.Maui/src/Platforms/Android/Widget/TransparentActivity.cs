/*
 * Shows a form for one item name and, on save, inserts it as an open shopping list entry, then
 * closes. A preference flag is cleared on creation and set only after a successful insert, so it
 * tells the widget whether input was saved. If the insert fails, the form stays open with the flag
 * still false.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Common.Maui.Database.Reader;
using meinhaushalt.Maui.Data;
using meinhaushalt.Maui.Database.Reader;
using meinhaushalt.Maui.Database.Sql;
using meinhaushalt.Maui.Settings;
using Microsoft.Maui.Storage;

namespace meinhaushalt.Maui.Droid;

/// <summary> The small form the widget opens to add an item to the shopping list. </summary>
[Activity(Label = "Einkaufsliste", Theme = "@android:style/Theme.Translucent.NoTitleBar")]
public class TransparentActivity : Activity
{
    private const string WIDGET_UPDATE_AFTER_INPUT_KEY = "meinhaushalt_widget_update_after_input";

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // The widget waits for this setting to show the new item
        Preferences.Set(WIDGET_UPDATE_AFTER_INPUT_KEY, false);

        SetContentView(Resource.Layout.widget_add_item);
        var nameEntry = FindViewById<EditText>(Resource.Id.et_item_name);

        FindViewById<Android.Widget.Button>(Resource.Id.btn_save).Click += async (sender, e) =>
        {
            var settings = new DatabaseSettings();
            // The connection is built on each click from the current DatabaseSettings, so changed
            // host or port values apply to the next save.
            var reader = new DatabaseReader(new MySqlDatabase(settings.Host, settings.Port, settings.Database, "useradmin", "DB_PASSWORD_PLACEHOLDER", true));

            if (!await reader.InsertData(new ShoppingListSql(), new ShoppingListItem(-1, nameEntry.Text, string.Empty, false, DateTime.Today)))
            {
                // Returning keeps the typed name on screen, so the user can retry.
                return;
            }

            Preferences.Set(WIDGET_UPDATE_AFTER_INPUT_KEY, true);
            Finish();
        };
    }
}
