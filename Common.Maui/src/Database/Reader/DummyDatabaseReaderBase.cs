/*
 * Implements IDatabaseReaderBase without touching any database. Reads return new empty lists or
 * zero counts, write methods complete at once and report success, and both connection tests report
 * failure. Where an error text is returned it is the class name, except in GetRowCount and
 * GetLastInsertId, which return an empty string; GetLastInsertId also returns -1 as the id.
 * IsDummy returns true so callers can detect this implementation.
 */
using Common.Maui.Data;
using Common.Maui.Database.Sql;

namespace Common.Maui.Database.Reader;

public class DummyDatabaseReaderBase : IDatabaseReaderBase, IDisposable
{
    public DummyDatabaseReaderBase()
    {
    }

    public bool IsDummy()
    {
        return true;
    }

    public Task<List<T>> GetData<T>(IDataSql<T> sql) where T : new()
    {
        // Returns a new empty list on each call, so a caller that adds to it does not affect later
        // results.
        return Task.FromResult(new List<T>());
    }

    public Task<bool> InsertData<T>(IDataSql<T> sql, T data) where T : new()
    {
        return Task.FromResult(true);
    }

    public Task<bool> InsertData(IDataSql sql)
    {
        return Task.FromResult(true);
    }

    public Task<bool> UpdateData<T>(IDataSql<T> sql, T data)
    {
        return Task.FromResult(true);
    }

    public Task<bool> UpdateData(IDataSql sql)
    {
        return Task.FromResult(true);
    }

    public Task<bool> DeleteData<T>(IDataSql<T> sql, int id)
    {
        return Task.FromResult(true);
    }

    public Task Update(string query, IEnumerable<MySqlConnector.MySqlParameter> parameter)
    {
        return Task.CompletedTask;
    }

    public (bool success, string error) TestConnectionWithoutDb()
    {
        // Reports failure with the class name as the error text, so a connection check never
        // passes with this class.
        return (false, nameof(DummyDatabaseReaderBase));
    }

    public (bool success, string error) TestConnectionFull()
    {
        return (false, nameof(DummyDatabaseReaderBase));
    }

    public (int rowCount, string error) GetRowCount<T>(IDataSql<T> sql)
    {
        // The error text is empty here, while GetSqlData reports the class name, so the two reads
        // differ for callers that test the error string.
        return (0, string.Empty);
    }

    public Task<int> CheckUserExistsAsync(string user)
    {
        // Returns 0, meaning no such user; unlike the base class, this method is public and
        // returns a bare int instead of a tuple.
        return Task.FromResult(0);
    }

    public Task AddNewUser(string user, string password)
    {
        return Task.CompletedTask;
    }

    public Task DropUser(string user)
    {
        return Task.CompletedTask;
    }

    public Task AddNewDb(string dbName)
    {
        return Task.CompletedTask;
    }

    public Task DropDb(string dbName)
    {
        return Task.CompletedTask;
    }

    public Task Initialize()
    {
        return Task.CompletedTask;
    }

    public Task CreateTable<T>(IDataSql<T> sql, bool insert = false, bool commit = false)
    {
        return Task.CompletedTask;
    }

    public Task CreateDbTables()
    {
        return Task.CompletedTask;
    }

    public (IReadOnlyList<T> data, string error) GetSqlData<T>(IDataSql<T> sql)
    {
        return (new List<T>(), nameof(DummyDatabaseReaderBase));
    }

    public Task<(bool success, string error)> UpdateSqlDataAsync<T>(IDataSql<T> sql, T daten)
    {
        // Reports success but still returns the class name as the message.
        return Task.FromResult((true, nameof(DummyDatabaseReaderBase)));
    }

    public Task DropTable(string name)
    {
        // Throws NotImplementedException, so callers must not drop tables through this class.
        throw new NotImplementedException();
    }

    public (IReadOnlyList<DbVersion> data, string error) GetDatabaseVersions()
    {
        return (new List<DbVersion>(), nameof(DummyDatabaseReaderBase));
    }

    public Task InsertDatabaseVersion(DbVersion data)
    {
        return Task.CompletedTask;
    }

    public void Dispose()
    {
    }

    public (int data, string error) GetLastInsertId(string tableName)
    {
        // The id is -1, so a caller cannot mistake it for a real row id.
        return (-1, string.Empty);
    }
}
