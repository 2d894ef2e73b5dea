/*
 * Supplies MySQL statements, named parameters and a row mapper for the StorageList table through
 * IDataSql<StorageListItem>. On reads it LEFT JOINs StoragePlaces and Units, so each item carries
 * its place name, place color and unit name next to the stored ids. On writes only those ids are
 * stored. The constructor used fixes _queryType, which selects a single-row lookup by id, a
 * barcode search or a full listing. The constructor id and barcode feed GetParameter and
 * DeleteParameter, while insert and update take their values from the item passed in. The table is
 * set up in three steps: create it, add the primary key, then make ID auto-increment, since MySQL
 * requires the key first.
 */
using System.Data;
using static Common.Maui.Database.Reader.MySqlDatabase;
using Common.Maui.Database.Sql;
using meinhaushalt.Maui.Data;
using meinhaushalt.Maui.Database.Enums;
using MySqlConnector;

namespace meinhaushalt.Maui.Database.Sql;

public class StorageListItemSql : IDataSql<StorageListItem>
{
    #region Const and Readonly Fields

    private const string TABLE_NAME = "StorageList";

    /// <summary>
    /// Set only by the int constructor; it stays 0 otherwise, and that is what Id binds to.
    /// </summary>
    private readonly int _id;

    /// <summary>
    /// Set only by the string constructor; otherwise it is null, and the Barcode parameter is bound
    /// to that null.
    /// </summary>
    private readonly string _barcode;

    #endregion

    #region Fields

    private readonly QueryType _queryType;

    #endregion

    #region Constructors

    /// <summary> The default constructor. </summary>
    public StorageListItemSql()
    {
        _queryType = QueryType.Default;
    }

    /// <summary> The detailed constructor. </summary>
    public StorageListItemSql(int id)
    {
        _queryType = QueryType.Id;
        _id = id;
    }

