/*
 * Forwards reads, writes and schema statements for a MySQL database to the IDatabase held in
 * _database. Each statement comes either from an IDataSql object or from the private query helpers
 * at the end of the class. The public Get/Insert/Update/Delete wrappers call the tuple-returning
 * helpers and keep only the rows or the boolean flag, discarding the error text. Reads run
 * synchronously and are wrapped in completed tasks, while writes are awaited. _database is
 * protected and is not set by this class, so a derived class must assign it before any data method
 * is called.
 */
using Common.Maui.Data;
using Common.Maui.Database.Sql;

namespace Common.Maui.Database.Reader;

public class DatabaseReaderBase : IDatabaseReaderBase, IDisposable
{
    /// <summary>
    /// Shared by every data method; any call made while it is null throws NullReferenceException.
    /// </summary>
    protected IDatabase _database;

    /// <summary>
    /// Set only by Dispose(bool), where it keeps the disposal body from running more than once.
    /// </summary>
    private bool _disposed;

    public DatabaseReaderBase()
    {
        _disposed = false;
    }

    /// <summary>
    /// Returns false so callers can tell this implementation from DummyDatabaseReaderBase, which
    /// returns true.
    /// </summary>
    public bool IsDummy()
    {
        return false;
    }

    /// <summary>
    /// Runs the read synchronously through GetSqlData, copies the rows into a new List and wraps it
    /// in a completed task; the error string is dropped.
    /// </summary>
    public Task<List<T>> GetData<T>(IDataSql<T> sql) where T : new()
    {
        return Task.FromResult(GetSqlData(sql).data.ToList());
    }

    /// <summary>
    /// Returns only the status flag of the insert; the message from the database layer is
    /// discarded.
    /// </summary>
    public async Task<bool> InsertData<T>(IDataSql<T> sql, T data) where T : new()
    {
        return (await InsertSqlDataAsync(sql, data)).status;
    }

    public async Task<bool> InsertData(IDataSql sql)
    {
        return (await InsertSqlDataAsync(sql)).status;
    }

    public async Task<bool> UpdateData<T>(IDataSql<T> sql, T data)
    {
        // Reads the success member because the generic UpdateSqlDataAsync names its tuple
        // (success, error), unlike the other write helpers.
        return (await UpdateSqlDataAsync(sql, data)).success;
    }

    public async Task<bool> UpdateData(IDataSql sql)
    {
        return (await UpdateSqlDataAsync(sql)).status;
    }

    /// <summary>
    /// Runs the statement from sql.DeleteQuery with sql.DeleteParameter; the id argument is not
    /// read, so the row that is removed depends on the id held in the IDataSql object, such as
    /// TippsSql(int) or UnitDataSql(int).
    /// </summary>
    public async Task<bool> DeleteData<T>(IDataSql<T> sql, int id)
    {
        return (await DeleteSqlDataAsync(sql)).status;
    }

    /// <summary>
    /// Virtual hook for creating an application's tables; it does nothing here and can be
    /// overridden.
    /// </summary>
    public virtual Task CreateDbTables()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Read the size of the table.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="sql"></param>
    /// <returns></returns>
    public (int rowCount, string error) GetRowCount<T>(IDataSql<T> sql)
    {
        // Uses the type's COUNT query with the same parameters as its select, and
        // _database.ReadRowCount turns the result into the row count.
        return _database.ReadDatabaseData(sql.RowCountQuery(), sql.GetParameter(),
            _database.ReadRowCount);
    }

    public (IReadOnlyList<T> data, string error) GetSqlData<T>(IDataSql<T> sql)
    {
        // Pairs the type's select query and parameters with its own row-reader delegate, which
        // turns the data reader into the typed list.
        return _database.ReadDatabaseData(sql.GetQuery(), sql.GetParameter(), sql.GetReader());
    }

    protected async Task<(bool status, string message)> InsertSqlDataAsync<T>(IDataSql<T> sql, T daten)
    {
        // The IDataSql maps the object's properties to parameters via InsertParameter; status and
        // message come back from WriteDatabaseDataAsync unchanged.
        return await _database.WriteDatabaseDataAsync(sql.InsertQuery(), sql.InsertParameter(daten));
    }

    protected async Task<(bool status, string message)> InsertSqlDataAsync(IDataSql sql)
    {
        return await _database.WriteDatabaseDataAsync(sql.InsertQuery(), sql.InsertParameter());
    }

    public async Task<(bool success, string error)> UpdateSqlDataAsync<T>(IDataSql<T> sql, T daten)
    {
        return await _database.WriteDatabaseDataAsync(sql.UpdateQuery(), sql.UpdateParameter(daten));
    }

