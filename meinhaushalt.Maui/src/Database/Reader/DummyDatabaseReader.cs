/*
 * Reader whose behaviour all comes from DummyDatabaseReaderBase. It only logs its setup, and
 * Dispose does nothing.
 */
using Common.Maui.Database.Reader;
using meinhaushalt.Maui.MyLogger;

namespace meinhaushalt.Maui.Database.Reader;

public class DummyDatabaseReader : DummyDatabaseReaderBase,
    IDatabaseReader
{
    public DummyDatabaseReader()
    {
        MyLog.Instance.Info("Setup DummyDatabaseReader");
    }

    //interface
    public void Dispose()
    {

    }
}
