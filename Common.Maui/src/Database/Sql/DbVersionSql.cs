/*
 * Supplies SQL and a row reader for the DatabaseVersion table, where each row holds a version
 * number and a comment. Reads return rows with the highest DbVersion first, so the first list
 * element is the largest version recorded. Inserts leave ID to AUTO_INCREMENT, which needs the
 * setup statements run in create, primary key, auto-increment order.
 */
using Common.Maui.Data;
using Common.Maui.Database.Noun;
using static Common.Maui.Database.Reader.MySqlDatabase;
using MySqlConnector;

namespace Common.Maui.Database.Sql;

public class DbVersionSql : IDataSql<DbVersion>
{
    private const string TABLE_NAME = "DatabaseVersion";

    public DbVersionSql()
    { }

    /// <summary>
    /// Maps each row by column name into a DbVersion. NULL leaves ID at -1, DbVersion at 0 and
    /// Comment empty. The reader is closed and disposed in finally, even on error.
    /// </summary>
    private List<DbVersion> ReadData(System.Data.IDataReader reader)
    {
        try
        {
            List<DbVersion> list = new List<DbVersion>();

            while (reader.Read())
            {
                int Id = -1;
                int dbVersion = 0;
                string Comment = string.Empty;

                int idIndex = reader.GetOrdinal("ID");
                int dbVersionIndex = reader.GetOrdinal("DbVersion");
                int commentIndex = reader.GetOrdinal("Comment");

                if (!reader.IsDBNull(idIndex)) { Id = reader.GetInt32(idIndex); }
                if (!reader.IsDBNull(dbVersionIndex)) { dbVersion = reader.GetInt32(dbVersionIndex); }
                if (!reader.IsDBNull(commentIndex)) { Comment = reader.GetString(commentIndex); }

                list.Add(new DbVersion(Id, dbVersion, Comment));
            }

            return list;
        }
        finally
        {
            reader.Close();
            reader.Dispose();
        }
    }

    public string RowCountQuery()
    {
        return $@"SELECT COUNT({Column.ID}) FROM {TABLE_NAME}
";
    }

    public IEnumerable<MySqlParameter> GetParameter()
    {
        return new List<MySqlParameter>();
    }

    public string GetQuery()
    {
        // DbVersion is written literally rather than through Column. InsertParameter, InsertQuery,
        // ReadData and CreateTableQuery use the same literal, so a rename must change all of them
        // together.
        return $@"SELECT {Column.ID}, DbVersion, {Column.Comment}
FROM {TABLE_NAME}
ORDER BY DbVersion DESC
";
    }

    public DatabaseReadMethod<DbVersion> GetReader()
    {
        return ReadData;
    }

    public IEnumerable<MySqlParameter> InsertParameter(DbVersion data)
    {
        return new List<MySqlParameter>()
        {
            new MySqlParameter("DbVersion", data.Version),
            new MySqlParameter($"{Column.Comment}", data.Comment),
        };
    }

    public string InsertQuery()
    {
        return $@"INSERT INTO 
{TABLE_NAME}(DbVersion, {Column.Comment}) 
VALUES(@DbVersion, @{Column.Comment}) 
";
    }

    /// <summary>
    /// Comment is text rather than tinytext as in the other tables: MySQL tinytext holds up to 255
    /// bytes, while text holds up to 65,535.
    /// </summary>
    public string CreateTableQuery()
    {
        return @$"CREATE TABLE `{TABLE_NAME}` ( 
`ID` int(11) NOT NULL, 
`DbVersion` int(11) NOT NULL, 
`Comment` text COLLATE utf8mb4_unicode_ci NOT NULL 
) ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci; 
";
    }

    public string AlterTableQuery()
    {
        return @$"ALTER TABLE `{TABLE_NAME}` ADD PRIMARY KEY(`ID`); 
";
    }

    /// <summary>
    /// Must follow AlterTableQuery, since MySQL only allows AUTO_INCREMENT on a key column.
    /// </summary>
    public string AlterTableAutoIncQuery()
    {
        return @$"ALTER TABLE `{TABLE_NAME}` MODIFY `ID` int(11) NOT NULL AUTO_INCREMENT; 
";
    }

    public string UpdateQuery()
    {
        throw new NotImplementedException();
    }

    public IEnumerable<MySqlParameter> UpdateParameter(DbVersion data)
    {
        throw new NotImplementedException();
    }

    public string DeleteQuery()
    {
        throw new NotImplementedException();
    }

    public IEnumerable<MySqlParameter> DeleteParameter()
    {
        throw new NotImplementedException();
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
