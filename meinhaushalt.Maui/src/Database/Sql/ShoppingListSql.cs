/*
 * Supplies MySQL statements, matching named parameters and a row mapper for the ShoppingList table
 * through IDataSql<ShoppingListItem>. The constructor used fixes _queryType, which decides which
 * SELECT GetQuery returns. The id or done flag given to the constructor feeds GetParameter and
 * DeleteParameter, while the insert and update parameters come from the item passed in. Every
 * @name in a query text needs a parameter of the same name, so the two must be changed together.
 * The table is set up in three steps: CreateTableQuery, then AlterTableQuery for the primary key,
 * then AlterTableAutoIncQuery, because MySQL accepts AUTO_INCREMENT only on a column that is
 * already a key.
 */
using System.Data;
using static Common.Maui.Database.Reader.MySqlDatabase;
using Common.Maui.Database.Sql;
using meinhaushalt.Maui.Data;
using meinhaushalt.Maui.Database.Enums;
using MySqlConnector;

namespace meinhaushalt.Maui.Database.Sql;

public class ShoppingListSql : IDataSql<ShoppingListItem>
{
    #region Const and Readonly Fields

    private const string TABLE_NAME = "ShoppingList";

    /// <summary>
    /// Set only by the int constructor; with the other constructors it keeps its default of 0, and
    /// that is what Id binds to.
    /// </summary>
    private readonly int _id;

    private readonly bool _done;

    #endregion

    #region Fields

    /// <summary>
    /// Assigned exactly once, by whichever constructor runs, and read only by GetQuery.
    /// </summary>
    private readonly QueryType _queryType;

    #endregion

    #region Constructors

    /// <summary> The default constructor. </summary>
    public ShoppingListSql()
    {
        _queryType = QueryType.Default;
    }

    /// <summary> The detailed constructor. </summary>
    public ShoppingListSql(int id)
    {
        _queryType = QueryType.Id;
        _id = id;
    }

