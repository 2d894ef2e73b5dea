/*
 * Describes, for one table with no row type, the SQL text and MySqlParameter sets needed to count,
 * insert, update, delete, create, alter and truncate it; parameter sets are built without a row
 * value.
 */
using MySqlConnector;

namespace Common.Maui.Database.Sql;

public interface IDataSql
{
    public string RowCountQuery();

    public string InsertQuery();
    public IEnumerable< MySqlParameter > InsertParameter();

    public string UpdateQuery();
    public IEnumerable< MySqlParameter > UpdateParameter();

    public string DeleteQuery();
    public IEnumerable< MySqlParameter > DeleteParameter();

    public string CreateTableQuery();
    public string AlterTableQuery();
    public string AlterTableAutoIncQuery();

    public string InsertIntoQuery();

    public string TruncateQuery();
    public IEnumerable< MySqlParameter > TruncateParameter();
}