    /// <summary> Search-constructor, filter by barcode. </summary>
    public StorageListItemSql(string barcode)
    {
        // The barcode is compared with LIKE, so % and _ in the value act as wildcards, and the
        // table's utf8mb4_unicode_ci collation makes the match case-insensitive.
        _queryType = QueryType.Filter;
        _barcode = barcode;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Maps each joined row to one StorageListItem, closing and disposing the reader in the finally
    /// block whether mapping succeeds or throws. If an item points to a place or unit that no
    /// longer exists, the LEFT JOIN still returns the row, but StoragePlaceName, StoragePlaceColor
    /// and UnitName come back NULL and stay empty strings, while StoragePlaceId and UnitId keep the
    /// stored ids. Any NULL id or number becomes -1, and a NULL stamp becomes DateTime.MinValue.
    /// </summary>
    private List<StorageListItem> ReadData(IDataReader reader)
    {
        try
        {
            List<StorageListItem> retList = new List<StorageListItem>();

            while (reader.Read())
            {
                int idValue = -1;
                string nameValue = string.Empty;
                int storagePlaceIdValue = -1;
                string storagePlaceNameValue = string.Empty;
                string storagePlaceColorValue = string.Empty;
                int unitIdValue = -1;
                string unitNameValue = string.Empty;
                // CountValue and WarnValue are decimal(10,2) columns, read below with GetDouble.
                double countValueValue = -1;
                double warnValueValue = -1;
                string barcodeValue = string.Empty;
                DateTime updateStampValue = DateTime.MinValue;

                // These names must match the column names and aliases the SELECT returns;
                // StoragePlaceName, StoragePlaceColor and UnitName exist only as the AS aliases in
                // GetQuery.
                int idOrdinal = reader.GetOrdinal("ID");
                int nameOrdinal = reader.GetOrdinal("Name");
                int storagePlaceIdOrdinal = reader.GetOrdinal("StoragePlaceId");
                int storagePlaceNameOrdinal = reader.GetOrdinal("StoragePlaceName");
                int storagePlaceColorOrdinal = reader.GetOrdinal("StoragePlaceColor");
                int unitIdOrdinal = reader.GetOrdinal("UnitId");
                int unitNameOrdinal = reader.GetOrdinal("UnitName");
                int countValueOrdinal = reader.GetOrdinal("CountValue");
                int warnValueOrdinal = reader.GetOrdinal("WarnValue");
                int barcodeOrdinal = reader.GetOrdinal("Barcode");
                int updateStampOrdinal = reader.GetOrdinal("UpdateStamp");

                if (!reader.IsDBNull(idOrdinal))
                {
                    idValue = reader.GetInt32(idOrdinal);
                }

                if (!reader.IsDBNull(nameOrdinal))
                {
                    nameValue = reader.GetString(nameOrdinal);
                }

                if (!reader.IsDBNull(storagePlaceIdOrdinal))
                {
                    storagePlaceIdValue = reader.GetInt32(storagePlaceIdOrdinal);
                }

                if (!reader.IsDBNull(storagePlaceNameOrdinal))
                {
                    storagePlaceNameValue = reader.GetString(storagePlaceNameOrdinal);
                }

                if (!reader.IsDBNull(storagePlaceColorOrdinal))
                {
                    storagePlaceColorValue = reader.GetString(storagePlaceColorOrdinal);
                }

                if (!reader.IsDBNull(unitIdOrdinal))
                {
                    unitIdValue = reader.GetInt32(unitIdOrdinal);
                }

                if (!reader.IsDBNull(unitNameOrdinal))
                {
                    unitNameValue = reader.GetString(unitNameOrdinal);
                }

                if (!reader.IsDBNull(countValueOrdinal))
                {
                    countValueValue = reader.GetDouble(countValueOrdinal);
                }

                if (!reader.IsDBNull(warnValueOrdinal))
                {
                    warnValueValue = reader.GetDouble(warnValueOrdinal);
                }

                if (!reader.IsDBNull(barcodeOrdinal))
                {
                    barcodeValue = reader.GetString(barcodeOrdinal);
                }

                if (!reader.IsDBNull(updateStampOrdinal))
                {
                    updateStampValue = reader.GetDateTime(updateStampOrdinal);
                }

                // Each result row yields one item, including the display fields taken from the
                // joined tables.
                retList.Add(new StorageListItem(id: idValue, name: nameValue, storagePlaceId: storagePlaceIdValue,
                    storagePlaceName: storagePlaceNameValue, storagePlaceColor: storagePlaceColorValue,
                    unitId: unitIdValue, unitName: unitNameValue, countValue: countValueValue,
                    warnValue: warnValueValue, barcode: barcodeValue, updateStamp: updateStampValue));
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
        // Deletes only the StorageList row, leaving the referenced storage place and unit
        // untouched.
        return $"DELETE FROM StorageList \r\nWHERE ID LIKE @Id \r\n";
    }

    public string RowCountQuery()
    {
        return "SELECT COUNT(ID) FROM StorageList\r\n";
    }

    public IEnumerable<MySqlParameter> GetParameter()
    {
        List<MySqlParameter> p = new List<MySqlParameter>
        {
            new MySqlParameter("Id", _id),
            new MySqlParameter("Barcode", _barcode),
        };
        return p;
    }

    public string GetQuery()
    {
        // ID and Name are qualified with StorageList because StoragePlaces and Units have ID and
        // Name columns too; without that, MySQL rejects the query as ambiguous.
        switch (_queryType)
        {
            case QueryType.Id:
                return
                    $"SELECT StorageList.ID, StorageList.Name, StoragePlaceId, StoragePlaces.Name AS StoragePlaceName, StoragePlaces.Color AS StoragePlaceColor, UnitId, Units.Name AS UnitName, CountValue, WarnValue, Barcode, UpdateStamp\r\nFROM StorageList\r\nLEFT JOIN StoragePlaces ON StorageList.StoragePlaceId=StoragePlaces.ID\r\nLEFT JOIN Units ON StorageList.UnitId=Units.ID\r\nWHERE StorageList.ID LIKE @Id \r\n";
            // Returns every item whose barcode matches @Barcode, in ascending ID order; several
            // items may share one barcode.
            case QueryType.Filter:
                return
                    $"SELECT StorageList.ID, StorageList.Name, StoragePlaceId, StoragePlaces.Name AS StoragePlaceName, StoragePlaces.Color AS StoragePlaceColor, UnitId, Units.Name AS UnitName, CountValue, WarnValue, Barcode, UpdateStamp\r\nFROM StorageList\r\nLEFT JOIN StoragePlaces ON StorageList.StoragePlaceId=StoragePlaces.ID\r\nLEFT JOIN Units ON StorageList.UnitId=Units.ID\r\nWHERE Barcode LIKE @Barcode \r\nORDER BY ID\r\n";
            // Returns every item, in ascending ID order.
            default:
                return $"SELECT StorageList.ID, StorageList.Name, StoragePlaceId, StoragePlaces.Name AS StoragePlaceName, StoragePlaces.Color AS StoragePlaceColor, UnitId, Units.Name AS UnitName, CountValue, WarnValue, Barcode, UpdateStamp\r\nFROM StorageList\r\nLEFT JOIN StoragePlaces ON StorageList.StoragePlaceId=StoragePlaces.ID\r\nLEFT JOIN Units ON StorageList.UnitId=Units.ID\r\nORDER BY ID\r\n";
        }
    }

    public DatabaseReadMethod<StorageListItem> GetReader()
    {
        return ReadData;
    }

    /// <summary>
    /// Only the place and unit ids are written; the name and color fields of the item are filled
    /// from the joins on the next read, so setting them here has no effect on the database.
    /// </summary>
    public IEnumerable<MySqlParameter> InsertParameter(StorageListItem data)
    {
        List<MySqlParameter> p = new List<MySqlParameter>
        {
            new MySqlParameter("Name", data.Name),
            new MySqlParameter("StoragePlaceId", data.StoragePlaceId),
            new MySqlParameter("UnitId", data.UnitId),
            new MySqlParameter("CountValue", data.CountValue),
            new MySqlParameter("WarnValue", data.WarnValue),
            new MySqlParameter("Barcode", data.Barcode),
            new MySqlParameter("UpdateStamp", data.UpdateStamp),
        };
        return p;
    }

    public string InsertQuery()
    {
        return
            $"INSERT INTO \r\nStorageList(Name, StoragePlaceId, UnitId, CountValue, WarnValue, Barcode, UpdateStamp) \r\nVALUES(@Name, @StoragePlaceId, @UnitId, @CountValue, @WarnValue, @Barcode, @UpdateStamp) \r\n";
    }

    /// <summary>
    /// The row to update is chosen by data.Id, and every column is overwritten, so the item must
    /// carry all current values.
    /// </summary>
    public IEnumerable<MySqlParameter> UpdateParameter(StorageListItem data)
    {
        List<MySqlParameter> p = new List<MySqlParameter>
        {
            new MySqlParameter("Id", data.Id),
            new MySqlParameter("Name", data.Name),
            new MySqlParameter("StoragePlaceId", data.StoragePlaceId),
            new MySqlParameter("UnitId", data.UnitId),
            new MySqlParameter("CountValue", data.CountValue),
            new MySqlParameter("WarnValue", data.WarnValue),
            new MySqlParameter("Barcode", data.Barcode),
            new MySqlParameter("UpdateStamp", data.UpdateStamp),
        };
        return p;
    }

    public string UpdateQuery()
    {
        return
            $"UPDATE StorageList \r\nSET Name = @Name, \r\nStoragePlaceId = @StoragePlaceId, \r\nUnitId = @UnitId, \r\nCountValue = @CountValue, \r\nWarnValue = @WarnValue, \r\nBarcode = @Barcode, \r\nUpdateStamp = @UpdateStamp \r\nWHERE ID LIKE @Id \r\n";
    }

    public string CreateTableQuery()
    {
        // CountValue and WarnValue hold two decimals and up to eight digits before the point, so a
        // count of 2.346 is stored as 2.35.
        return
            $"CREATE TABLE `StorageList` ( \r\n`ID` int(11) NOT NULL, \r\n`Name` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, \r\n`StoragePlaceId` int(11) NOT NULL, \r\n`UnitId` int(11) NOT NULL, \r\n`CountValue` decimal(10, 2) NOT NULL, \r\n`WarnValue` decimal(10, 2) NOT NULL, \r\n`Barcode` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, \r\n`UpdateStamp` datetime NOT NULL \r\n) ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci; \r\n";
    }

    public string AlterTableQuery()
    {
        return $"ALTER TABLE `StorageList` ADD PRIMARY KEY(`ID`); \r\n";
    }

    public string AlterTableAutoIncQuery()
    {
        return $"ALTER TABLE `StorageList` MODIFY `ID` int(11) NOT NULL AUTO_INCREMENT; \r\n";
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