    /// <summary> Search-constructor, filter by done flag. </summary>
    public ShoppingListSql(bool done)
    {
        _queryType = QueryType.Filter;
        _done = done;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Called once per query with the open reader, it turns each row into one item. Columns are
    /// found by name, so the SELECT may list them in any order but must name them ID, Name, Store,
    /// Done and CreatedStamp. A NULL column keeps its default: -1 for the id, an empty string for
    /// text, false for Done and DateTime.MinValue for the stamp. The finally block closes and
    /// disposes the reader even when mapping throws, so the caller must not use it afterwards.
    /// </summary>
    private List<ShoppingListItem> ReadData(IDataReader reader)
    {
        try
        {
            List<ShoppingListItem> retList = new List<ShoppingListItem>();

            while (reader.Read())
            {
                int idValue = -1;
                string nameValue = string.Empty;
                string storeValue = string.Empty;
                bool doneValue = false;
                DateTime createdStampValue = DateTime.MinValue;

                int idOrdinal = reader.GetOrdinal("ID");
                int nameOrdinal = reader.GetOrdinal("Name");
                int storeOrdinal = reader.GetOrdinal("Store");
                int doneOrdinal = reader.GetOrdinal("Done");
                int createdStampOrdinal = reader.GetOrdinal("CreatedStamp");

                if (!reader.IsDBNull(idOrdinal))
                {
                    idValue = reader.GetInt32(idOrdinal);
                }

                if (!reader.IsDBNull(nameOrdinal))
                {
                    nameValue = reader.GetString(nameOrdinal);
                }

                if (!reader.IsDBNull(storeOrdinal))
                {
                    storeValue = reader.GetString(storeOrdinal);
                }

                if (!reader.IsDBNull(doneOrdinal))
                {
                    // Done is a tinyint(1) column, which GetBoolean reads as false for 0 and true
                    // otherwise.
                    doneValue = reader.GetBoolean(doneOrdinal);
                }

                if (!reader.IsDBNull(createdStampOrdinal))
                {
                    createdStampValue = reader.GetDateTime(createdStampOrdinal);
                }

                retList.Add(new ShoppingListItem(id: idValue, name: nameValue, store: storeValue, done: doneValue,
                    createdStamp: createdStampValue));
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
        // Removes the row whose ID matches @Id, which DeleteParameter binds to the constructor id.
        return $"DELETE FROM ShoppingList \r\nWHERE ID LIKE @Id \r\n";
    }

    public string RowCountQuery()
    {
        return "SELECT COUNT(ID) FROM ShoppingList\r\n";
    }

    public IEnumerable<MySqlParameter> GetParameter()
    {
        List<MySqlParameter> p = new List<MySqlParameter>
        {
            new MySqlParameter("Id", _id),
            new MySqlParameter("Done", _done),
        };
        return p;
    }

    public string GetQuery()
    {
        // Id returns at most the one matching row; Filter returns the items with the given done
        // state, newest first; any other type returns every item, newest first.
        switch (_queryType)
        {
            case QueryType.Id:
                return
                    $"SELECT ID, Name, Store, Done, CreatedStamp\r\nFROM ShoppingList\r\nWHERE ID LIKE @Id \r\n";
            case QueryType.Filter:
                return
                    $"SELECT ID, Name, Store, Done, CreatedStamp\r\nFROM ShoppingList\r\nWHERE Done LIKE @Done \r\nORDER BY CreatedStamp DESC\r\n";
            default:
                return $"SELECT ID, Name, Store, Done, CreatedStamp\r\nFROM ShoppingList\r\nORDER BY CreatedStamp DESC\r\n";
        }
    }

    public DatabaseReadMethod<ShoppingListItem> GetReader()
    {
        // The method group becomes the delegate that the database reader invokes with its open
        // data reader.
        return ReadData;
    }

    /// <summary>
    /// No Id parameter is sent, because the ID comes from the column's AUTO_INCREMENT.
    /// </summary>
    public IEnumerable<MySqlParameter> InsertParameter(ShoppingListItem data)
    {
        List<MySqlParameter> p = new List<MySqlParameter>
        {
            new MySqlParameter("Name", data.Name),
            new MySqlParameter("Store", data.Store),
            new MySqlParameter("Done", data.Done),
            new MySqlParameter("CreatedStamp", data.CreatedStamp),
        };
        return p;
    }

    public string InsertQuery()
    {
        return
            $"INSERT INTO \r\nShoppingList(Name, Store, Done, CreatedStamp) \r\nVALUES(@Name, @Store, @Done, @CreatedStamp) \r\n";
    }

    /// <summary>
    /// The row to update is chosen by data.Id, not by the constructor id, so an instance made with
    /// any constructor can run it.
    /// </summary>
    public IEnumerable<MySqlParameter> UpdateParameter(ShoppingListItem data)
    {
        List<MySqlParameter> p = new List<MySqlParameter>
        {
            new MySqlParameter("Id", data.Id),
            new MySqlParameter("Name", data.Name),
            new MySqlParameter("Store", data.Store),
            new MySqlParameter("Done", data.Done),
            new MySqlParameter("CreatedStamp", data.CreatedStamp),
        };
        return p;
    }

    public string UpdateQuery()
    {
        return
            $"UPDATE ShoppingList \r\nSET Name = @Name, \r\nStore = @Store, \r\nDone = @Done, \r\nCreatedStamp = @CreatedStamp \r\nWHERE ID LIKE @Id \r\n";
    }

    public string CreateTableQuery()
    {
        // The table is created without a key; AlterTableQuery and AlterTableAutoIncQuery add the
        // primary key and the auto-numbering afterwards.
        return
            $"CREATE TABLE `ShoppingList` ( \r\n`ID` int(11) NOT NULL, \r\n`Name` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, \r\n`Store` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, \r\n`Done` tinyint(1) NOT NULL, \r\n`CreatedStamp` datetime NOT NULL \r\n) ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci; \r\n";
    }

    public string AlterTableQuery()
    {
        return $"ALTER TABLE `ShoppingList` ADD PRIMARY KEY(`ID`); \r\n";
    }

    public string AlterTableAutoIncQuery()
    {
        return $"ALTER TABLE `ShoppingList` MODIFY `ID` int(11) NOT NULL AUTO_INCREMENT; \r\n";
    }

    /// <summary>
    /// Truncation is not offered for this table; calling it throws NotSupportedException.
    /// </summary>
    public string TruncateQuery()
    {
        throw new NotSupportedException();
    }

    public IEnumerable<MySqlParameter> TruncateParameter()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// No seed rows exist for this table, so this throws NotSupportedException.
    /// </summary>
    public string InsertIntoQuery()
    {
        throw new NotSupportedException();
    }

    #endregion
}
