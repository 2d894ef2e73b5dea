/*
 * Builds the app's database tables through the base class's CreateTable helper, one table at a
 * time, and shows an orange toast after each so the user sees progress. The constructor only
 * stores the given database in the inherited _database field. Dispose passes straight to the base
 * class.
 */
using Common.Maui.Data;
using Common.Maui.Database.Reader;
using Common.Maui.Database.Sql;
using Common.Maui.Helper;
using meinhaushalt.Maui.Data;
using meinhaushalt.Maui.Database.Sql;
using meinhaushalt.Maui.MyLogger;

namespace meinhaushalt.Maui.Database.Reader;

public class DatabaseReader : DatabaseReaderBase,
    IDatabaseReader
{
    public DatabaseReader(IDatabase database)
    {
        _database = database;
    }

    public override async Task CreateDbTables()
    {
        MyLog.Instance.Info("Create Database Tables");

        int tableNumber = 1;
        // Hard-coded to match the five CreateTable calls below; adding or removing a table means
        // changing this count too.
        var tableCount = 5;
            
        // Only the storage place and unit tables are created with insert set to true.
        await CreateTable(new DbVersionSql(), insert: false);
        // The post-increment makes the toasts read "1 von 5" through "5 von 5".
        await MessageHelper.ShowOrangeToast($"Tabelle {tableNumber++} von {tableCount} erstellt.");
        await CreateTable(new StoragePlaceSql(), insert: true);
        await MessageHelper.ShowOrangeToast($"Tabelle {tableNumber++} von {tableCount} erstellt.");
        await CreateTable(new ShoppingListSql(), insert: false);
        await MessageHelper.ShowOrangeToast($"Tabelle {tableNumber++} von {tableCount} erstellt.");
        await CreateTable(new StorageListItemSql(), insert: false);
        await MessageHelper.ShowOrangeToast($"Tabelle {tableNumber++} von {tableCount} erstellt.");
        await CreateTable(new UnitDataSql(), insert: true);
        await MessageHelper.ShowOrangeToast($"Tabelle {tableNumber++} von {tableCount} erstellt.");
    }

    public void Dispose()
    {
        base.Dispose();
    }
}
