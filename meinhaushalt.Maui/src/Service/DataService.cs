/*
 * Manages the household app's database connection and offers read, insert, update and delete calls
 * for shopping list items, storage list items and storage places. ConnectDatabaseAndLoadAllData is
 * the entry point: CheckUserLogin validates the configured login against user rows read through a
 * separate admin reader. ConnectDatabaseAsync then puts a remote MySQL reader, a local SQLite
 * reader or a dummy reader into _dbReader, after which data is loaded and the start is logged. The
 * data methods all use _dbReader with null-forgiving access, so a connect must have run before
 * them. Flags from the base class, such as DatabaseSettingsHasChanged and _alreadyLogged, carry
 * state between calls.
 */
using Common.Maui.Data;
using Common.Maui.Database;
using Common.Maui.Database.Reader;
using Common.Maui.Database.Sql;
using Common.Maui.Helper;
using Common.Maui.Service;
using Common.Maui.Settings;
using meinhaushalt.Maui.Data;
using meinhaushalt.Maui.Database.Reader;
using meinhaushalt.Maui.Database.Sql;
using meinhaushalt.Maui.Database.Update;
using meinhaushalt.Maui.MyLogger;
using meinhaushalt.Maui.Settings;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace meinhaushalt.Maui.Service;

public class DataService : DataServiceBase, IDataService
{
    /// <summary>
    /// DATABASE_VERSION is the schema version written by CreateDb and logged by CheckVersion;
    /// APP_ID limits logins to users of this app and is written into startup logs.
    /// </summary>
    private const int DATABASE_VERSION = 1;
    private const int APP_ID = 6;

    public DataService()
    {
        _appId = APP_ID;
        DbSettings = new DatabaseSettings();

        // The admin reader uses a fixed connection, independent of DbSettings, and serves the user
        // and connection tables.
        _adminReader = new DatabaseReader(new MySqlDatabase("mysql-server.example", "3306", "admin_db", "useradmin", "DB_PASSWORD_PLACEHOLDER", true));
    }

    public override async Task ConnectDatabaseAndLoadAllData()
    {
        // A failed login still connects, with isDummy set, which skips the remote branch and
        // normally leaves a DummyDatabaseReader; data loading and startup logging are skipped.
        if (!await CheckUserLogin())
        {
            await ConnectDatabaseAsync(true);
            return;
        }
        await ConnectDatabaseAsync();
        await LoadAllDataFromDatabase();
        await LogSwStartup();
    }
        
    /// <summary>
    /// Returns true only when a reader exists and it does not report itself as a dummy.
    /// </summary>
    public bool HasDbConnection() => _dbReader != null && !_dbReader.IsDummy();
    
    #region Logging

    /// <summary>
    /// Cheap checks run first: an existing login with unchanged settings, or a local database,
    /// succeeds without querying the admin database.
    /// </summary>
    private async Task<bool> CheckUserLogin(bool isDummy = false)
    {
        if (isDummy)
        {
            return true;
        }

        if (HasDbUserLoggedIn() && !DatabaseSettingsHasChanged)
        {
            return true;
        }

        if (DbSettings!.HasLocalDatabase)
        {
            return true;
        }

        try
        {
            _allDbUsers = await _adminReader!.GetData<DbUser>(new DbUserSql());

            // The user list is fetched before this check, so an empty user name or password costs
            // one admin query and then fails.
            if (string.IsNullOrEmpty(DbSettings.User) || string.IsNullOrEmpty(DbSettings.Password))
            {
                return false;
            }

            // The user name is compared case-insensitively and the password exactly, among active
            // users of this app only; for example, a stored "Admin" matches a setting of "admin".
            var currentUser = _allDbUsers
                .Where(x => x.Active && x.AppId == APP_ID)
                .Where(x => x.UserName.ToLower().Equals(DbSettings.User.ToLower()) && x.Password.Equals(DbSettings.Password))
                .FirstOrDefault();

            if (currentUser == null)
            {
                return false;
            }

            // ActiveDbUser is set before the connection lookup, so an exception in that lookup
            // returns false with the user already set.
            ActiveDbUser = currentUser;

            // Update the database connection settings
            var dbConnections = await _adminReader.GetData<DbConnection>(new DbConnectionSql());

            // With no connection rows, or none matching the user's connection id, the login still
            // succeeds and the current Host and Port are kept.
            if (dbConnections.Count <= 0)
            {
                return true;
            }
            
            var connection = dbConnections.Where(x => x.Id == currentUser.DbConnection).FirstOrDefault();

            if (connection == null)
            {
                return true;
            }

            // Only Host and Port are taken from the connection row; the database name stays as
            // configured.
            DbSettings.Host = connection.Host;
            DbSettings.Port = connection.Port;

            return true;
        }
        catch (Exception exc)
        {
           MyLog.Instance.Error(exc);
            return false;
        }
    }

