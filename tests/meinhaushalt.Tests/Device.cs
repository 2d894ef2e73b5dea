using meinhaushalt.Maui.Service;
using MySqlConnector;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace meinhaushalt.Tests;

/// <summary>
/// The phone the tests run on: its app data lives in a folder of its own, and it reaches the
/// MariaDB server the setup script made. The app's state is global, so the tests run one after another.
/// </summary>
public static class Device
{
    static Device()
    {
        // The static constructor runs before any use of Device, so all app data of this run goes
        // into a new temp folder.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("meinhaushalt-tests").FullName);
        MauiApp.CreateBuilder();
    }

    /// <summary> Starts the device once per test run. </summary>
    public static void Start()
    {
    }

    /// <summary> Registers a new user as the app does and stores the login on the device. </summary>
    public static async Task<DataService> RegisterUser(string userName)
    {
        var service = new DataService();
        Assert.True(await service.RegisterDbUser(userName, "Anna", "Muster", "anna@example.org", "Geheim-123"));
        // The new login is kept on the device so CreateDb and the program use this user.
        service.DbSettings.User = userName;
        service.DbSettings.Password = "Geheim-123";
        return service;
    }

    /// <summary> Registers a new user, makes the household database and keeps the login on the device. </summary>
    public static async Task<string> CreateHousehold(string userName)
    {
        // Clearing the preferences keeps settings left by an earlier test out of the new
        // household.
        Preferences.Clear();
        var service = await RegisterUser(userName);
        var database = service.DbSettings.Database;
        Assert.True(await service.CreateDb());
        return database;
    }

    /// <summary> Starts the program on the device; the answers are given to its alerts, then Enter to each; toasts go to the output. </summary>
    public static Host.Device StartProgram(string answers = "", TextWriter? output = null)
    {
        // Ten more Enters answer any alerts beyond the given answers, so input does not run out.
        var device = new Host.Device(new StringReader(answers + string.Concat(Enumerable.Repeat(Environment.NewLine, 10))), output ?? new StringWriter());
        device.Start();
        return device;
    }

    /// <summary> Runs the commands one after another and returns what the screen shows at the end. </summary>
    public static string Run(this Host.Device device, params string[] commands)
    {
        var screen = string.Empty;
        foreach (var command in commands)
        {
            screen = device.Execute(command);
        }

        return screen;
    }

    /// <summary> Removes a user and the household database made for it. </summary>
    public static void RemoveUser(string userName, string database)
    {
        // The backticks quote the database name. IF EXISTS lets the cleanup run when the database
        // is already gone.
        Query("admin_db", $"DROP DATABASE IF EXISTS `{database}`");
        Query("admin_db", $"DELETE FROM DbUser WHERE UserName = '{userName}'");
    }

    /// <summary> Runs a statement as the app's database account and returns the first value. </summary>
    public static object? Query(string database, string sql)
    {
        using var connection = new MySqlConnection(
            $"SERVER=mysql-server.example;PORT=3306;UID=useradmin;PASSWORD=DB_PASSWORD_PLACEHOLDER;DATABASE={database}");
        connection.Open();
        using var command = new MySqlCommand(sql, connection);
        // Gives the first column of the first row, or null when no row comes back.
        return command.ExecuteScalar();
    }
}
