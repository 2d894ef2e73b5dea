/*
 * Builds MySQL account statements and their parameters: create a user that may connect from any
 * host, grant it data and schema privileges on all databases, reload the grants, drop the user,
 * and test whether the name exists in mysql.user. DatabaseReaderBase.AddNewUser runs create, grant
 * and flush in that order, and CheckUserExistsAsync pairs the exists query with GetReader. User
 * and password values are passed as @User and @Password parameters, not written into the SQL text.
 */
using System.Data;
using static Common.Maui.Database.Reader.MySqlDatabase;
using MySqlConnector;

namespace Common.Maui.Database.Sql;

public class UserSql
{
    public UserSql()
    {
    }

    /// <summary>
    /// Returns the first column of the last row read, as an int; for the EXISTS query that is one
    /// row holding 1 or 0, and with no rows the result stays 0.
    /// </summary>
    private int ReadData(IDataReader reader)
    {
        try
        {
            int count = 0;
            while (reader.Read())
            {
                count = reader.GetInt32(0);
            }

            return count;
        }
        finally
        {
            reader.Close();
            reader.Dispose();
        }
    }

    public DatabaseReadMethod GetReader()
    {
        return ReadData;
    }

    public string AddNewUserQuery()
    {
        // '%' is the MySQL host wildcard, so the account may connect from any host; IF NOT EXISTS
        // leaves an existing account and its password unchanged.
        return "CREATE USER IF NOT EXISTS @User @'%' " + "\r\n" +
               "IDENTIFIED BY @Password " + "\r\n";
    }

    public IEnumerable<MySqlParameter> AddNewUserParameter(string user, string password)
    {
        List<MySqlParameter> parameter = new List<MySqlParameter>
        {
            new("User", user),
            new("Password", password)
        };

        return parameter;
    }

    public string DropUserQuery()
    {
        return "DROP USER IF EXISTS @User " + "\r\n";
    }

    public IEnumerable<MySqlParameter> DropUserParameter(string user)
    {
        List<MySqlParameter> parameter = new List<MySqlParameter>
        {
            new("User", user)
        };

        return parameter;
    }

    public string CheckUserExistsQuery()
    {
        // Matches on the user column only, so an account with that name on any host counts.
        return "SELECT EXISTS(SELECT 1 FROM mysql.user " +"\r\n" +
               "WHERE user = @User) " + "\r\n";
    }

    public IEnumerable<MySqlParameter> CheckUserExistsParameter(string user)
    {
        List<MySqlParameter> parameter = new List<MySqlParameter>
        {
            new("User", user)
        };

        return parameter;
    }

    public string GrantUserQuery()
    {
        // ON *.* applies the privileges to every database, and each limit set to 0 means no limit.
        return "GRANT SELECT, INSERT, UPDATE, DELETE, CREATE, ALTER " + "\r\n" +
               "ON *.* TO @User @'%' REQUIRE NONE WITH MAX_QUERIES_PER_HOUR 0 MAX_CONNECTIONS_PER_HOUR 0 MAX_UPDATES_PER_HOUR 0 MAX_USER_CONNECTIONS 0 " + "\r\n";
    }

    public IEnumerable<MySqlParameter> GrantUserParameter(string user, string password)
    {
        List<MySqlParameter> parameter = new List<MySqlParameter>
        {
            new("User", user),
            new("Password", password)
        };

        return parameter;
    }

    public string FlushUserGrantQuery()
    {
        // Reloads the grant tables after the GRANT and takes no parameters.
        return "FLUSH PRIVILEGES " + "\r\n";
    }

    public IEnumerable<MySqlParameter> FlushUserGrantParameter()
    {
        List<MySqlParameter> parameter = new List<MySqlParameter>();
        return parameter;
    }
}
