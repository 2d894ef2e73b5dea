/*
 * Declares one asynchronous call that fetches a DatabaseInfo, possibly null.
 */
using Common.Maui.Data;

namespace Common.Maui.Service;

public interface IDatabaseService
{
    Task<DatabaseInfo?> GetAsync();
}
