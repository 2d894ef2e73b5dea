/*
 * Migrates a database from version 0 to version 1 by creating every table through the reader, then
 * recording version 1; the version row is written only after table creation completes.
 */
using Common.Maui.Data;
using Common.Maui.Database.Reader;
using meinhaushalt.Maui.MyLogger;

namespace meinhaushalt.Maui.Database.Update;

public static class DatabaseUpdate_0_to_1
{
    private const int OLD_VERSION = 0;
    private const int NEW_VERSION = 1;

    public static async Task Execute(IDatabaseReaderBase dbReader)
    {
        MyLog.Instance.Info($"Update database from Version {OLD_VERSION} to {NEW_VERSION}.");

        await dbReader.CreateDbTables();

        await dbReader.InsertDatabaseVersion(new DbVersion(-1, NEW_VERSION,
            "First initial version of the database for the Mein Haushalt software and app."));
    }
}