    private async Task<bool> ConnectDatabaseAsync(bool isDummy = false)
    {
        // An early false here means the existing reader is kept, not that connecting failed; the
        // caller ignores the result.
        if (!DatabaseSettingsHasChanged && _dbReader != null)
        {
            return false;
        }

        var hasNetwork = HasNetwork();

        // The single & is a logical AND on bools; it gives the same result as && here.
        if (!DbSettings!.HasLocalDatabase & hasNetwork && !isDummy && DbSettings.IsValid())
        {
            _dbReader = new DatabaseReader(new MySqlDatabase(DbSettings.Host, DbSettings.Port, DbSettings.Database, "useradmin", "DB_PASSWORD_PLACEHOLDER", true));
            
            MyLog.Instance.Info("Database successfully connected.");

            await CheckVersion();

            // The flags are reset after the version check, so this connection counts as current,
            // and LogSwStartup will log again for the new connection.
            DatabaseSettingsHasChanged = false;
            _lastReloadTimeStamp = DateTime.MinValue;
            _alreadyLogged = false;
            
            return true;
        }

        // The local branch leaves DatabaseSettingsHasChanged unchanged, so each later call builds
        // a new local reader.
        if (DbSettings.HasLocalDatabase)
        {
            // Local database reader (local SqLite)
            var sqLite = DependencyService.Get<SqLiteDatabase>();

            _dbReader = new LocalDatabaseReader(sqLite);
            await _dbReader.Initialize();

            return true;
        }

        // The fallback also leaves DatabaseSettingsHasChanged set, so the next call tries to
        // connect again.
        _dbReader = new DummyDatabaseReader();
        MyLog.Instance.Warn(@"Cannot connect to the database. Dummy database reader instantiated instead.");

        return false;
    }

    private async Task CheckVersion()
    {
        MyLog.Instance.Info($"Current needed database version is {DATABASE_VERSION}.");

        // With no version rows, the update to the first version is run, and the versions are read
        // again to confirm; a second empty result is only logged.
        var versions = _dbReader!.GetDatabaseVersions();

        if (versions.data == null || versions.data.Count == 0)
        {
            MyLog.Instance.Info("No database version available. Update needed to initial version.");
            MyLog.Instance.Error(versions.error);
            await DatabaseUpdate_0_to_1.Execute(_dbReader);
        }

        versions = _dbReader!.GetDatabaseVersions();

        if (versions.data == null || versions.data.Count == 0)
        {
            MyLog.Instance.Error(versions.error);
        }
    }

    private async Task LogSwStartup()
    {
        // The startup is logged at most once per connection and never for a local database.
        if (_alreadyLogged) 
        { 
            return; 
        }

        if (DbSettings.HasLocalDatabase)
        {
            return;
        }

        var readerLog = new DatabaseReader(new MySqlDatabase("mysql-server.example", "3306", "renritia_SwStartup", "useradmin", "DB_PASSWORD_PLACEHOLDER", true));

        // When no user is logged in, -1 is written as the user id.
        await readerLog.InsertData(new SwStartupSql(), new SwStartup(-1, DeviceInfo.Current.Platform.ToString(), APP_ID, AppInfo.VersionString ?? "", ActiveDbUser == null ? -1 : ActiveDbUser.Id, DbSettings!.Host, DbSettings.Database, DateTime.Now, string.Empty, 0, string.Empty, 0));

        _alreadyLogged = true;
    }

    public async Task<bool> CreateDb()
    {
        try
        {
            // The steps run in order: create the database, create its tables, record the version;
            // the database is reached on the fixed server under the configured name. Any exception
            // returns false without undoing earlier steps.
            var reader = new DatabaseReader(new MySqlDatabase("mysql-server.example", "3306", DbSettings!.Database, "useradmin", "DB_PASSWORD_PLACEHOLDER", true));

            MyLog.Instance.Info("Create new Database [" + DbSettings.Database + "]");
            await reader.AddNewDb(DbSettings.Database);
            await MessageHelper.ShowGreenToast("Datenbank wurde erfolgreich erstellt.");

            await reader.CreateDbTables();
            await MessageHelper.ShowGreenToast("Tabellen wurden erfolgreich erstellt.");

            await reader.InsertDatabaseVersion(new DbVersion(-1, DATABASE_VERSION, "Setup database with this version."));

            return true;
        }
        catch (Exception exc)
        {
            MyLog.Instance.Error(exc, "Error while creating database.");
            MyLog.Instance.Error(exc.Message);
            MyLog.Instance.Error(exc.StackTrace);
            return false;
        }
    }
    #endregion

    #region Load Data
    private async Task LoadAllDataFromDatabase()
    { 
        // When ReloadDataNeeded says no, nothing is loaded and the timestamp stays unchanged.
        if (!ReloadDataNeeded()) 
        { 
            return; 
        }

        MyLog.Instance.Info("Load All Data From Database started");

        await LoadAllUnitDataFromDatabase();

        // The timestamp is set only after the load has finished.
        _lastReloadTimeStamp = DateTime.Now;
        MyLog.Instance.Info("Load All Data From Database finished");
    }
    #endregion


