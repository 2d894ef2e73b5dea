/*
 * Supplies the MySQL text, parameters and row reader for the Apps table of DbApp entries. Reads
 * return all rows ordered by ID, and inserts add a name and comment while the database assigns ID.
 * Three schema queries build the table. The delete, update, truncate and insert-into members throw
 * NotSupportedException.
 */
using Common.Maui.Data;
using Common.Maui.Database.Reader;
using MySqlConnector;
using System.Data;

namespace Common.Maui.Database.Sql
{
    public class DbAppSql : IDataSql<DbApp>
    {
        private const string TABLE_NAME = "Apps";

        public DbAppSql()
        { }

        /// <summary>
        /// Maps each row to a DbApp, keeping -1 or an empty string for a NULL column; GetOrdinal
        /// throws if a column is missing. The finally block closes and disposes the reader even
        /// when mapping fails, so the reader cannot be used after this call.
        /// </summary>
        private List<DbApp> ReadData(IDataReader reader)
        {
            try
            {
                var dList = new List<DbApp>();

                while (reader.Read())
                {
                    var id = -1;
                    var name = string.Empty;
                    var comment = string.Empty;

                    int ordinal;

                    ordinal = reader.GetOrdinal("ID");
                    if (!reader.IsDBNull(ordinal))
                        id = reader.GetInt32(ordinal);

                    ordinal = reader.GetOrdinal("Name");
                    if (!reader.IsDBNull(ordinal))
                        name = reader.GetString(ordinal);

                    ordinal = reader.GetOrdinal("Comment");
                    if (!reader.IsDBNull(ordinal))
                        comment = reader.GetString(ordinal);

                    dList.Add(new DbApp(id, name, comment));
                }

                return dList;
            }
            finally
            {
                reader.Close();
                reader.Dispose();
            }
        }

        public IEnumerable<MySqlParameter> DeleteParameter() =>
            throw new NotSupportedException();

        public string DeleteQuery() =>
            throw new NotSupportedException();

        /// <summary>
        /// Counts non-null ID values. Once AlterTableQuery has made ID the primary key, this equals
        /// the number of rows.
        /// </summary>
        public string RowCountQuery()
        {
            return "SELECT COUNT(ID) FROM Apps\r\n";
        }

        /// <summary>
        /// GetQuery has no filter, so no parameters are needed.
        /// </summary>
        public IEnumerable<MySqlParameter> GetParameter() =>
            [];

        public string GetQuery()
        {
            return "SELECT ID, Name, Comment\r\n" +
                "FROM Apps\r\n" +
                "ORDER BY ID\r\n";
        }

        public MySqlDatabase.DatabaseReadMethod<DbApp> GetReader() => ReadData;

        /// <summary>
        /// ID is left out, so after AlterTableAutoIncQuery the server assigns it.
        /// </summary>
        public IEnumerable<MySqlParameter> InsertParameter(DbApp data)
        {
            List<MySqlParameter> parameters =
            [
                new("Name", data.Name),
                new("Comment", data.Comment)
            ];

            return parameters;
        }

        public string InsertQuery()
        {
            return "INSERT INTO \r\n" +
                "Apps(Name, Comment) \r\n" +
                "VALUES(@Name, @Comment) \r\n";
        }

        public IEnumerable<MySqlParameter> UpdateParameter(DbApp data) =>
            throw new NotSupportedException();
        public string UpdateQuery() =>
            throw new NotSupportedException();

        /// <summary>
        /// Run this first, then AlterTableQuery, then AlterTableAutoIncQuery. MySQL requires an
        /// AUTO_INCREMENT column to be a key, so the primary key must exist before ID is modified.
        /// </summary>
        public string CreateTableQuery()
        {
            /* Apps */
            return "CREATE TABLE `Apps` ( \r\n" +
                "`ID` int(11) NOT NULL, \r\n" +
                "`Name` tinytext COLLATE utf8mb4_unicode_ci NOT NULL, \r\n" +
                "`Comment` tinytext COLLATE utf8mb4_unicode_ci NOT NULL \r\n" +
                ") ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci; \r\n";
        }

        public string AlterTableQuery()
        {
            /* Apps */
            return "ALTER TABLE `Apps` ADD PRIMARY KEY(`ID`); \r\n";
        }

        public string AlterTableAutoIncQuery()
        {
            /* Apps */
            return "ALTER TABLE `Apps` MODIFY `ID` int(11) NOT NULL AUTO_INCREMENT; \r\n";
        }

        public string TruncateQuery() =>
            throw new NotSupportedException();
        public IEnumerable<MySqlParameter> TruncateParameter() =>
            throw new NotSupportedException();

        public string InsertIntoQuery() =>
            throw new NotSupportedException();
    }
}
