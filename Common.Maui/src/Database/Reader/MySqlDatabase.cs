/*
 * Wraps MySQL access behind tuple results that carry an error message instead of throwing. The
 * constructor builds two connection strings: one names the database and one reaches only the
 * server. Every read, write or test opens a fresh connection, runs one command with a 60-second
 * timeout and closes the connection in a finally block. Reads hand the open reader to a
 * caller-supplied delegate, which turns rows into a value. Errors are written to standard error
 * and returned as the message.
 */
using System.Data;
using MySqlConnector;

namespace Common.Maui.Database.Reader;

public class MySqlDatabase : IDatabase
{
    /// <summary>
    /// Includes DATABASE=; used by both read overloads, WriteDatabaseDataAsync and
    /// TestDbConnection.
    /// </summary>
    private readonly string _connectionString;
    /// <summary>
    /// Leaves out DATABASE=, so CreateDatabaseAsync and TestConnection can work before the target
    /// schema exists.
    /// </summary>
    private readonly string _connectionStringShort;

    public MySqlDatabase( string host, string port, string database, string username, string password,
        bool enableConvertZeroDateTime = true )
    {
        _connectionString =
            GetConnectionString( host, port, username, password, database, enableConvertZeroDateTime );
        _connectionStringShort = GetConnectionString( host, port, username, password, enableConvertZeroDateTime );
    }

    private static string GetConnectionString( string host, string port, string userId, string password,
        string dbName, bool enableConvertZeroDateTime )
    {
        // MySqlConnector's Convert Zero Datetime option returns DateTime.MinValue for zero dates
        // instead of throwing when they are read; passing false leaves the suffix off entirely.
        string convertZeroDateTime = enableConvertZeroDateTime ? ";Convert Zero Datetime=True" : String.Empty;
        return $"SERVER={host};PORT={port};UID={userId};PASSWORD={password};DATABASE={dbName}{convertZeroDateTime}";
    }

    /// <summary>
    /// Same format minus the DATABASE key; overload resolution picks it because it has one fewer
    /// string parameter.
    /// </summary>
    private static string GetConnectionString( string host, string port, string userId, string password,
        bool enableConvertZeroDateTime )
    {
        string convertZeroDateTime = enableConvertZeroDateTime ? ";Convert Zero Datetime=True" : String.Empty;
        return $"SERVER={host};PORT={port};UID={userId};PASSWORD={password}{convertZeroDateTime}";
    }

    /// <summary>
    /// The reader passed in is disposed when ReadDatabaseData returns, so a delegate must finish
    /// reading before it returns.
    /// </summary>
    public delegate int DatabaseReadMethod( IDataReader reader );

    public delegate IReadOnlyList< T > DatabaseReadMethod< out T >( IDataReader reader );

    /// <summary>
    /// Reads every row and keeps column 0 of the last one, so an empty result gives 0. Errors also
    /// give 0, with no message. The reader is closed and disposed here, so nothing can read it
    /// afterwards.
    /// </summary>
    public int ReadRowCount( IDataReader reader )
    {
        var result = 0;
        try
        {
            while ( reader.Read() )
                result = reader.GetInt32( 0 );
        }
        catch ( Exception e )
        {
            Console.Error.WriteLine( e.Message );
            return 0;
        }
        finally
        {
            reader.Close();
            reader.Dispose();
        }

        return result;
    }

    /// <summary>
    /// Same logic as ReadRowCount: column 0 of the last row, or 0 on no rows or error.
    /// </summary>
    public int ReadLastInsertId( IDataReader reader )
    {
        var result = 0;
        try
        {
            while ( reader.Read() )
                result = reader.GetInt32( 0 );
        }
        catch ( Exception e )
        {
            Console.Error.WriteLine( e.Message );
            return 0;
        }
        finally
        {
            reader.Close();
            reader.Dispose();
        }

        return result;
    }

    /// <summary>
    /// On success the error is string.Empty. On any failure, including an exception thrown inside
    /// dbReadMethod, it returns an empty list plus the message. The reader is disposed when the try
    /// block ends, before the finally closes the connection.
    /// </summary>
    public ( IReadOnlyList< T > data, string error ) ReadDatabaseData< T >( string query,
        IEnumerable< MySqlParameter > parameters, DatabaseReadMethod< T > dbReadMethod )
    {
        IDbConnection connection = new MySqlConnection( _connectionString );
        try
        {
            connection.Open();
            // Returns a distinct message when Open returns without throwing but the state is not
            // Open.
            if ( connection.State != ConnectionState.Open )
                return ( new List< T >(), "Connection to database is not open." );
            using IDbCommand dbCmd = new MySqlCommand( query );
            dbCmd.Connection = connection;
            dbCmd.CommandTimeout = 60;
            foreach ( var parameter in parameters )
                dbCmd.Parameters.Add( parameter );

            using IDataReader reader = dbCmd.ExecuteReader();
            // The delegate runs while both the connection and the reader are still open.
            return ( dbReadMethod( reader ), string.Empty );
        }
        catch ( Exception e )
        {
            Console.Error.WriteLine( e.Message );
            return ( new List< T >(), e.Message );
        }
        finally
        {
            connection.Close();
            connection.Dispose();
        }
    }

