using Common.Maui.Database.Reader;
using Microsoft.Maui.Storage;

namespace Common.Maui.Settings;

/// <summary>
/// Connection and login settings of an app, kept in the preferences under the keys the app sets.
/// </summary>
public abstract class DatabaseSettingsBase
{
    /// <summary>
    /// The derived class supplies appName and the keys. Every property reads and writes the
    /// preferences under them.
    /// </summary>
    protected string appName;

    protected string dbHostKey;
    protected string dbPortKey;
    protected string dbUserKey;
    protected string dbPwKey;
    protected string dbNameKey;

    protected string dbFullSettingKey;
    protected string dbSettingShowInfoKey;
    protected string dbSettingHasLocalDatabaseKey;

    public string Host
    {
        get => Preferences.Get(dbHostKey, string.Empty);
        set => Preferences.Set(dbHostKey, value);
    }

    public string Port
    {
        get => Preferences.Get(dbPortKey, string.Empty);
        set => Preferences.Set(dbPortKey, value);
    }

    /// <summary>
    /// The user logged in; each user has a database of his own, named after the app and the user.
    /// </summary>
    public string User
    {
        get => Preferences.Get(dbUserKey, string.Empty);
        set
        {
            Preferences.Set(dbUserKey, value);
            // The database name is set only here. Example: app "Shop" and user "Admin" give
            // "shop_admin". An empty user clears the name as well.
            Preferences.Set(dbNameKey, string.IsNullOrEmpty(value) ? string.Empty : $"{appName}_{value}".ToLower());
        }
    }

    public string Password
    {
        get => Preferences.Get(dbPwKey, string.Empty);
        set => Preferences.Set(dbPwKey, value);
    }

    public string Database => Preferences.Get(dbNameKey, string.Empty);

    public bool HasLocalDatabase
    {
        get => Preferences.Get(dbSettingHasLocalDatabaseKey, false);
        set => Preferences.Set(dbSettingHasLocalDatabaseKey, value);
    }

    public abstract bool IsValid();

    /// <summary>
    /// The settings are complete and the reader reaches the database with them.
    /// </summary>
    protected bool IsValid(IDatabaseReaderBase reader)
    {
        // No connection is tried while host, port or database name is missing. User and password
        // are not checked here.
        if (string.IsNullOrEmpty(Host) || string.IsNullOrEmpty(Port) || string.IsNullOrEmpty(Database))
        {
            return false;
        }

        return reader.TestConnectionFull().success;
    }
}
