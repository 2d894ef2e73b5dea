/*
 * Async wrapper around one sqlite-net connection to a local file whose name comes from an injected
 * service. Initialize must finish first: it fetches the file name, then opens the connection under
 * local app data. Every other method forwards to that connection and throws a null reference
 * exception if called earlier.
 */
using Common.Maui.Service;
using SQLite;

namespace Common.Maui.Database
{
    public class SqLiteDatabase
    {
        public SqLiteDatabase(IDatabaseService service)
        {
            _service = service;
        }

        const SQLiteOpenFlags Flags = SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.SharedCache;

        static string DatabasePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DatabaseFilename);

        /// <summary>
        /// Static, so all instances share one connection and one file name, and a later Initialize
        /// replaces both for every instance.
        /// </summary>
        static SQLiteAsyncConnection Database;
        static string DatabaseFilename;

        // DI
        private readonly IDatabaseService _service;

        public async Task Initialize()
        {
            await SetDatabaseInfo();
            // ReadWrite with Create makes the file if it is missing, and DateTime values are
            // stored as ticks.
            Database = new SQLiteAsyncConnection(DatabasePath, Flags, storeDateTimeAsTicks: true);
        }

        private async Task SetDatabaseInfo()
        {
            // Get the Filename from Database
            var databaseInfo = await _service.GetAsync();
            DatabaseFilename = databaseInfo.DatabaseFileName;
        }

        public Task<CreateTablesResult> CreateTablesAsync(Type[] tables)
        {
            return Database.CreateTablesAsync(CreateFlags.None, tables);
        }

        public Task<CreateTableResult> CreateTableAsync<T>() where T : new()
        {
            return Database.CreateTableAsync<T>();
        }

        public Task<List<T>> GetItemsAsync<T>() where T : new()
        { 
            return Database.Table<T>().ToListAsync(); 
        }

        public Task<int> InsertItemAsync<T>(T item)
        {
            return Database.InsertAsync(item);
        }

        public Task<int> UpdateItemAsync<T>(T item)
        {
            return Database.UpdateAsync(item);
        }

        public Task<int> DeleteItemAsync<T>(int id)
        {
            return Database.DeleteAsync<T>(id);
        }

        /// <summary>
        /// Runs synchronously on the underlying connection. last_insert_rowid returns the rowid of
        /// the latest insert on that connection, or 0 if there was none.
        /// </summary>
        public int GetLastInsertedIdAsync()
        {
            var command = new SQLiteCommand(Database.GetConnection())
            {
                CommandText = "select last_insert_rowid()"
            };
            return command.ExecuteScalar<int>();
        }
    }
}
