/*
 * Supplies the SQL text, parameters and row reader that the database layer uses to load and store
 * Tipps rows in the tipps table. The constructor picks one of three select forms: all rows ordered
 * by SortIndex, one row by ID, or the rows of one AppId ordered by SortIndex. GetParameter binds
 * both Id and AppId for each form, so whichever placeholder the chosen query uses is present.
 * Insert and update parameters are named with nameof on Tipps properties, so those names have to
 * keep matching the @placeholders. The create, primary-key and auto-increment statements are meant
 * to run in that order, as CreateTable runs them.
 */
using System.Data;
using Common.Maui.Data;
using Common.Maui.Database.Enums;
using static Common.Maui.Database.Reader.MySqlDatabase;
using MySqlConnector;

namespace Common.Maui.Database.Sql;

public class TippsSql : IDataSql<Tipps>
{
    /// <summary>
    /// Used by the data queries; the table-creation statements spell tipps out literally, so both
    /// have to change together.
    /// </summary>
    private const string TABLE_NAME = "tipps";

    /// <summary>
    /// Set only by TippsSql(int); otherwise 0, which is the value that the Id select and the delete
    /// then bind.
    /// </summary>
    private readonly int _id;
    /// <summary>
    /// Set only by the filter constructor; otherwise 0.
    /// </summary>
    private readonly int _appId;
    /// <summary>
    /// Every constructor overwrites this initializer.
    /// </summary>
    private readonly QueryType _queryType = QueryType.Default;

    public TippsSql()
    {
        _queryType = QueryType.Default;
    }

    public TippsSql(int id)
    {
        _queryType = QueryType.Id;
        _id = id;
    }

    /// <summary>
    /// Klassen-Konstruktor
    /// </summary>
    /// <param name="queryType"></param>
    /// <param name="appId"></param>
    public TippsSql(QueryType queryType, int appId)
    {
        // Always selects Filter mode; the queryType argument is not stored.
        _queryType = QueryType.Filter;
        _appId = appId;
    }

    /// <summary>
    /// Builds one Tipps per row, with the column ordinals looked up by name, so the select must
    /// list all five columns. A NULL column keeps its default: ID -1, AppId 0, Active false, empty
    /// Text, SortIndex 0.
    /// </summary>
    private List<Tipps> ReadData(IDataReader reader)
    {
        try
        {
            List<Tipps> daten = new List<Tipps>();

            while (reader.Read())
            {
                int id = -1;
                int appId = 0;
                bool active = false;
                string text = string.Empty;
                int sortIndex = 0;

                int ordId = reader.GetOrdinal("ID");
                int ordAppId = reader.GetOrdinal("AppId");
                int ordActive = reader.GetOrdinal("Active");
                int ordText = reader.GetOrdinal("Text");
                int ordSortIndex = reader.GetOrdinal("SortIndex");

                if (!reader.IsDBNull(ordId))
                    id = reader.GetInt32(ordId);
                if (!reader.IsDBNull(ordAppId))
                    appId = reader.GetInt32(ordAppId);
                if (!reader.IsDBNull(ordActive))
                    active = reader.GetBoolean(ordActive);
                if (!reader.IsDBNull(ordText))
                    text = reader.GetString(ordText);
                if (!reader.IsDBNull(ordSortIndex))
                    sortIndex = reader.GetInt32(ordSortIndex);

                daten.Add(new Tipps(id, appId, active, text, sortIndex));
            }

            return daten;
        }
        finally
        {
            // Closes and disposes the reader even when a conversion throws, so the reader belongs
            // to this method once it has been passed in.
            reader.Close();
            reader.Dispose();
        }
    }

    public IEnumerable<MySqlParameter> DeleteParameter()
    {
        // Binds @Id from _id, which is 0 unless the TippsSql(int) constructor was used.
        List<MySqlParameter> parameter = new List<MySqlParameter>
        {
            new("Id", _id)
        };

        return parameter;
    }

    public string DeleteQuery()
    {
        return "DELETE FROM " + TABLE_NAME + " \r\n" +
               "WHERE ID LIKE @Id \r\n";
    }

    public string RowCountQuery()
    {
        return "SELECT COUNT(ID) FROM " + TABLE_NAME + "\r\n";
    }

    public IEnumerable<MySqlParameter> GetParameter()
    {
        List<MySqlParameter> parameter = new List<MySqlParameter>
        {
            new("Id", _id),
            new("AppId", _appId),
        };

        return parameter;
    }

