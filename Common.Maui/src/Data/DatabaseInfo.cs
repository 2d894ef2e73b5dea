/*
 * Carries one database file name, fixed at construction; ToString wraps it in brackets.
 */
namespace Common.Maui.Data
{
    public class DatabaseInfo(string databaseFileName)
    {
        public string DatabaseFileName { get; } = databaseFileName;

        public override string ToString()
        {
            return $"[{DatabaseFileName}]";
        }
    }
}
