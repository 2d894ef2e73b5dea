/*
 * Drives the login tab through a scripted Host.Device, whose Execute runs one "type", "tap", "go"
 * or "show" command and returns the screen text, and checks that text against rows in admin_db
 * read with Device.Query. Each test registers a user under a random name and gives it a household
 * database holding "Brot". It then clears the stored preferences, so every program starts logged
 * out. User and database are removed in finally, whether the test passed or not.
 */
namespace meinhaushalt.Tests;

/// <summary> The account jobs of the login tab, run on the device as a user does them. </summary>
public class AccountTests
{
    /// <summary>
    /// Starts a new program and logs in with the password Device.RegisterUser gives every test
    /// user; answers reach the program's alerts, as the "y" of the delete test does.
    /// </summary>
    private static Host.Device LoggedIn(string userName, string answers = "")
    {
        var device = Device.StartProgram(answers);
        device.Execute($"type Benutzername {userName}");
        device.Execute("type Passwort Geheim-123");
        device.Execute("tap Anmelden");
        return device;
    }

    /// <summary> A registered user with a household database holding "Brot"; the login is not stored on the device. </summary>
    private static async Task<string> HouseholdOf(string userName)
    {
        var database = await Device.CreateHousehold(userName);
        // NOW() is evaluated by the database server; the row is there so that a working login
        // shows up as "- Brot" on the shopping list.
        Device.Query(database, "INSERT INTO ShoppingList (Name, Store, Done, CreatedStamp) VALUES ('Brot', '', 0, NOW())");
        Preferences.Clear();
        return database;
    }

    [Fact]
    public async Task LoginReachesTheHouseholdAndLogoutForgetsIt()
    {
        // A letter and the first 10 of the Guid's 32 hex digits give an 11-character name, so no
        // two runs share a user.
        var userName = "l" + Guid.NewGuid().ToString("N")[..10];
        var database = await HouseholdOf(userName);
        try
        {
            var device = Device.StartProgram();
            device.Execute($"type Benutzername {userName}");
            device.Execute("type Passwort Falsch-999");
            var refused = device.Execute("tap Anmelden");
            Assert.DoesNotContain("Angemeldet als", refused);
            Assert.Contains("[Anmelden]", refused);

            device.Execute("type Passwort Geheim-123");
            Assert.Contains("Angemeldet als Anna Muster", device.Execute("tap Anmelden"));
            Assert.Contains("- Brot", device.Execute("go Einkaufsliste"));
            // The password is changed in the database behind the app's back; a new program start,
            // which uses the login stored by the last successful login, must then no longer show
            // the household's items.
            Device.Query("admin_db", $"UPDATE DbUser SET Password = 'Anderes-456' WHERE UserName = '{userName}'");
            Assert.DoesNotContain("- Brot", Device.StartProgram().Execute("go Einkaufsliste"));

            device.Execute("go Anmelden / Registrieren");
            Assert.Contains("[Anmelden]", device.Execute("tap Abmelden"));
            Assert.Contains("== Datenbank ==", Device.StartProgram().Execute("show"));
        }
        finally
        {
            Device.RemoveUser(userName, database);
        }
    }

    [Fact]
    public async Task ChangedPasswordIsStoredAndLogsInAtTheNextStart()
    {
        var userName = "p" + Guid.NewGuid().ToString("N")[..10];
        var database = await HouseholdOf(userName);
        try
        {
            var device = LoggedIn(userName);

            // The first round gives a wrong current password, which must leave Geheim-123 stored;
            // the second gives the right one and stores Neu-Geheim-1.
            foreach (var current in new[] { "Falsch-000", "Geheim-123" })
            {
                device.Execute("tap Passwort ändern");
                device.Execute($"type Aktuelles Passwort {current}");
                device.Execute("type Neues Passwort Neu-Geheim-1");
                device.Execute("type Neues Passwort bestätigen Neu-Geheim-1");
                device.Execute("tap Speichern");
                var stored = Device.Query("admin_db", $"SELECT Password FROM DbUser WHERE UserName = '{userName}'");
                Assert.Equal(current == "Falsch-000" ? "Geheim-123" : "Neu-Geheim-1", stored);
            }

            Assert.Contains("Angemeldet als Anna Muster", Device.StartProgram().Execute("go Start"));
        }
        finally
        {
            Device.RemoveUser(userName, database);
        }
    }

    [Fact]
    public async Task UpdatedUserDataIsStoredAndShown()
    {
        var userName = "u" + Guid.NewGuid().ToString("N")[..10];
        var database = await HouseholdOf(userName);
        try
        {
            var device = LoggedIn(userName);

            // Two rounds, the second changing only the first name, so the stored row must follow
            // the latest save and not the first.
            foreach (var (firstName, lastName) in new[] { ("Berta", "Beispiel"), ("Carla", "Beispiel") })
            {
                device.Execute("tap Benutzerdaten ändern");
                device.Execute($"type Vorname {firstName}");
                device.Execute($"type Name {lastName}");
                device.Execute("type E-Mail berta@example.org");
                Assert.Contains($"Angemeldet als {firstName} {lastName}", device.Execute("tap Speichern"));
            }

            Assert.Equal("Carla Beispiel berta@example.org",
                Device.Query("admin_db", $"SELECT CONCAT_WS(' ', FirstName, LastName, Email) FROM DbUser WHERE UserName = '{userName}'"));
        }
        finally
        {
            Device.RemoveUser(userName, database);
        }
    }

    [Fact]
    public async Task DeletedUserIsGoneAndLoggedOut()
    {
        var userName = "d" + Guid.NewGuid().ToString("N")[..10];
        var database = await HouseholdOf(userName);
        try
        {
            // The "y" answers the confirmation alert of the delete; StartProgram appends its
            // newlines after it.
            var device = LoggedIn(userName, "y" + Environment.NewLine);

            var screen = device.Execute("tap Benutzer löschen");
            Assert.DoesNotContain("Angemeldet als", screen);
            Assert.Contains("[Anmelden]", screen);
            // COUNT(*) comes back from the server as a 64-bit integer, hence 0L.
            Assert.Equal(0L, Device.Query("admin_db", $"SELECT COUNT(*) FROM DbUser WHERE UserName = '{userName}'"));
        }
        finally
        {
            // RemoveUser drops the database only if it exists and deletes the user by name, so it
            // also runs when the user row is already gone.
            Device.RemoveUser(userName, database);
        }
    }
}
