using Common.Maui.Database.Reader;

namespace meinhaushalt.Maui.Database.Reader;

/// <summary>
/// A reader of the household database: MySQL, local SQLite or the dummy.
/// </summary>
public interface IDatabaseReader : IDatabaseReaderBase
{
}
