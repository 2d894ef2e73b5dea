/*
 * Supplies the SQL, parameters and row reader for UnitData rows in the Units table, where each
 * unit has a name and an abbreviation. The select returns every unit ordered by Name and takes no
 * parameters. _id is set only by UnitDataSql(int) and is bound only by the delete, while updates
 * take the id from the UnitData object. Besides the create, primary-key and auto-increment
 * statements, InsertIntoQuery supplies eight seed units with fixed IDs for CreateTable's insert
 * step.
 */
using System.Data;
using Common.Maui.Data;
using static Common.Maui.Database.Reader.MySqlDatabase;
using MySqlConnector;

namespace Common.Maui.Database.Sql;

public class UnitDataSql : IDataSql<UnitData>
{
    private const string TABLE_NAME = "Units";
    /// <summary>
    /// 0 unless the id constructor was used; only DeleteParameter reads it.
    /// </summary>
    private readonly int _id;

    public UnitDataSql()
    {
    }

    public UnitDataSql(int id)
    {
        _id = id;
    }

    /// <summary>
    /// Maps each row to a UnitData; NULL columns fall back to -1 for ID and to empty strings for
    /// Name and Abbr. The finally block closes and disposes the reader whether the loop succeeds or
    /// throws.
    /// </summary>
    private List<UnitData> ReadData(IDataReader reader)
    {
        try
        {
            List<UnitData> daten = new List<UnitData>();

            while (reader.Read())
            {
                int id = -1;
                string name = string.Empty;
                string abbr = string.Empty;

                int ordId = reader.GetOrdinal("ID");
                int ordName = reader.GetOrdinal("Name");
                int ordAbbr = reader.GetOrdinal("Abbr");

                if (!reader.IsDBNull(ordId))
                    id = reader.GetInt32(ordId);
                if (!reader.IsDBNull(ordName))
                    name = reader.GetString(ordName);
                if (!reader.IsDBNull(ordAbbr))
                    abbr = reader.GetString(ordAbbr);

                daten.Add(new UnitData(id, name, abbr));
            }

            return daten;
        }
        finally
        {
            reader.Close();
            reader.Dispose();
        }
    }

    public IEnumerable<MySqlParameter> DeleteParameter()
    {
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
        // Empty because GetQuery has no placeholders.
        List<MySqlParameter> parameter = new List<MySqlParameter>();
        return parameter;
    }

    public string GetQuery()
    {
        return
            "SELECT ID, Name, Abbr" + "\r\n" +
            "FROM " + TABLE_NAME + "\r\n" +
            "ORDER BY Name" + "\r\n";
    }

    public DatabaseReadMethod<UnitData> GetReader()
    {
        return ReadData;
    }

    public IEnumerable<MySqlParameter> InsertParameter(UnitData data)
    {
        // The parameter names come from nameof on UnitData properties and must equal @Name and
        // @Abbr; ID is left to AUTO_INCREMENT.
        List<MySqlParameter> parameter = new List<MySqlParameter>
        {
            new(nameof(data.Name), data.Name),
            new(nameof(data.Abbr), data.Abbr)
        };

        return parameter;
    }

    public string InsertQuery()
    {
        return "INSERT INTO " + "\r\n" +
               TABLE_NAME + "(Name, Abbr) " + "\r\n" +
               "VALUES(@Name, @Abbr) " + "\r\n";
    }

    public IEnumerable<MySqlParameter> UpdateParameter(UnitData data)
    {
        // Id is bound only for the WHERE clause.
        List<MySqlParameter> parameter = new List<MySqlParameter>
        {
            new (nameof(data.Id), data.Id),
            new(nameof(data.Name), data.Name),
            new(nameof(data.Abbr), data.Abbr)
        };

        return parameter;
    }

    public string UpdateQuery()
    {
        return "UPDATE " + TABLE_NAME + " " + "\r\n" +
               "SET Name = @Name, " + "\r\n" +
               "Abbr = @Abbr " + "\r\n" +
               "WHERE ID LIKE @Id " + "\r\n";
    }

    public string CreateTableQuery()
    {
        // Name and Abbr are tinytext, which holds at most 255 bytes each, so fewer characters fit
        // when they are multi-byte in utf8mb4.
        return "CREATE TABLE `Units` ( " + "\r\n" +
               "`ID` int(11) NOT NULL, " + "\r\n" +
               "`Name` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, " + "\r\n" +
               "`Abbr` tinytext COLLATE utf8mb4_unicode_ci NOT NULL " + "\r\n" +
               ") ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci; " + "\r\n";
    }

    public string AlterTableQuery()
    {
        return "ALTER TABLE `Units` ADD PRIMARY KEY(`ID`); " + "\r\n";
    }

    public string AlterTableAutoIncQuery()
    {
        return "ALTER TABLE `Units` MODIFY `ID` int(11) NOT NULL AUTO_INCREMENT; " + "\r\n";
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
        // Inserts fixed IDs 1 to 8 after the auto-increment step, so on an empty table the next
        // generated ID is 9; running it a second time fails on duplicate primary keys.
        return "INSERT INTO `Units` (`ID`, `Name`, `Abbr`) VALUES \r\n" +
               "(1, 'Stück', 'Stk.'), \r\n" +
               "(2, 'Kilogramm', 'kg'), \r\n" +
               "(3, 'Gramm', 'g'), \r\n" +
               "(4, 'Liter', 'l'), \r\n" +
               "(5, 'Flaschen', 'Fl.'), \r\n" +
               "(6, 'Deziliter', 'dl'), \r\n" +
               "(7, 'Gläser', 'Gl.'), \r\n" +
               "(8, 'Packungen', 'Pack'); ";
    }
}
