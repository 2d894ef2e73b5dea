/*
 * Per-type SQL description: besides query text and parameters it supplies GetReader, the delegate
 * that turns a data reader into T rows, and builds insert and update parameters from a given T.
 */
using Common.Maui.Database.Reader;
using MySqlConnector;

namespace Common.Maui.Database.Sql;

public interface IDataSql< T >
{
    public string RowCountQuery();

    public string GetQuery();
    public IEnumerable< MySqlParameter > GetParameter();
    public MySqlDatabase.DatabaseReadMethod< T > GetReader();

    public string InsertQuery();
    public IEnumerable< MySqlParameter > InsertParameter( T daten );

    public string UpdateQuery();
    public IEnumerable< MySqlParameter > UpdateParameter( T daten );

    public string DeleteQuery();
    public IEnumerable< MySqlParameter > DeleteParameter();

    public string CreateTableQuery();
    public string AlterTableQuery();
    public string AlterTableAutoIncQuery();

    public string InsertIntoQuery();

    public string TruncateQuery();
    public IEnumerable< MySqlParameter > TruncateParameter();
}
