/*
 * Supplies SQL, parameter lists and a row reader for the SwStartup table. Each row records a
 * device type, app ID, version, user ID, database host and name, a timestamp, and two name/count
 * pairs. Insert, update, select, count and delete go through IDataSql<SwStartup>; delete takes its
 * target ID from the constructor and update from the object passed in. CreateAndAlterTableQuery
 * joins the three setup statements in the order MySQL needs. Reads pair GetQuery with the
 * GetReader delegate, which closes the reader it consumes.
 */
using Common.Maui.Data;
using Common.Maui.Database.Noun;
using static Common.Maui.Database.Reader.MySqlDatabase;
using MySqlConnector;
using System.Data;

namespace Common.Maui.Database.Sql;

public class SwStartupSql : IDataSql<SwStartup>
{
    private const string TABLE_NAME = "SwStartup";
    /// <summary>
    /// ID used only by DeleteParameter; the parameterless constructor leaves it at 0.
    /// </summary>
    private readonly int _id;

    public SwStartupSql()
    {

    }

    public SwStartupSql(int id)
    {
        _id = id;
    }

    /// <summary>
    /// Builds one SwStartup per row, finding each column by name, so the SELECT order is free but
    /// every name must exist in the result. NULL values fall back to the defaults set below: ID,
    /// AppId and UserId -1, both counts 0, strings empty and StartupDateTime 1900-01-01. Closing
    /// and disposing in finally means the reader cannot be reused after this returns or throws.
    /// </summary>
    private List<SwStartup> ReadData(IDataReader reader)
    {
        try
        {
            List<SwStartup> list = new List<SwStartup>();

            while (reader.Read())
            {
                int id = -1;
                string deviceType = string.Empty;
                int appId = -1;
                string version = string.Empty;
                int userId = -1;
                string dbHost = string.Empty;
                string dbName = string.Empty;
                DateTime startupDateTime = new DateTime(1900, 1, 1);
                string item1Name = string.Empty;
                int item1Count = 0;
                string item2Name = string.Empty;
                int item2Count = 0;

                int idIndex = reader.GetOrdinal("ID");
                int deviceTypeIndex = reader.GetOrdinal("DeviceType");
                int appIdIndex = reader.GetOrdinal("AppId");
                int versionIndex = reader.GetOrdinal("Version");
                int userIdIndex = reader.GetOrdinal("UserId");
                int dbHostIndex = reader.GetOrdinal("DbHost");
                int dbNameIndex = reader.GetOrdinal("DbName");
                int startupDateTimeIndex = reader.GetOrdinal("StartupDateTime");
                int item1NameIndex = reader.GetOrdinal("Item1Name");
                int item1CountIndex = reader.GetOrdinal("Item1Count");
                int item2NameIndex = reader.GetOrdinal("Item2Name");
                int item2CountIndex = reader.GetOrdinal("Item2Count");

                if (!reader.IsDBNull(idIndex)) { id = reader.GetInt32(idIndex); }
                if (!reader.IsDBNull(deviceTypeIndex)) { deviceType = reader.GetString(deviceTypeIndex); }
                if (!reader.IsDBNull(appIdIndex)) { appId = reader.GetInt32(appIdIndex); }
                if (!reader.IsDBNull(versionIndex)) { version = reader.GetString(versionIndex); }
                if (!reader.IsDBNull(userIdIndex)) { userId = reader.GetInt32(userIdIndex); }
                if (!reader.IsDBNull(dbHostIndex)) { dbHost = reader.GetString(dbHostIndex); }
                if (!reader.IsDBNull(dbNameIndex)) { dbName = reader.GetString(dbNameIndex); }
                if (!reader.IsDBNull(startupDateTimeIndex)) { startupDateTime = reader.GetDateTime(startupDateTimeIndex); }
                if (!reader.IsDBNull(item1NameIndex)) { item1Name = reader.GetString(item1NameIndex); }
                if (!reader.IsDBNull(item1CountIndex)) { item1Count = reader.GetInt32(item1CountIndex); }
                if (!reader.IsDBNull(item2NameIndex)) { item2Name = reader.GetString(item2NameIndex); }
                if (!reader.IsDBNull(item2CountIndex)) { item2Count = reader.GetInt32(item2CountIndex); }

                list.Add(new SwStartup(id, deviceType, appId, version, userId, dbHost, dbName, startupDateTime, item1Name, item1Count, item2Name, item2Count));
            }

            return list;
        }
        finally
        {
            reader.Close();
            reader.Dispose();
        }
    }

