/*
 * Provides database settings through IDatabaseService, always naming the file MeinHaushaltDb.db3.
 */
using Common.Maui.Data;
using Common.Maui.Service;
using System.Data.Common;

namespace meinhaushalt.Service;
public class DatabaseService
       : IDatabaseService
{
    public Task<DatabaseInfo> GetAsync()
    {
        DatabaseInfo databaseInfo =
            new("MeinHaushaltDb.db3");
        // Returns an already completed task, since no I/O happens here.
        return Task.FromResult(databaseInfo);
    }
}
