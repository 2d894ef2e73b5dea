/*
 * Starts the program host on scripted input and checks the first screen, the tab navigation, the
 * login of a stored user and registration through the form. Every test calls Device.Start and
 * clears Preferences before building a Host.Device, so values stored by an earlier test do not
 * carry over. Tests that create a user remove it and its database in a finally block.
 */
namespace meinhaushalt.Tests;

public class StartTests
{
    /// <summary>
    /// Titles of the seven tabs, each visited in turn with a go command.
    /// </summary>
    private static readonly string[] Tabs =
        ["Start", "Einkaufsliste", "Vorratsliste", "Datenexport", "Einstellungen", "Anmelden / Registrieren", "Über"];

    [Fact]
    public void FirstStartOpensTheLoginAndEveryTabShowsItsPage()
    {
        Device.Start();
        Preferences.Clear();
        var device = new Host.Device(new StringReader(string.Empty), new StringWriter());
        device.Start();

        Assert.Contains("== Datenbank ==", device.Execute("show"));
        foreach (var tab in Tabs)
        {
            var screen = device.Execute($"go {tab}");
            // The visited tab is expected with an asterisk before its title, and with no error
            // line.
            Assert.Contains($"*{tab}", screen);
            Assert.DoesNotContain("error:", screen);
        }
    }

    [Fact]
    public async Task StoredUserIsLoggedInAtStart()
    {
        Device.Start();
        Preferences.Clear();
        var userName = "s" + Guid.NewGuid().ToString("N")[..10];
        var service = await Device.RegisterUser(userName);
        var database = service.DbSettings.Database;
        try
        {
            // CreateDb is awaited and must report success before the host is built.
            Assert.True(await service.CreateDb());
            var device = new Host.Device(new StringReader(string.Empty), new StringWriter());
            device.Start();

            var screen = device.Execute("show");
            Assert.Contains("== Start ==", screen);
            Assert.Contains("Angemeldet als Anna Muster", screen);
        }
        finally
        {
            Device.RemoveUser(userName, database);
        }
    }

    [Fact]
    public void RegisteringThroughTheFormCreatesTheHouseholdDatabase()
    {
        Device.Start();
        Preferences.Clear();
        var userName = "r" + Guid.NewGuid().ToString("N")[..10];
        // Ten empty lines are supplied as input, where the other tests give an empty reader.
        var device = new Host.Device(new StringReader(string.Concat(Enumerable.Repeat(Environment.NewLine, 10))), new StringWriter());
        device.Start();
        try
        {
            device.Execute("tap Registrieren");
            foreach (var field in new[] { $"Benutzername {userName}", "Vorname Anna", "Name Muster", "E-Mail anna@example.org", "Passwort Geheim-123" })
            {
                device.Execute($"type {field}");
            }

            // A confirmation that differs only in its last digit is rejected at once, and tapping
            // Registrieren then leaves the user logged out.
            Assert.Contains("Das Passwort ist nicht korrekt.", device.Execute("type Passwort bestätigen Geheim-124"));
            Assert.DoesNotContain("Angemeldet als", device.Execute("tap Registrieren"));
            device.Execute("tap Registrieren");
            device.Execute("type Passwort bestätigen Geheim-123");
            Assert.Contains("Angemeldet als Anna Muster", device.Execute("tap Registrieren"));
            // Registration creates a database named meinhaushalt_ followed by the user name, whose
            // version table reaches 1.
            Assert.Equal(1, Convert.ToInt32(Device.Query($"meinhaushalt_{userName}", "SELECT MAX(DbVersion) FROM DatabaseVersion")));

            device.Execute("go Einkaufsliste");
            device.Execute("tap Hinzufügen");
            device.Execute("type Name Tee");
            Assert.Contains("- Tee", device.Execute("tap Speichern"));
            Assert.Equal("Tee", Device.Query($"meinhaushalt_{userName}", "SELECT Name FROM ShoppingList"));
        }
        finally
        {
            Device.RemoveUser(userName, $"meinhaushalt_{userName}");
        }
    }
}