    /// <summary>
    /// Binds _id under the same Column.Id name that DeleteQuery uses for its placeholder.
    /// </summary>
    public IEnumerable<MySqlParameter> DeleteParameter()
    {
        return new List<MySqlParameter>()
        {
            new MySqlParameter($"{Column.Id}", _id),
        };
    }

    public string DeleteQuery()
    {
        return $@"DELETE FROM {TABLE_NAME} 
WHERE {Column.ID} LIKE @{Column.Id} 
";
    }

    /// <summary>
    /// COUNT(ID) equals the row count, since ID is declared NOT NULL.
    /// </summary>
    public string RowCountQuery()
    {
        return $@"SELECT COUNT({Column.ID}) FROM {TABLE_NAME}
";
    }

    /// <summary>
    /// GetQuery has no placeholders, so the list is empty.
    /// </summary>
    public IEnumerable<MySqlParameter> GetParameter()
    {
        return new List<MySqlParameter>();
    }

    public string GetQuery()
    {
        // Only ID goes through Column here. The other names are literal and must stay equal to the
        // ones ReadData looks up. Ordering by StartupDateTime DESC puts the latest startup first.
        return $@"SELECT {Column.ID}, DeviceType, AppId, Version, UserId, DbHost, DbName, StartupDateTime, Item1Name, Item1Count, Item2Name, Item2Count
FROM {TABLE_NAME}
ORDER BY StartupDateTime DESC
";
    }

    public DatabaseReadMethod<SwStartup> GetReader()
    {
        return ReadData;
    }

    /// <summary>
    /// Eleven values, whose names match the eleven columns and placeholders in InsertQuery. ID is
    /// omitted so AUTO_INCREMENT assigns it.
    /// </summary>
    public IEnumerable<MySqlParameter> InsertParameter(SwStartup data)
    {
        return new List<MySqlParameter>()
        {
            new MySqlParameter($"{Column.DeviceType}", data.DeviceType),
            new MySqlParameter($"{Column.AppId}", data.AppId),
            new MySqlParameter($"{Column.Version}", data.Version),
            new MySqlParameter($"{Column.UserId}", data.UserId),
            new MySqlParameter($"{Column.DbHost}", data.DbHost),
            new MySqlParameter($"{Column.DbName}", data.DbName),
            new MySqlParameter($"{Column.StartupDateTime}", data.StartupDateTime),
            new MySqlParameter($"{Column.Item1Name}", data.Item1Name),
            new MySqlParameter($"{Column.Item1Count}", data.Item1Count),
            new MySqlParameter($"{Column.Item2Name}", data.Item2Name),
            new MySqlParameter($"{Column.Item2Count}", data.Item2Count),
        };
    }

    public string InsertQuery()
    {
        return $@"INSERT INTO 
{TABLE_NAME}({Column.DeviceType}, {Column.AppId}, {Column.Version}, {Column.UserId}, {Column.DbHost}, {Column.DbName}, {Column.StartupDateTime}, {Column.Item1Name}, {Column.Item1Count}, {Column.Item2Name}, {Column.Item2Count}) 
VALUES(@{Column.DeviceType}, @{Column.AppId}, @{Column.Version}, @{Column.UserId}, @{Column.DbHost}, @{Column.DbName}, @{Column.StartupDateTime}, @{Column.Item1Name}, @{Column.Item1Count}, @{Column.Item2Name}, @{Column.Item2Count}) 
";
    }

