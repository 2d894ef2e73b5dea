/*
 * Contract for a MySQL access layer: reads run a query and pass the reader to a caller-supplied
 * delegate that builds the result, writes and database creation report success with an error text,
 * and two probes test connectivity.
 */
using System.Data;
using MySqlConnector;

namespace Common.Maui.Database.Reader;

public interface IDatabase
{
    int ReadRowCount( IDataReader reader );
    int ReadLastInsertId( IDataReader reader );

    ( IReadOnlyList< T > data, string error ) ReadDatabaseData< T >( string query,
        IEnumerable< MySqlParameter > parameters, MySqlDatabase.DatabaseReadMethod< T > dbReadMethod );

    ( int data, string error ) ReadDatabaseData( string query,
        IEnumerable< MySqlParameter > parameters, MySqlDatabase.DatabaseReadMethod dbReadMethod );

    Task< (bool success, string error) > WriteDatabaseDataAsync( string query );

    Task< (bool success, string error) > WriteDatabaseDataAsync( string query,
        IEnumerable< MySqlParameter > parameters );

    /// <summary>
    /// In MySqlDatabase this connects without naming a database, so a database can be created
    /// before it exists.
    /// </summary>
    Task< (bool success, string error) > CreateDatabaseAsync( string query,
        IEnumerable< MySqlParameter > parameters );

    (bool success, string error) TestConnection();
    (bool success, string error) TestDbConnection();
}
