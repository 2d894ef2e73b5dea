/*
 * Serves IDatabaseReaderBase from a local SqLiteDatabase: typed get, insert, update and delete go
 * to the item store, and GetData filters the fetched items in memory by the description's
 * parameters instead of running its query. The remaining members give fixed replies; for instance,
 * server probes report failure, setup and user calls do nothing, SQL-data and version reads return
 * empty lists, and DropTable throws.
 */
using Common.Maui.Data;
using Common.Maui.Database.Sql;
using MySqlConnector;

namespace Common.Maui.Database.Reader;

public class LocalDatabaseReaderBase : IDatabaseReaderBase
{
    protected readonly SqLiteDatabase _database;

    public LocalDatabaseReaderBase( SqLiteDatabase database )
    {
        this._database = database;
    }

    public bool IsDummy()
    {
        return false;
    }

    public (int rowCount, string error) GetRowCount< T >( IDataSql< T > sql )
    {
        // Reports zero rows with no error, whatever sql holds.
        return ( 0, string.Empty );
    }

    public virtual async Task< List< T > > GetData< T >( IDataSql< T > sql ) where T : new()
    {
        // Loads every row of T, then narrows in memory; the query text is only scanned for
        // parameter names, never executed.
        var items = await _database.GetItemsAsync< T >();

        // the parameters the query filters by (WHERE ... LIKE @Name) are compared with the property of that name
        var query = sql.GetQuery();
        // Example: query text "... WHERE Name LIKE @Name" with parameters Name and Id keeps only
        // Name for filtering, so Id is ignored.
        foreach ( var parameter in sql.GetParameter().Where( x => query.Contains( "@" + x.ParameterName ) ) )
        {
            var property = typeof( T ).GetProperty( parameter.ParameterName );
            // Matching is case-insensitive equality of both values as strings, so LIKE wildcards
            // such as % match literally; if T has no such property, the item's value converts to
            // an empty string. Example: Name "Bob" with parameter "bob" passes, parameter "b%"
            // does not.
            items = items.Where( x => string.Equals( Convert.ToString( property?.GetValue( x ) ), Convert.ToString( parameter.Value ), StringComparison.OrdinalIgnoreCase ) ).ToList();
        }

        return items;
    }

    public async Task< bool > InsertData< T >( IDataSql< T > sql, T data ) where T : new()
    {
        // Returns true once the store call completes; an exception from the store propagates
        // rather than producing false.
        await this._database.InsertItemAsync< T >( data );
        return true;
    }

    public async Task< bool > InsertData( IDataSql sql )
    {
        // The untyped form has no row to store and just reports success.
        return await Task.FromResult( true );
    }

    public async Task< bool > UpdateData< T >( IDataSql< T > sql, T data )
    {
        await this._database.UpdateItemAsync< T >( data );
        return true;
    }

    public async Task< bool > UpdateData( IDataSql sql )
    {
        return await Task.FromResult( true );
    }

    public async Task< bool > DeleteData< T >( IDataSql< T > sql, int id )
    {
        await this._database.DeleteItemAsync< T >( id );
        return true;
    }

    public async Task Update( string query, IEnumerable< MySqlParameter > parameter )
    {
        return;
    }

    public (bool success, string error) TestConnectionWithoutDb()
    {
        // Server probes fail here, with the class name as the error text.
        return ( false, nameof( LocalDatabaseReaderBase ) );
    }

    public (bool success, string error) TestConnectionFull()
    {
        return ( false, nameof( LocalDatabaseReaderBase ) );
    }

    public async Task< int > CheckUserExistsAsync( string user )
    {
        // Answers 0 whatever user is given.
        return ( 0 );
    }

    public async Task AddNewUser( string user, string password )
    {
        return;
    }

    public async Task DropUser( string user )
    {
        return;
    }

    public async Task AddNewDb( string dbName )
    {
        return;
    }

    public async Task DropDb( string dbName )
    {
        return;
    }

    public virtual async Task Initialize()
    {
        return;
    }

    public async Task CreateTable< T >( IDataSql< T > sql, bool insert = false, bool commit = false )
    {
        return;
    }

    public virtual async Task CreateDbTables()
    {
        return;
    }

    public (IReadOnlyList< T > data, string error) GetSqlData< T >( IDataSql< T > sql )
    {
        return ( new List< T >(), nameof( DummyDatabaseReaderBase ) );
    }

    public async Task< (bool success, string error) > UpdateSqlDataAsync< T >( IDataSql< T > sql, T daten )
    {
        return ( true, nameof( DummyDatabaseReaderBase ) );
    }

    public Task DropTable( string name )
    {
        // Dropping a table throws, unlike the other setup calls, which just return.
        throw new NotSupportedException();
    }

    public (IReadOnlyList< DbVersion > data, string error) GetDatabaseVersions()
    {
        return ( new List< DbVersion >(), nameof( DummyDatabaseReaderBase ) );
    }

    public async Task InsertDatabaseVersion( DbVersion data )
    {
        return;
    }

    public void Dispose()
    {
    }

    public (int data, string error) GetLastInsertId( string tableName )
    {
        // -1 stands for no insert id being available.
        return ( -1, string.Empty );
    }
}