    /// <summary>
    /// Adds data.Id to the eleven insert values. It is used only in the WHERE clause of
    /// UpdateQuery, so the row keeps its ID.
    /// </summary>
    public IEnumerable<MySqlParameter> UpdateParameter(SwStartup data)
    {
        return new List<MySqlParameter>()
        {
            new MySqlParameter($"{Column.Id}", data.Id),
            new MySqlParameter($"{Column.DeviceType}", data.DeviceType),
            new MySqlParameter($"{Column.AppId}", data.AppId),
            new MySqlParameter($"{Column.Version}", data.Version),
            new MySqlParameter($"{Column.UserId}", data.UserId),
            new MySqlParameter($"{Column.DbHost}", data.DbHost),
            new MySqlParameter($"{Column.DbName}", data.DbName),
            new MySqlParameter($"{Column.StartupDateTime}", data.StartupDateTime),
            new MySqlParameter($"{Column.Item1Name}", data.Item1Name),
            new MySqlParameter($"{Column.Item1Count}", data.Item1Count),
            new MySqlParameter($"{Column.Item2Name}", data.Item2Name),
            new MySqlParameter($"{Column.Item2Count}", data.Item2Count),
        };
    }

    /// <summary>
    /// Overwrites all eleven data columns of the row whose ID matches the Id parameter.
    /// </summary>
    public string UpdateQuery()
    {
        return $@"UPDATE SwStartup 
SET {Column.DeviceType} = @{Column.DeviceType}, 
{Column.AppId} = @{Column.AppId}, 
{Column.Version} = @{Column.Version}, 
{Column.UserId} = @{Column.UserId}, 
{Column.DbHost} = @{Column.DbHost}, 
{Column.DbName} = @{Column.DbName}, 
{Column.StartupDateTime} = @{Column.StartupDateTime}, 
{Column.Item1Name} = @{Column.Item1Name}, 
{Column.Item1Count} = @{Column.Item1Count}, 
{Column.Item2Name} = @{Column.Item2Name}, 
{Column.Item2Count} = @{Column.Item2Count} 
WHERE {Column.ID} LIKE @{Column.Id} 
";
    }

    /// <summary>
    /// ID has no key or AUTO_INCREMENT yet; AlterTableQuery and AlterTableAutoIncQuery add them, in
    /// that order.
    /// </summary>
    public string CreateTableQuery()
    {
        return @$"CREATE TABLE `{TABLE_NAME}` ( 
`ID` int(11) NOT NULL, 
`DeviceType` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, 
`AppId` int(11) NOT NULL, 
`Version` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, 
`UserId` int(11) NOT NULL, 
`DbHost` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, 
`DbName` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, 
`StartupDateTime` datetime NOT NULL, 
`Item1Name` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, 
`Item1Count` int(11) NOT NULL, 
`Item2Name` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, 
`Item2Count` int(11) NOT NULL 
) ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci; 
";
    }

    public string AlterTableQuery()
    {
        return @$"ALTER TABLE `{TABLE_NAME}` ADD PRIMARY KEY(`ID`); 
";
    }

    /// <summary>
    /// Needs the primary key from AlterTableQuery first, since MySQL rejects AUTO_INCREMENT on a
    /// column that is not a key.
    /// </summary>
    public string AlterTableAutoIncQuery()
    {
        return @$"ALTER TABLE `{TABLE_NAME}` MODIFY `ID` int(11) NOT NULL AUTO_INCREMENT; 
";
    }

    /// <summary>
    /// Returns the create, primary-key and auto-increment statements as one string in the required
    /// order, separated by newlines. Each part already ends with a semicolon, so the result is
    /// three statements sent together.
    /// </summary>
    public string CreateAndAlterTableQuery()
    {
        return $@"{CreateTableQuery()}
{AlterTableQuery()}
{AlterTableAutoIncQuery()}
";
    }

    public string InsertIntoQuery()
    {
        return string.Empty;
    }

    public string TruncateQuery()
    {
        throw new NotImplementedException();
    }

    public IEnumerable<MySqlParameter> TruncateParameter()
    {
        throw new NotImplementedException();
    }
}
