using MySqlConnector;

namespace meinhaushalt.Tests;

/// <summary>
/// The phone the tests run on: its app data lives in a folder of its own, and it reaches the
/// MariaDB server the setup script made.
/// </summary>
public static class Device
{
    static Device()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("meinhaushalt-tests").FullName);
        MauiApp.CreateBuilder();
    }

    /// <summary> Starts the device once per test run. </summary>
    public static void Start()
    {
    }

    /// <summary> Runs a statement as the app's database account and returns the first value. </summary>
    public static object? Query(string database, string sql)
    {
        using var connection = new MySqlConnection(
            $"SERVER=mysql-server.example;PORT=3306;UID=useradmin;PASSWORD=DB_PASSWORD_PLACEHOLDER;DATABASE={database}");
        connection.Open();
        using var command = new MySqlCommand(sql, connection);
        return command.ExecuteScalar();
    }
}