    #region ShoppingList
    public async Task<List<ShoppingListItem>> GetAllShoppingListData()
    {
        return await _dbReader!.GetData<ShoppingListItem>(new ShoppingListSql());
    }

    public async Task<List<ShoppingListItem>> GetShoppingListData(bool done = true)
    {
        // The done flag is passed unchanged to ShoppingListSql, which decides how it filters.
        return await _dbReader!.GetData<ShoppingListItem>(new ShoppingListSql(done));
    }

    public async Task<ShoppingListItem?> GetShoppingListItem(int id)
    {
        return (await _dbReader!.GetData<ShoppingListItem>(new ShoppingListSql(id))).FirstOrDefault();
    }

    public async Task<List<string>> GetAllShoppingListDataNames()
    {
        // Names are sorted first, and Distinct keeps the first occurrence in order, so the result
        // stays sorted and holds no duplicates.
        return (await GetAllShoppingListData()).OrderBy(x => x.Name).Select(x => x.Name).Distinct().ToList();
    }

    public async Task<List<string>> GetAllShoppingListDataStores()
    {
        return (await GetAllShoppingListData()).OrderBy(x => x.Store).Select(x => x.Store).Distinct().ToList();
    }

    public async Task<bool> InsertShoppingListItem(DataBase data)
    {
        // The cast throws if data is not a ShoppingListItem; the other insert and update methods
        // cast to their own types in the same way.
        return await _dbReader!.InsertData(new ShoppingListSql(), (ShoppingListItem)data);
    }

    public async Task<bool> UpdateShoppingListItem(DataBase data)
    {
        return await _dbReader!.UpdateData(new ShoppingListSql(), (ShoppingListItem)data);
    }

    public async Task<bool> DeleteShoppingListItem(int id)
    {
        // Ids below 1 are rejected without a database call.
        if (id < 1)
        {
            return false;
        }

        return await _dbReader!.DeleteData(new ShoppingListSql(id), id);
    }
    #endregion

    #region StorageList
    public async Task<List<StorageListItem>> GetAllStorageListData()
    {
        return await _dbReader!.GetData<StorageListItem>(new StorageListItemSql());
    }

    public async Task<StorageListItem?> GetStorageListItem(int id)
    {
        return (await _dbReader!.GetData<StorageListItem>(new StorageListItemSql(id))).FirstOrDefault();
    }

    public async Task<StorageListItem?> GetStorageListItemOfBarcode(string barcode)
    {
        return (await _dbReader!.GetData<StorageListItem>(new StorageListItemSql(barcode))).FirstOrDefault();
    }

    public async Task<List<string>> GetAllStorageListDataNames()
    {
        return (await GetAllStorageListData()).OrderBy(x => x.Name).Select(x => x.Name).Distinct().ToList();
    }

    public async Task<bool> InsertStorageListItem(DataBase data)
    {
        return await _dbReader!.InsertData(new StorageListItemSql(), (StorageListItem)data);
    }

    public async Task<bool> UpdateStorageListItem(DataBase data)
    {
        return await _dbReader!.UpdateData(new StorageListItemSql(), (StorageListItem)data);
    }

    public async Task<bool> DeleteStorageListItem(int id)
    {
        if (id < 1)
        {
            return false;
        }

        return await _dbReader!.DeleteData(new StorageListItemSql(id), id);
    }
    #endregion


    #region StoragePlace
    public async Task<List<StoragePlace>> GetAllStoragePlace()
    {
        return await _dbReader!.GetData<StoragePlace>(new StoragePlaceSql());
    }

    public async Task<StoragePlace?> GetStoragePlace(int id)
    {
        return (await _dbReader!.GetData<StoragePlace>(new StoragePlaceSql(id))).FirstOrDefault();
    }

    public async Task<string> GetStoragePlaceName(int id) 
    {
        var item = await GetStoragePlace(id);

        // A place that is not found yields an empty string rather than null.
        return item == null ? string.Empty : item.Name;
    }

    public async Task<string> GetStoragePlaceColor(int id)
    {
        var item = await GetStoragePlace(id);

        return item == null ? string.Empty : item.ColorString;
    }

    public async Task<bool> InsertStoragePlace(DataBase data)
    {
        return await _dbReader!.InsertData(new StoragePlaceSql(), (StoragePlace)data);
    }

    public async Task<bool> UpdateStoragePlace(DataBase data)
    {
        return await _dbReader!.UpdateData(new StoragePlaceSql(), (StoragePlace)data);
    }

    public async Task<bool> DeleteStoragePlace(int id)
    {
        if (id < 1)
        {
            return false;
        }

        return await _dbReader!.DeleteData(new StoragePlaceSql(id), id);
    }
    #endregion
}
