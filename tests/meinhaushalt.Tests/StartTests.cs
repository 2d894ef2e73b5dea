namespace meinhaushalt.Tests;

public class StartTests
{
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
}