    public string GetQuery()
    {
        // Example: new TippsSql(QueryType.Filter, 3) yields WHERE AppId LIKE @AppId with @AppId =
        // 3, ordered by SortIndex, and new TippsSql(5) yields the row whose ID matches 5.
        return _queryType switch
        {
            QueryType.Id =>
                "SELECT ID, AppId, Active, Text, SortIndex" + "\r\n" +
                "FROM " + TABLE_NAME + "\r\n" +
                "WHERE ID LIKE @Id " + "\r\n",
            QueryType.Filter =>
                "SELECT ID, AppId, Active, Text, SortIndex" + "\r\n" +
                "FROM " + TABLE_NAME + "\r\n" +
                "WHERE AppId LIKE @AppId " + "\r\n" +
                "ORDER BY SortIndex" + "\r\n",
            _ =>
                "SELECT ID, AppId, Active, Text, SortIndex" + "\r\n" +
                "FROM " + TABLE_NAME + "\r\n" +
                "ORDER BY SortIndex" + "\r\n"
        };
    }

    public DatabaseReadMethod<Tipps> GetReader()
    {
        return ReadData;
    }

    public IEnumerable<MySqlParameter> InsertParameter(Tipps data)
    {
        // ID is left out so that AUTO_INCREMENT assigns it.
        List<MySqlParameter> parameter = new List<MySqlParameter>
        {
            new(nameof(data.AppId), data.AppId),
            new(nameof(data.Active), data.Active),
            new(nameof(data.Text), data.Text),
            new(nameof(data.SortIndex), data.SortIndex)
        };

        return parameter;
    }

    public string InsertQuery()
    {
        return "INSERT INTO " + "\r\n" +
               TABLE_NAME + "(AppId, Active, Text, SortIndex) " + "\r\n" +
               "VALUES(@AppId, @Active, @Text, @SortIndex) " + "\r\n";
    }

    public IEnumerable<MySqlParameter> UpdateParameter(Tipps data)
    {
        // Id is bound only for the WHERE clause; every other column is overwritten with the
        // object's values.
        List<MySqlParameter> parameter = new List<MySqlParameter>
        {
            new (nameof(data.Id), data.Id),
            new(nameof(data.AppId), data.AppId),
            new(nameof(data.Active), data.Active),
            new(nameof(data.Text), data.Text),
            new(nameof(data.SortIndex), data.SortIndex)
        };

        return parameter;
    }

    public string UpdateQuery()
    {
        return "UPDATE " + TABLE_NAME + " " + "\r\n" +
               "SET AppId = @AppId, " + "\r\n" +
               "Active = @Active, " + "\r\n" +
               "Text = @Text, " + "\r\n" +
               "SortIndex = @SortIndex " + "\r\n" +
               "WHERE ID LIKE @Id " + "\r\n";
    }

    public string CreateTableQuery()
    {
        // ID starts without a key or AUTO_INCREMENT; AlterTableQuery and then
        // AlterTableAutoIncQuery add them.
        return "CREATE TABLE `tipps` ( " + "\r\n" +
               "`ID` int(11) NOT NULL, " + "\r\n" +
               "`AppId` int(11) NOT NULL, " + "\r\n" +
               "`Active` tinyint(1) NOT NULL, " + "\r\n" +
               "`Text` text COLLATE utf8mb4_unicode_ci NOT NULL, " + "\r\n" +
               "`SortIndex` int(11) NOT NULL " + "\r\n" +
               ") ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci; " + "\r\n";
    }

    public string AlterTableQuery()
    {
        return "ALTER TABLE `tipps` ADD PRIMARY KEY(`ID`); " + "\r\n";
    }

    public string AlterTableAutoIncQuery()
    {
        return "ALTER TABLE `tipps` MODIFY `ID` int(11) NOT NULL AUTO_INCREMENT; " + "\r\n";
    }

    public string TruncateQuery()
    {
        // Throws NotImplementedException, like TruncateParameter and InsertIntoQuery.
        throw new NotImplementedException();
    }

    public IEnumerable<MySqlParameter> TruncateParameter()
    {
        throw new NotImplementedException();
    }

    public string InsertIntoQuery()
    {
        // Throws, so CreateTable must be called with insert false for this type.
        throw new NotImplementedException();
    }
}
