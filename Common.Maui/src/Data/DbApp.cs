/*
 * Read-only app entry; the parameterless constructor leaves Id at 0 and Name and Comment null.
 */
namespace Common.Maui.Data
{
    public class DbApp
    {
        public DbApp()
        {
        }

        public DbApp(int id, string name, string comment)
        {
            Id = id;
            Name = name;
            Comment = comment;
        }

        public int Id { get; }

        public string Name { get; }

        public string Comment { get; }
    }
}