    protected async Task<(bool status, string message)> UpdateSqlDataAsync(IDataSql sql)
    {
        return await _database.WriteDatabaseDataAsync(sql.UpdateQuery(), sql.UpdateParameter());
    }

    // -------------------------------------------
    //           Delete Queries
    // -------------------------------------------

    protected async Task<(bool status, string message)> DeleteSqlDataAsync<T>(IDataSql<T> sql)
    {
        return await _database.WriteDatabaseDataAsync(sql.DeleteQuery(), sql.DeleteParameter());
    }

    /// <summary>
    /// UserSql's reader returns the first column of the EXISTS query, so the count is 1 when
    /// mysql.user holds that name and 0 otherwise; the read is synchronous and wrapped in a
    /// completed task.
    /// </summary>
    protected Task<(int count, string message)> CheckUserExistsAsync(string user)
    {
        UserSql sql = new();
        return Task.FromResult(_database.ReadDatabaseData(sql.CheckUserExistsQuery(),
            sql.CheckUserExistsParameter(user), sql.GetReader()));
    }

    /// <summary>
    /// Creates the account, grants its privileges and reloads the grant tables, in that order,
    /// because the GRANT targets an account that must already exist; the result of each step is not
    /// checked.
    /// </summary>
    public async Task AddNewUser(string user, string password)
    {
        UserSql sql = new();
        await _database.CreateDatabaseAsync(sql.AddNewUserQuery(), sql.AddNewUserParameter(user, password));
        await _database.CreateDatabaseAsync(sql.GrantUserQuery(), sql.GrantUserParameter(user, password));
        await _database.CreateDatabaseAsync(sql.FlushUserGrantQuery(), sql.FlushUserGrantParameter());
    }

    public async Task DropUser(string user)
    {
        UserSql sql = new();
        // The statement uses DROP USER IF EXISTS, so dropping an unknown name does not raise an
        // SQL error.
        await _database.WriteDatabaseDataAsync(sql.DropUserQuery(), sql.DropUserParameter(user));
    }

    /// <summary>
    /// If not exist, add a database.
    /// </summary>
    /// <param name="dbName"></param>
    public async Task AddNewDb(string dbName)
    {
        // The query uses IF NOT EXISTS, so calling this for an existing database leaves that
        // database unchanged; a new database gets utf8mb4 with unicode collation.
        await _database.CreateDatabaseAsync(GetAddNewDbQuery(dbName), GetEmptyParameter());
    }

    /// <summary>
    /// Drop a database.
    /// </summary>
    /// <param name="dbName"></param>
    public async Task DropDb(string dbName)
    {
        // The DROP DATABASE statement has no IF EXISTS guard, so MySQL rejects it when the
        // database does not exist.
        await _database.WriteDatabaseDataAsync(GetDropDbQuery(dbName), GetEmptyParameter());
    }

    public async Task Update(string query, IEnumerable<MySqlConnector.MySqlParameter> parameter)
    {
        // Passes caller-built SQL straight through without quoting or checking it, so values must
        // arrive in the parameter list.
        await _database.WriteDatabaseDataAsync(query, parameter);
    }

    public Task Initialize()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Create a table in the database.
    /// </summary>
    /// <param name="sql"></param>
    /// <param name="insert"></param>
    /// <param name="commit"></param>
    public async Task CreateTable<T>(IDataSql<T> sql, bool insert = false, bool commit = false)
    {
        // Creates the bare table, then adds the primary key, then makes ID AUTO_INCREMENT; MySQL
        // only accepts AUTO_INCREMENT on an indexed column, so the key must come before the
        // MODIFY.
        await _database.WriteDatabaseDataAsync(sql.CreateTableQuery());
        await _database.WriteDatabaseDataAsync(sql.AlterTableQuery());
        await _database.WriteDatabaseDataAsync(sql.AlterTableAutoIncQuery());
        // Seed rows are inserted after AUTO_INCREMENT is set, so explicit IDs in the seed, such as
        // UnitDataSql's 1 to 8, move the counter past them.
        if (insert)
        {
            await _database.WriteDatabaseDataAsync(sql.InsertIntoQuery());
        }
        if (commit)
        {
            // COMMIT is sent with an empty parameter list, after the optional seed step.
            await _database.WriteDatabaseDataAsync(GetCommitQuery(), GetEmptyParameter());
        }
    }

