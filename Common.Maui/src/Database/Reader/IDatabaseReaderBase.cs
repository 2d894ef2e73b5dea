/*
 * Contract for a data-access layer driven by IDataSql descriptions, where each entity type
 * supplies its own query text, parameters and reader. An implementation either runs them against a
 * server or, as LocalDatabaseReaderBase does, works on a local item store and answers most calls
 * with fixed values. Beyond CRUD it covers setup (initialize, create tables, add a database),
 * version records and connection tests.
 */
using Common.Maui.Data;
using Common.Maui.Database.Sql;
using MySqlConnector;

namespace Common.Maui.Database.Reader;

public interface IDatabaseReaderBase : IDisposable
{
    /// <summary>
    /// LocalDatabaseReaderBase answers false.
    /// </summary>
    bool IsDummy();

    public (int rowCount, string error) GetRowCount< T >( IDataSql< T > sql );
    public Task< List< T > > GetData< T >( IDataSql< T > sql ) where T : new();

    public Task< bool > InsertData< T >( IDataSql< T > sql, T data ) where T : new();
    public Task< bool > InsertData( IDataSql sql );

    public Task< bool > UpdateData< T >( IDataSql< T > sql, T data );
    public Task< bool > UpdateData( IDataSql sql );

    public Task< bool > DeleteData< T >( IDataSql< T > sql, int id );

    public Task Initialize();
    public Task CreateDbTables();
    public Task AddNewDb( string dbName );
    /// <summary>
    /// Unlike GetData, this is synchronous and returns the error text alongside the rows.
    /// </summary>
    public (IReadOnlyList< T > data, string error) GetSqlData< T >( IDataSql< T > sql );
    public Task< (bool success, string error) > UpdateSqlDataAsync< T >( IDataSql< T > sql, T daten );
    public Task Update( string query, IEnumerable< MySqlParameter > parameter );
    public Task CreateTable< T >( IDataSql< T > sql, bool insert = false, bool commit = false );
    public Task DropTable( string name );
    public (bool success, string error) TestConnectionWithoutDb();
    public (bool success, string error) TestConnectionFull();
    public (int data, string error) GetLastInsertId( string tableName );
    public (IReadOnlyList< DbVersion > data, string error) GetDatabaseVersions();
    public Task InsertDatabaseVersion( DbVersion data );
}
