/*
 * Supplies SQL text, parameter lists and a row reader for the DbUser table through
 * IDataSql<DbUser>, covering create, count, select, insert, update and delete by ID. Each query's
 * @ placeholders are built from the same Column names as the matching parameter list. Adding a
 * column therefore means editing the query, its parameter list, ReadData and CreateTableQuery
 * together. Delete takes its target ID from the constructor, while update reads it from the DbUser
 * being saved. Reads pair GetQuery with the delegate from GetReader, which builds the objects and
 * closes the reader.
 */
using Common.Maui.Data;
using Common.Maui.Database.Noun;
using static Common.Maui.Database.Reader.MySqlDatabase;
using MySqlConnector;

namespace Common.Maui.Database.Sql;

public class DbUserSql : IDataSql<DbUser>
{
    private const string TABLE_NAME = "DbUser";
    /// <summary>
    /// Row ID targeted by DeleteParameter; it stays 0 when the parameterless constructor is used.
    /// </summary>
    private readonly int _id;

    public DbUserSql()
    {

    }

    public DbUserSql(int id)
    {
        _id = id;
    }

    /// <summary>
    /// Turns each row into a DbUser by column name, so the column order in GetQuery does not
    /// matter, but every named column must be present or GetOrdinal throws. NULL columns keep the
    /// defaults declared below: ID -1, AppId and DbConnection 0, strings empty, RegisterDate
    /// DateTime.MinValue, Active false. The finally block closes and disposes the reader even if a
    /// conversion throws, so the reader cannot be used again once handed over.
    /// </summary>
    private List<DbUser> ReadData(System.Data.IDataReader reader)
    {
        try
        {
            List<DbUser> list = new List<DbUser>();
            while (reader.Read())
            {
                int id = -1;
                int appId = 0;
                string userName = string.Empty;
                string firstName = string.Empty;
                string lastName = string.Empty;
                string email = string.Empty;
                string password = string.Empty;
                DateTime registerDate = DateTime.MinValue;
                bool active = false;
                string deviceType = string.Empty;
                int dbConnection = 0;

                int idIndex = reader.GetOrdinal("ID");
                int appIdIndex = reader.GetOrdinal("AppId");
                int userNameIndex = reader.GetOrdinal("UserName");
                int firstNameIndex = reader.GetOrdinal("FirstName");
                int lastNameIndex = reader.GetOrdinal("LastName");
                int emailIndex = reader.GetOrdinal("Email");
                int passwordIndex = reader.GetOrdinal("Password");
                int registerDateIndex = reader.GetOrdinal("RegisterDate");
                int activeIndex = reader.GetOrdinal("Active");
                int deviceTypeIndex = reader.GetOrdinal("DeviceType");
                int dbConnectionIndex = reader.GetOrdinal("DbConnection");

                if (!reader.IsDBNull(idIndex)) { id = reader.GetInt32(idIndex); }
                if (!reader.IsDBNull(appIdIndex)) { appId = reader.GetInt32(appIdIndex); }
                if (!reader.IsDBNull(userNameIndex)) { userName = reader.GetString(userNameIndex); }
                if (!reader.IsDBNull(firstNameIndex)) { firstName = reader.GetString(firstNameIndex); }
                if (!reader.IsDBNull(lastNameIndex)) { lastName = reader.GetString(lastNameIndex); }
                if (!reader.IsDBNull(emailIndex)) { email = reader.GetString(emailIndex); }
                if (!reader.IsDBNull(passwordIndex)) { password = reader.GetString(passwordIndex); }
                if (!reader.IsDBNull(registerDateIndex)) { registerDate = reader.GetDateTime(registerDateIndex); }
                if (!reader.IsDBNull(activeIndex)) { active = reader.GetBoolean(activeIndex); }
                if (!reader.IsDBNull(deviceTypeIndex)) { deviceType = reader.GetString(deviceTypeIndex); }
                if (!reader.IsDBNull(dbConnectionIndex)) { dbConnection = reader.GetInt32(dbConnectionIndex); }

                // The constructor arguments are positional, so their order must follow the DbUser
                // constructor exactly; swapping two strings such as firstName and lastName would
                // still compile.
                list.Add(new(id, appId, userName, firstName, lastName, email, password, registerDate, active, deviceType, dbConnection));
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
    /// Binds the constructor-supplied _id to the placeholder in DeleteQuery; with the parameterless
    /// constructor the bound value is 0.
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

    public string RowCountQuery()
    {
        return $@"SELECT COUNT({Column.ID}) FROM {TABLE_NAME}
";
    }

    /// <summary>
    /// GetQuery has no placeholders, so no parameters are needed.
    /// </summary>
    public IEnumerable<MySqlParameter> GetParameter()
    {
        return new List<MySqlParameter>();
    }

    public string GetQuery()
    {
        // Newest rows come first, since AUTO_INCREMENT hands out IDs in increasing order.
        return $@"SELECT {Column.ID}, {Column.AppId}, {Column.UserName}, {Column.FirstName}, {Column.LastName}, {Column.Email}, {Column.Password}, {Column.RegisterDate}, {Column.Active}, {Column.DeviceType}, {Column.DbConnection}
FROM {TABLE_NAME}
ORDER BY {Column.ID} DESC
";
    }

    public DatabaseReadMethod<DbUser> GetReader()
    {
        return ReadData;
    }

    /// <summary>
    /// ID is omitted so the AUTO_INCREMENT column assigns it. The ten parameters line up by name
    /// with the ten columns and placeholders of InsertQuery.
    /// </summary>
    public IEnumerable<MySqlParameter> InsertParameter(DbUser data)
    {
        return new List<MySqlParameter>()
        {
            new MySqlParameter($"{Column.AppId}", data.AppId),
            new MySqlParameter($"{Column.UserName}", data.UserName),
            new MySqlParameter($"{Column.FirstName}", data.FirstName),
            new MySqlParameter($"{Column.LastName}", data.LastName),
            new MySqlParameter($"{Column.Email}", data.Email),
            new MySqlParameter($"{Column.Password}", data.Password),
            new MySqlParameter($"{Column.RegisterDate}", data.RegisterDate),
            new MySqlParameter($"{Column.Active}", data.Active),
            new MySqlParameter($"{Column.DeviceType}", data.DeviceType),
            new MySqlParameter($"{Column.DbConnection}", data.DbConnection),
        };
    }

    public string InsertQuery()
    {
        return $@"INSERT INTO 
{TABLE_NAME}({Column.AppId}, {Column.UserName}, {Column.FirstName}, {Column.LastName}, {Column.Email}, {Column.Password}, {Column.RegisterDate}, {Column.Active}, {Column.DeviceType}, {Column.DbConnection}) 
VALUES(@{Column.AppId}, @{Column.UserName}, @{Column.FirstName}, @{Column.LastName}, @{Column.Email}, @{Column.Password}, @{Column.RegisterDate}, @{Column.Active}, @{Column.DeviceType}, @{Column.DbConnection}) 
";
    }

    /// <summary>
    /// Holds the same ten values as InsertParameter plus data.Id, which feeds only the WHERE clause
    /// of UpdateQuery, so the row's ID itself is never changed.
    /// </summary>
    public IEnumerable<MySqlParameter> UpdateParameter(DbUser data)
    {
        return new List<MySqlParameter>()
        {
            new MySqlParameter($"{Column.Id}", data.Id),
            new MySqlParameter($"{Column.AppId}", data.AppId),
            new MySqlParameter($"{Column.UserName}", data.UserName),
            new MySqlParameter($"{Column.FirstName}", data.FirstName),
            new MySqlParameter($"{Column.LastName}", data.LastName),
            new MySqlParameter($"{Column.Email}", data.Email),
            new MySqlParameter($"{Column.Password}", data.Password),
            new MySqlParameter($"{Column.RegisterDate}", data.RegisterDate),
            new MySqlParameter($"{Column.Active}", data.Active),
            new MySqlParameter($"{Column.DeviceType}", data.DeviceType),
            new MySqlParameter($"{Column.DbConnection}", data.DbConnection),
        };
    }

    /// <summary>
    /// Rewrites every column except ID on the row selected by the Id parameter.
    /// </summary>
    public string UpdateQuery()
    {
        return $@"UPDATE DbUser 
SET {Column.AppId} = @{Column.AppId}, 
{Column.UserName} = @{Column.UserName}, 
{Column.FirstName} = @{Column.FirstName}, 
{Column.LastName} = @{Column.LastName}, 
{Column.Email} = @{Column.Email}, 
{Column.Password} = @{Column.Password}, 
{Column.RegisterDate} = @{Column.RegisterDate}, 
{Column.Active} = @{Column.Active}, 
{Column.DeviceType} = @{Column.DeviceType}, 
{Column.DbConnection} = @{Column.DbConnection} 
WHERE {Column.ID} LIKE @{Column.Id} 
";
    }

    /// <summary>
    /// ID starts as a plain NOT NULL int. AlterTableQuery and then AlterTableAutoIncQuery must
    /// follow before inserts can leave ID for the database to assign.
    /// </summary>
    public string CreateTableQuery()
    {
        return @$"CREATE TABLE `{TABLE_NAME}` ( 
`ID` int(11) NOT NULL, 
`AppId` int(11) NOT NULL, 
`UserName` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, 
`FirstName` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, 
`LastName` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, 
`Email` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, 
`Password` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, 
`RegisterDate` datetime NOT NULL, 
`Active` tinyint(1) NOT NULL, 
`DeviceType` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, 
`DbConnection` int(11) NOT NULL 
) ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci; 
";
    }

    public string AlterTableQuery()
    {
        return @$"ALTER TABLE `{TABLE_NAME}` ADD PRIMARY KEY(`ID`); 
";
    }

    /// <summary>
    /// Runs after AlterTableQuery, because MySQL requires an AUTO_INCREMENT column to be a key.
    /// </summary>
    public string AlterTableAutoIncQuery()
    {
        return @$"ALTER TABLE `{TABLE_NAME}` MODIFY `ID` int(11) NOT NULL AUTO_INCREMENT; 
";
    }

    public string TruncateQuery()
    {
        throw new NotImplementedException();
    }

    public IEnumerable<MySqlParameter> TruncateParameter()
    {
        throw new NotImplementedException();
    }

    public string InsertIntoQuery()
    {
        throw new NotImplementedException();
    }
}
