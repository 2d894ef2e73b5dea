/*
 * Settable user row derived from DataBase, so Id acts as the auto-increment key when stored with
 * SQLite. The full constructor sets Id and every field together, while the parameterless one
 * leaves them all at defaults. The DbConnection property is an int, not the DbConnection class in
 * this namespace.
 */
namespace Common.Maui.Data
{
    public class DbUser : DataBase
    {
        public DbUser()
        {
        }

        public DbUser(int id, int appId, string userName, string firstName, string lastName, string email, string password, DateTime registerDate, bool active, string deviceType, int dbConnection)
        {
            Id = id;
            AppId = appId;
            UserName = userName;
            FirstName = firstName;
            LastName = lastName;
            Email = email;
            Password = password;
            RegisterDate = registerDate;
            Active = active;
            DeviceType = deviceType;
            DbConnection = dbConnection;
        }

        public int AppId { get; set; }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string Password { get; set; }

        public DateTime RegisterDate { get; set; }

        public bool Active { get; set; }

        public string DeviceType { get; set; }

        public int DbConnection { get; set; }
    }
}
