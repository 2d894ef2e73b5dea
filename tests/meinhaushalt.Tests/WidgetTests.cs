/*
 * Drives the home-screen widget through a simulated device that takes text commands and returns
 * the screen as text. Each test makes its own household database, fills it by SQL or through the
 * UI, and removes it afterwards. The tests cover listing open items, marking one done by a tap,
 * the add form, opening the app from the title, refreshing, and a server that cannot be reached.
 */
namespace meinhaushalt.Tests;

/// <summary> The home-screen widget with the open items of the shopping list, placed by the device's launcher. </summary>
public class WidgetTests
{
    [Fact]
    public async Task WidgetListsTheOpenItemsAndMarksATappedOneDone()
    {
        var userName = "g" + Guid.NewGuid().ToString("N")[..10];
        var database = await Device.CreateHousehold(userName);
        try
        {
            // Salz is stored as done, so only Milch and Brot should be listed.
            Device.Query(database, "INSERT INTO ShoppingList (Name, Store, Done, CreatedStamp) VALUES ('Milch', '', 0, NOW()), ('Brot', '', 0, NOW()), ('Salz', '', 1, NOW())");
            var output = new StringWriter();
            // Toasts go to this writer, not to the returned screen text.
            var device = Device.StartProgram(output: output);
            var screen = device.Run("widget");
            Assert.Contains("- Milch", screen);
            Assert.Contains("- Brot", screen);
            Assert.DoesNotContain("Salz", screen);

            screen = device.Run("widget tap Milch");
            Assert.DoesNotContain("- Milch", screen);
            Assert.Contains("(toast) Milch wurde als Erledigt markiert.", output.ToString());
            // Done is read back as a boolean, so the tap wrote true to the database.
            Assert.Equal(true, Device.Query(database, "SELECT Done FROM ShoppingList WHERE Name = 'Milch'"));
            // Brot is the last open item, so tapping it leaves the empty-list text.
            Assert.Contains("Keine offenen Einträge", device.Run("widget tap Brot"));
        }
        finally
        {
            Device.RemoveUser(userName, database);
        }
    }

    [Fact]
    public async Task AddFormOfTheWidgetSavesAnItemTheWidgetShows()
    {
        var userName = "f" + Guid.NewGuid().ToString("N")[..10];
        var database = await Device.CreateHousehold(userName);
        try
        {
            var device = Device.StartProgram();
            // Tapping add opens the form, whose name field shows as "Name: ".
            Assert.Contains("Name: ", device.Run("widget", "widget tap add"));
            // Saving closes the form, and the widget shows the new item without a refresh.
            Assert.Contains("- Zwiebeln", device.Run("type Name Zwiebeln", "tap Speichern"));
            Assert.Equal("Zwiebeln", Device.Query(database, "SELECT Name FROM ShoppingList WHERE Done = 0"));
        }
        finally
        {
            Device.RemoveUser(userName, database);
        }
    }

    [Fact]
    public async Task TitleOpensTheAppAndRefreshShowsWhatTheAppAdded()
    {
        var userName = "h" + Guid.NewGuid().ToString("N")[..10];
        var database = await Device.CreateHousehold(userName);
        try
        {
            var device = Device.StartProgram();
            Assert.Contains("== Start ==", device.Run("widget", "widget tap tv_title"));
            device.Run("go Einkaufsliste", "tap Hinzufügen", "type Name Butter", "tap Speichern");
            // An item added inside the app is not shown until the widget is refreshed.
            Assert.DoesNotContain("- Butter", device.Run("widget"));
            Assert.Contains("- Butter", device.Run("widget tap refresh"));
        }
        finally
        {
            Device.RemoveUser(userName, database);
        }
    }

    [Fact]
    public async Task WidgetShowsNoItemsWhenTheServerCannotBeReached()
    {
        var userName = "u" + Guid.NewGuid().ToString("N")[..10];
        var database = await Device.CreateHousehold(userName);
        try
        {
            Device.Query(database, "INSERT INTO ShoppingList (Name, Store, Done, CreatedStamp) VALUES ('Milch', '', 0, NOW())");
            var device = Device.StartProgram();
            // A new DatabaseSettings instance changes the port the device uses, so the settings
            // are shared; port 1 is expected to leave the server unreachable.
            new meinhaushalt.Maui.Settings.DatabaseSettings().Port = "1";
            Assert.Contains("Keine offenen Einträge", device.Run("widget"));
            // The failed save keeps the form open with the typed name still shown.
            Assert.Contains("Name: Tee", device.Run("widget tap add", "type Name Tee", "tap Speichern"));
        }
        finally
        {
            Device.RemoveUser(userName, database);
        }
    }
}