    public async Task CreateTable(IDataSql sql, bool insert = false, bool commit = false)
    {
        // Same create, key and auto-increment sequence as the generic overload, for a non-generic
        // IDataSql.
        await _database.WriteDatabaseDataAsync(sql.CreateTableQuery());
        await _database.WriteDatabaseDataAsync(sql.AlterTableQuery());
        await _database.WriteDatabaseDataAsync(sql.AlterTableAutoIncQuery());
        if (insert)
        {
            await _database.WriteDatabaseDataAsync(sql.InsertIntoQuery());
        }
        if (commit)
        {
            await _database.WriteDatabaseDataAsync(GetCommitQuery(), GetEmptyParameter());
        }
    }

    /// <summary>
    /// Drops the given table.
    /// </summary>
    /// <param name="name"></param>
    public async Task DropTable(string name)
    {
        // The name is backtick-quoted by QuoteIdentifier; there is no IF EXISTS guard.
        await _database.WriteDatabaseDataAsync(GetDropTableQuery(name), GetEmptyParameter());
    }

    /// <summary>
    /// send a simple ping to the server
    /// </summary>
    public (bool success, string error) TestConnectionWithoutDb()
    {
        return _database.TestConnection();
    }

    /// <summary>
    /// prüft die Datenbankverbindung, wählt den Server und die Datenbank aus
    /// </summary>
    public (bool success, string error) TestConnectionFull()
    {
        return _database.TestDbConnection();
    }

    // -------------------------------------------
    //               Tools
    // -------------------------------------------
    public (int data, string error) GetLastInsertId(string tableName)
    {
        // Derives the id from the table's largest ID value (ORDER BY ID DESC LIMIT 1), and
        // _database.ReadLastInsertId turns that single row into the int.
        return _database.ReadDatabaseData(GetLastInsertIdQuery(tableName), GetEmptyParameter(),
            _database.ReadLastInsertId);
    }

    /// <summary>
    /// Gibt eine Liste aller gespeicherten DB-Versionen zurück.
    /// </summary>
    /// <returns></returns>
    public (IReadOnlyList<DbVersion> data, string error) GetDatabaseVersions()
    {
        Sql.IDataSql<DbVersion> sqlData = new DbVersionSql();
        return GetSqlData(sqlData);
    }

    /// <summary>
    /// Fügt der Datenbank-Version-Zaehler-Tabelle einen neuen Wert hinzu.
    /// </summary>
    /// <param name="data"></param>
    public async Task InsertDatabaseVersion(DbVersion data)
    {
        Sql.IDataSql<DbVersion> sqlInsert = new DbVersionSql();
        // The insert status and message are discarded, so a failed write is not reported to the
        // caller.
        _ = await InsertSqlDataAsync(sqlInsert, data);
    }

    // -------------------------------------------
    //               Sql Queries
    // -------------------------------------------

    /// <summary>
    /// Leere Parameter, für die Updateversionen
    /// </summary>
    /// <returns></returns>
    private static IEnumerable<MySqlConnector.MySqlParameter> GetEmptyParameter()
    {
        // Returns a new empty list on each call, so a change to the list made by one caller is not
        // seen by another.
        return new List<MySqlConnector.MySqlParameter>();
    }

    private static string QuoteIdentifier(string name)
    {
        // Wraps the name in backticks and doubles any backtick inside it; for example a`b becomes
        // `a``b`, and null becomes the empty identifier ``.
        return "`" + (name ?? string.Empty).Replace("`", "``") + "`";
    }

    private static string GetLastInsertIdQuery(string tableName)
    {
        // Example: the table name Units gives SELECT ID FROM `Units` ORDER BY ID DESC LIMIT 1,
        // which returns the row with the largest ID.
        return "SELECT ID FROM " + QuoteIdentifier(tableName) + " ORDER BY ID DESC LIMIT 1";
    }

    private static string GetAddNewDbQuery(string dbName)
    {
        return "CREATE DATABASE IF NOT EXISTS " + QuoteIdentifier(dbName) + " DEFAULT CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci";
    }

    private static string GetDropDbQuery(string dbName)
    {
        return "DROP DATABASE " + QuoteIdentifier(dbName);
    }

    private static string GetDropTableQuery(string name)
    {
        return "DROP TABLE " + QuoteIdentifier(name);
    }

    private static string GetCommitQuery()
    {
        return "COMMIT;";
    }

    public void Dispose()
    {
        // Follows the standard dispose pattern: it runs the managed-disposal path and then
        // suppresses finalization.
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        // This only sets the flag and releases nothing, so anything a derived class owns has to be
        // released in an override.
        if (!_disposed)
        {
            _disposed = true;
        }
    }
}
