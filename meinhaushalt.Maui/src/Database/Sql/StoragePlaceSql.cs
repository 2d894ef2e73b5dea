/*
 * Supplies MySQL statements, named parameters and a row mapper for the StoragePlaces table through
 * IDataSql<StoragePlace>, where each place has only an id, a name and a color string. The default
 * constructor lists all places by name, and the int constructor selects one place and sets the id
 * used for deletion. Insert and update take their values from the place passed in. Unlike the
 * other list tables, this one offers seed rows through InsertIntoQuery. The table is set up by
 * creating it, then adding the primary key, then making ID auto-increment.
 */
using System.Data;
using static Common.Maui.Database.Reader.MySqlDatabase;
using Common.Maui.Database.Sql;
using meinhaushalt.Maui.Data;
using meinhaushalt.Maui.Database.Enums;
using MySqlConnector;

namespace meinhaushalt.Maui.Database.Sql;

public class StoragePlaceSql : IDataSql<StoragePlace>
{
    #region Const and Readonly Fields

    private const string TABLE_NAME = "StoragePlaces";

    private readonly int _id;

    #endregion

    #region Fields

    private readonly QueryType _queryType;

    #endregion

    #region Constructors

    /// <summary> The default constructor. </summary>
    public StoragePlaceSql()
    {
        _queryType = QueryType.Default;
    }

    /// <summary> The detailed constructor. </summary>
    public StoragePlaceSql(int id)
    {
        _queryType = QueryType.Id;
        _id = id;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Turns each row into a StoragePlace, looking columns up by the names ID, Name and Color. A
    /// NULL id becomes -1 and NULL text becomes an empty string. The reader is closed and disposed
    /// in the finally block even if mapping throws.
    /// </summary>
    private List<StoragePlace> ReadData(IDataReader reader)
    {
        try
        {
            List<StoragePlace> retList = new List<StoragePlace>();

            while (reader.Read())
            {
                int idValue = -1;
                string nameValue = string.Empty;
                string colorValue = string.Empty;

                int idOrdinal = reader.GetOrdinal("ID");
                int nameOrdinal = reader.GetOrdinal("Name");
                int colorOrdinal = reader.GetOrdinal("Color");

                if (!reader.IsDBNull(idOrdinal))
                {
                    idValue = reader.GetInt32(idOrdinal);
                }

                if (!reader.IsDBNull(nameOrdinal))
                {
                    nameValue = reader.GetString(nameOrdinal);
                }

                if (!reader.IsDBNull(colorOrdinal))
                {
                    colorValue = reader.GetString(colorOrdinal);
                }

                retList.Add(new StoragePlace(id: idValue, name: nameValue, color: colorValue));
            }

            return retList;
        }
        finally
        {
            reader.Close();
            reader.Dispose();
        }
    }

    #endregion

    #region Public Methods

    public IEnumerable<MySqlParameter> DeleteParameter()
    {
        List<MySqlParameter> p = new List<MySqlParameter>
        {
            new MySqlParameter("Id", _id)
        };
        return p;
    }

    public string DeleteQuery()
    {
        return $"DELETE FROM StoragePlaces \r\nWHERE ID LIKE @Id \r\n";
    }

    public string RowCountQuery()
    {
        return "SELECT COUNT(ID) FROM StoragePlaces\r\n";
    }

    public IEnumerable<MySqlParameter> GetParameter()
    {
        List<MySqlParameter> p = new List<MySqlParameter>
        {
            new MySqlParameter("Id", _id)
        };
        return p;
    }

    public string GetQuery()
    {
        // Id returns at most the matching place; the default returns every place sorted by name
        // under the table's case-insensitive unicode collation.
        switch (_queryType)
        {
            case QueryType.Id:
                return $"SELECT ID, Name, Color\r\nFROM StoragePlaces\r\nWHERE ID LIKE @Id \r\n";
            default:
                return $"SELECT ID, Name, Color\r\nFROM StoragePlaces\r\nORDER BY Name\r\n";
        }
    }

    public DatabaseReadMethod<StoragePlace> GetReader()
    {
        return ReadData;
    }

    /// <summary>
    /// No Id is sent; the auto-increment column assigns it on insert.
    /// </summary>
    public IEnumerable<MySqlParameter> InsertParameter(StoragePlace data)
    {
        List<MySqlParameter> p = new List<MySqlParameter>
        {
            new MySqlParameter("Name", data.Name),
            new MySqlParameter("Color", data.Color),
        };
        return p;
    }

    public string InsertQuery()
    {
        return $"INSERT INTO \r\nStoragePlaces(Name, Color) \r\nVALUES(@Name, @Color) \r\n";
    }

    /// <summary>
    /// The row to update is chosen by data.Id, and both Name and Color are overwritten.
    /// </summary>
    public IEnumerable<MySqlParameter> UpdateParameter(StoragePlace data)
    {
        List<MySqlParameter> p = new List<MySqlParameter>
        {
            new MySqlParameter("Id", data.Id),
            new MySqlParameter("Name", data.Name),
            new MySqlParameter("Color", data.Color),
        };
        return p;
    }

    public string UpdateQuery()
    {
        return $"UPDATE StoragePlaces \r\nSET Name = @Name, \r\nColor = @Color \r\nWHERE ID LIKE @Id \r\n";
    }

    public string CreateTableQuery()
    {
        // Color is stored as free text, so whatever string the caller passes is saved without any
        // check on its format.
        return
            $"CREATE TABLE `StoragePlaces` ( \r\n`ID` int(11) NOT NULL, \r\n`Name` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, \r\n`Color` tinytext COLLATE utf8mb4_unicode_ci NOT NULL \r\n) ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci; \r\n";
    }

    public string AlterTableQuery()
    {
        return $"ALTER TABLE `StoragePlaces` ADD PRIMARY KEY(`ID`); \r\n";
    }

    public string AlterTableAutoIncQuery()
    {
        return $"ALTER TABLE `StoragePlaces` MODIFY `ID` int(11) NOT NULL AUTO_INCREMENT; \r\n";
    }

    public string TruncateQuery()
    {
        throw new NotSupportedException();
    }

    public IEnumerable<MySqlParameter> TruncateParameter()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Seeds four places with explicit IDs 1 to 4, after which MySQL continues auto-numbering at 5.
    /// Once the primary key exists, running this against a table that already holds those IDs fails
    /// with duplicate-key errors.
    /// </summary>
    public string InsertIntoQuery()
    {
        return
            $"INSERT INTO `StoragePlaces` (`ID`, `Name`, `Color`) VALUES \r\n(1, 'Küche', '#1ec22d'), \r\n(2, 'Kühlschrank', '#008ab3'), \r\n(3, 'Tiefkühler', '#16cfc1'), \r\n(4, 'Keller', '#efb93f'); ";
    }

    #endregion
}
