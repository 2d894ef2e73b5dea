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
        CreateTablesResult x = await _database.CreateTablesAsync(tables);
        MyLog.Instance.Info($"SqLiteDatabase CreateTables with result [{x}]");
    }

    private async Task InsertDefaultData()
    {
        var compIds = (await _database.GetItemsAsync<UnitData>());
        if (compIds.Count < 1)
        {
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

    public Task<bool> InsertData(IDataSql sql)
    {
        return Task.FromResult(true);
    }

    public Task<bool> UpdateData(IDataSql sql)
    {
        return Task.FromResult(true);
    }
}
