/*
 * Ties the shared database settings base to this app. The constructor fills the base's key fields
 * with app-specific preference key names for host, port, user, password, database name and three
 * flags. IsValid builds a MySQL reader from the current connection values and passes it to the
 * base overload.
 */
using Common.Maui.Database.Reader;
using Common.Maui.Settings;
using meinhaushalt.Maui.Database.Reader;

namespace meinhaushalt.Maui.Settings;

public class DatabaseSettings : DatabaseSettingsBase
{
    #region Settings Keys

    public const string DB_HOST_KEY = "meinhaushalt_db_host";
    public const string DB_PORT_KEY = "meinhaushalt_db_port";
    public const string DB_USER_KEY = "meinhaushalt_db_user";
    public const string DB_PW_KEY = "meinhaushalt_db_pw";
    public const string DB_NAME_KEY = "meinhaushalt_db_name";

    public const string DB_FULL_SETTING_KEY = "meinhaushalt_db_full_setting";
    public const string DB_SETTING_SHOW_INFO_KEY = "meinhaushalt_db_setting_show_info";
    public const string DB_SETTING_HAS_LOCAL_DATABASE = "meinhaushalt_db_setting_has_local_database";

    #endregion

    public DatabaseSettings()
    {
        appName = "meinhaushalt";

        dbHostKey = DB_HOST_KEY;
        dbPortKey = DB_PORT_KEY;
        dbUserKey = DB_USER_KEY;
        dbPwKey = DB_PW_KEY;
        dbNameKey = DB_NAME_KEY;

        dbFullSettingKey = DB_FULL_SETTING_KEY;
        dbSettingShowInfoKey = DB_SETTING_SHOW_INFO_KEY;
        dbSettingHasLocalDatabaseKey = DB_SETTING_HAS_LOCAL_DATABASE;
    }

    public override bool IsValid()
    {
        // Only Host, Port and Database come from the settings here. The user name and password in
        // this call are literals, so the stored user and password values play no part in this
        // check.
        IDatabaseReader reader = new DatabaseReader(new MySqlDatabase(Host, Port, Database, "useradmin",
            "DB_PASSWORD_PLACEHOLDER", true));

        return IsValid(reader);
    }
}
