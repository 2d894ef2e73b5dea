/*
 * Read-only version entry; the parameterless constructor leaves Id and Version at 0 and Comment
 * null.
 */
namespace Common.Maui.Data
{
    public class DbVersion
    {
        public DbVersion()
        {
        }

        public DbVersion(int id, int version, string comment)
        {
            Id = id;
            Version = version;
            Comment = comment;
        }

        public int Id { get; }

        public int Version { get; }

        public string Comment { get; }
    }
}