    /// <summary>
    /// Returns -1 only when the connection, the command or the delegate throws. A delegate such as
    /// ReadRowCount that catches its own error yields 0 with an empty error instead.
    /// </summary>
    public (int data, string error) ReadDatabaseData( string query,
        IEnumerable< MySqlParameter > parameters, DatabaseReadMethod dbReadMethod )
    {
        IDbConnection connection = new MySqlConnection( _connectionString );
        try
        {
            connection.Open();
            if ( connection.State != ConnectionState.Open )
                return ( -1, "Connection to database is not open." );
            using IDbCommand dbCmd = new MySqlCommand( query );
            dbCmd.Connection = connection;
            dbCmd.CommandTimeout = 60;
            foreach ( var parameter in parameters )
                dbCmd.Parameters.Add( parameter );

            using IDataReader reader = dbCmd.ExecuteReader();
            return ( dbReadMethod( reader ), string.Empty );
        }
        catch ( Exception e )
        {
            Console.Error.WriteLine( e.Message );
            return ( -1, e.Message );
        }
        finally
        {
            connection.Close();
            connection.Dispose();
        }
    }

    /// <summary>
    /// Convenience overload that forwards with an empty parameter list.
    /// </summary>
    public async Task< (bool success, string error) > WriteDatabaseDataAsync( string query )
    {
        var emptyList = new List< MySqlParameter >();
        return await WriteDatabaseDataAsync( query, emptyList );
    }

    /// <summary>
    /// Runs synchronously and wraps the outcome in Task.FromResult, so awaiting it does not free
    /// the calling thread during the query. The affected-row count is discarded, so a statement
    /// that changes no rows still reports success.
    /// </summary>
    public Task< (bool success, string error) > WriteDatabaseDataAsync( string query,
        IEnumerable< MySqlParameter > parameters )
    {
        IDbConnection connection = new MySqlConnection( _connectionString );
        try
        {
            connection.Open();
            if ( connection.State != ConnectionState.Open )
                return Task.FromResult( ( false, "Connection to database is not open." ) );

            using IDbCommand dbCmd = new MySqlCommand( query );
            dbCmd.Connection = connection;
            dbCmd.CommandTimeout = 60;
            dbCmd.CommandText = query;
            foreach ( var parameter in parameters )
                dbCmd.Parameters.Add( parameter );

            dbCmd.ExecuteNonQuery();
        }
        catch ( Exception e )
        {
            Console.Error.WriteLine( e.Message );
            return Task.FromResult( ( false, e.Message ) );
        }
        finally
        {
            connection.Close();
            connection.Dispose();
        }

        return Task.FromResult( ( true, string.Empty ) );
    }

    /// <summary>
    /// Identical to WriteDatabaseDataAsync except that it uses the server-only string, so a CREATE
    /// DATABASE statement can run before that database exists.
    /// </summary>
    public Task< (bool success, string error) > CreateDatabaseAsync( string query,
        IEnumerable< MySqlParameter > parameters )
    {
        IDbConnection connection = new MySqlConnection( _connectionStringShort );
        try
        {
            connection.Open();
            if ( connection.State != ConnectionState.Open )
                return Task.FromResult( ( false, "Connection to database is not open." ) );

            using IDbCommand dbCmd = new MySqlCommand( query );
            dbCmd.Connection = connection;
            dbCmd.CommandTimeout = 60;
            dbCmd.CommandText = query;
            foreach ( var parameter in parameters )
                dbCmd.Parameters.Add( parameter );

            dbCmd.ExecuteNonQuery();
        }
        catch ( Exception e )
        {
            Console.Error.WriteLine( e.Message );
            return Task.FromResult( ( false, e.Message ) );
        }
        finally
        {
            connection.Close();
            connection.Dispose();
        }

        return Task.FromResult( ( true, string.Empty ) );
    }

    /// <summary>
    /// Checks only that the server accepts the host, port and credentials.
    /// </summary>
    public (bool success, string error) TestConnection()
    {
        try
        {
            using MySqlConnection connection = new MySqlConnection( _connectionStringShort );
            connection.Open();
            connection.Close();
            connection.Dispose();
        }
        catch ( Exception e )
        {
            Console.Error.WriteLine( e.Message );
            return ( false, e.Message );
        }


        return ( true, string.Empty );
    }

    /// <summary>
    /// Also fails if the named database is missing or this user cannot open it, which tells it
    /// apart from TestConnection.
    /// </summary>
    public (bool success, string error) TestDbConnection()
    {
        try
        {
            using MySqlConnection connection = new MySqlConnection( _connectionString );
            connection.Open();
            connection.Close();
            connection.Dispose();
        }
        catch ( Exception e )
        {
            Console.Error.WriteLine( e.Message );
            return ( false, e.Message );
        }


        return ( true, string.Empty );
    }
}
