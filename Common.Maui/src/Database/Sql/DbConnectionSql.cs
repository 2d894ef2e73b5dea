/*
 * Supplies the SQL text, parameter lists and row reader for the Connections table through
 * IDataSql<DbConnection>. The create, primary-key and auto-increment statements are meant to run
 * in that order, after which inserts can leave ID out and let the database assign it. Reads pair
 * GetQuery, which takes no parameters, with the delegate from GetReader, which turns each result
 * row into a DbConnection and closes the reader when done.
 */
using Common.Maui.Data;
using Common.Maui.Database.Noun;
using static Common.Maui.Database.Reader.MySqlDatabase;
using MySqlConnector;

namespace Common.Maui.Database.Sql;

public class DbConnectionSql : IDataSql<DbConnection>
{
    private const string TABLE_NAME = "Connections";

    public DbConnectionSql()
    { }

    /// <summary>
    /// Builds one DbConnection per row, finding columns by name so the SELECT column order does not
    /// matter. A NULL column keeps its default, so a row with a NULL ID yields Id -1 and NULL text
    /// yields an empty string. The finally block closes and disposes the reader whether the loop
    /// finishes or throws, so the caller must not use it afterwards.
    /// </summary>
    private List<DbConnection> ReadData(System.Data.IDataReader reader)
    {
        try
        {
            List<DbConnection> list = new List<DbConnection>();

            while (reader.Read())
            {
                int Id = -1;
                string Host = string.Empty;
                string Port = string.Empty;
                string Comment = string.Empty;

                int idIndex = reader.GetOrdinal("ID");
                int hostIndex = reader.GetOrdinal("Host");
                int portIndex = reader.GetOrdinal("Port");
                int commentIndex = reader.GetOrdinal("Comment");

                if (!reader.IsDBNull(idIndex)) { Id = reader.GetInt32(idIndex); }
                if (!reader.IsDBNull(hostIndex)) { Host = reader.GetString(hostIndex); }
                if (!reader.IsDBNull(portIndex)) { Port = reader.GetString(portIndex); }
                if (!reader.IsDBNull(commentIndex)) { Comment = reader.GetString(commentIndex); }

                list.Add(new DbConnection(Id, Host, Port, Comment));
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
        // COUNT over ID equals the number of rows because CreateTableQuery declares ID NOT NULL.
        return $@"SELECT COUNT({Column.ID}) FROM {TABLE_NAME}
";
    }

    public IEnumerable<MySqlParameter> GetParameter()
    {
        return new List<MySqlParameter>();
    }

    public string GetQuery()
    {
        return $@"SELECT {Column.ID}, {Column.Host}, {Column.Port}, {Column.Comment}
FROM {TABLE_NAME}
ORDER BY {Column.ID}
";
    }

    public DatabaseReadMethod<DbConnection> GetReader()
    {
        return ReadData;
    }

    /// <summary>
    /// ID is left out because the column becomes AUTO_INCREMENT. Each parameter name matches an @
    /// placeholder in InsertQuery, and MySqlConnector pairs names with or without the @ prefix.
    /// </summary>
    public IEnumerable<MySqlParameter> InsertParameter(DbConnection data)
    {
        return new List<MySqlParameter>()
        {
            new MySqlParameter($"{Column.Host}", data.Host),
            new MySqlParameter($"{Column.Port}", data.Port),
            new MySqlParameter($"{Column.Comment}", data.Comment),
        };
    }

    public string InsertQuery()
    {
        return $@"INSERT INTO 
{TABLE_NAME}({Column.Host}, {Column.Port}, {Column.Comment}) 
VALUES(@{Column.Host}, @{Column.Port}, @{Column.Comment}) 
";
    }

    public string CreateTableQuery()
    {
        return @$"CREATE TABLE `{TABLE_NAME}` ( 
`ID` int(11) NOT NULL, 
`Host` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, 
`Port` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, 
`Comment` tinytext COLLATE utf8mb4_unicode_ci NOT NULL 
) ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci; 
";
    }

    public string AlterTableQuery()
    {
        return @$"ALTER TABLE `{TABLE_NAME}` ADD PRIMARY KEY(`ID`); 
";
    }

    /// <summary>
    /// MySQL only accepts AUTO_INCREMENT on a key column, so this must run after AlterTableQuery
    /// has added the primary key.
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

    public IEnumerable<MySqlParameter> UpdateParameter(DbConnection data)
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
