/*
 * Read-only connection entry with host and port held as strings plus a comment. The parameterless
 * constructor leaves Id at 0 and the strings null.
 */
namespace Common.Maui.Data
{
    public class DbConnection
    {
        public DbConnection()
        {
        }

        public DbConnection(int id, string host, string port, string comment)
        {
            Id = id;
            Host = host;
            Port = port;
            Comment = comment;
        }

        public int Id { get; }

        public string Host { get; }

        public string Port { get; }

        public string Comment { get; }
    }
}
