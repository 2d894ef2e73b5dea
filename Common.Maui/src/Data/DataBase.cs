/*
 * Base row type whose integer Id is the SQLite primary key, assigned by auto-increment.
 */
using SQLite;

namespace Common.Maui.Data
{
    public class DataBase
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
    }
}
