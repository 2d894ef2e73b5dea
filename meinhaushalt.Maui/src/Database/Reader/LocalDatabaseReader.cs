/*
 * Reader over a local SQLite database. Initialize opens the database, creates four tables and then
 * seeds units, so each step finds what the previous one made. GetData adds display text to storage
 * items by matching them against places and units in memory. InsertData and UpdateData return true
 * and do nothing else.
 */
using Common.Maui.Data;
using Common.Maui.Database;
using Common.Maui.Database.Reader;
using Common.Maui.Database.Sql;
using meinhaushalt.Maui.Data;
using meinhaushalt.Maui.MyLogger;
using SQLite;

namespace meinhaushalt.Maui.Database.Reader;

public class LocalDatabaseReader(SqLiteDatabase database) : LocalDatabaseReaderBase(database),
    IDatabaseReader
{
    public override async Task Initialize()
    {
        await _database.Initialize();
        await CreateDbTables();
        await InsertDefaultData();
    }

    public override async Task CreateDbTables()
    {
        var tables = new[] { typeof(StoragePlace), typeof(ShoppingListItem), typeof(StorageListItem), typeof(UnitData), };
        CreateTablesResult result = await _database.CreateTablesAsync(tables);
        MyLog.Instance.Info($"SqLiteDatabase CreateTables with result [{result}]");
    }

    private async Task InsertDefaultData()
    {
        var units = (await _database.GetItemsAsync<UnitData>());
        // Seeding runs only while the unit table is empty, so later starts add no duplicate units.
        if (units.Count < 1)
        {
            // Units get fixed ids 1 to 8, which the UnitId of storage items is matched against in
            // GetData.
            await _database.InsertItemAsync(new UnitData(1, "Stück", "Stk."));
            await _database.InsertItemAsync(new UnitData(2, "Kilogramm", "kg"));
            await _database.InsertItemAsync(new UnitData(3, "Gramm", "g"));
            await _database.InsertItemAsync(new UnitData(4, "Liter", "l"));
            await _database.InsertItemAsync(new UnitData(5, "Flaschen", "Fl."));
            await _database.InsertItemAsync(new UnitData(6, "Deziliter", "dl"));
            await _database.InsertItemAsync(new UnitData(7, "Gläser", "Gl."));
            await _database.InsertItemAsync(new UnitData(8, "Packungen", "Pack"));
        }
    }

    /// <summary> Storage items get the name and colour of their place and the name of their unit, as the MySQL query joins them. </summary>
    public override async Task<List<T>> GetData<T>(IDataSql<T> sql)
    {
        var items = await base.GetData(sql);
        // This branch runs only when T is StorageListItem; lists of any other type come back
        // unchanged.
        if (items is List<StorageListItem> storageItems)
        {
            // All places and units are loaded once, and each item then searches these lists, so no
            // further queries run inside the loop.
            var places = await _database.GetItemsAsync<StoragePlace>();
            var units = await _database.GetItemsAsync<UnitData>();
            foreach (var item in storageItems)
            {
                // If no place has the item's id, for example StoragePlaceId 0 with no place 0, the
                // name and colour become empty strings rather than null.
                var place = places.FirstOrDefault(x => x.Id == item.StoragePlaceId);
                item.StoragePlaceText = place?.Name ?? string.Empty;
                item.StoragePlaceColor = place?.Color ?? string.Empty;
                item.UnitText = units.FirstOrDefault(x => x.Id == item.UnitId)?.Name ?? string.Empty;
            }
        }

        return items;
    }

    public Task<bool> InsertData(IDataSql sql)
    {
        return Task.FromResult(true);
    }

    public Task<bool> UpdateData(IDataSql sql)
    {
        return Task.FromResult(true);
    }
}
