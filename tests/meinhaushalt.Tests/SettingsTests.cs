/*
 * Drives the settings sub-menu of a simulated device through command strings and checks both the
 * returned screen text and the household database queried directly. Each test makes a household
 * for a fresh user name and removes the user and database in a finally block, even when an
 * assertion fails.
 */
namespace meinhaushalt.Tests;

/// <summary> Storage places and units, reached through the settings sub-menu. </summary>
public class SettingsTests
{
    [Fact]
    public async Task StoragePlacesTakeColoursFromTheMenuAndReachTheStorageList()
    {
        var userName = "o" + Guid.NewGuid().ToString("N")[..10];
        var database = await Device.CreateHousehold(userName);
        // Joins the name and colour of each place with an ID above 4, ordered by name and
        // separated by commas.
        string Places() => Convert.ToString(Device.Query(database, "SELECT GROUP_CONCAT(Name, ' ', Color ORDER BY Name) FROM StoragePlaces WHERE ID > 4"));
        try
        {
            var device = Device.StartProgram("y" + Environment.NewLine);
            device.Run("go Einstellungen", "tap StoragePlacePageButton",
                "tap Hinzufügen", "type Name Estrich", "tap #008AB3", "tap #FF4500", "tap Übernehmen", "tap Speichern",
                "tap Hinzufügen", "type Name Garage", "tap #008AB3", "type Farbe #123456", "tap Übernehmen", "tap Speichern");
            // Of two tapped swatches the later one is kept, so Estrich keeps #FF4500, and the
            // typed Farbe replaces the #008AB3 tapped for Garage; the database holds both colours
            // in lowercase.
            Assert.Equal("Estrich #ff4500,Garage #123456", Places());

            var screen = device.Run("tap Estrich", "type Name Dachboden", "tap #FF4500", "tap #16CFC1", "tap Übernehmen", "tap Speichern",
                "tap Garage", "tap Löschen");
            Assert.Equal("Dachboden #16cfc1", Places());
            // The list shows the colour in uppercase, unlike the stored value.
            Assert.Contains("- Dachboden | #16CFC1", screen);
            Assert.DoesNotContain("Garage", screen);

            // A second program start accepts the renamed place as Lagerort in the storage form.
            Assert.Contains("Lagerort: Dachboden", Device.StartProgram().Run("go Vorratsliste", "tap Hinzufügen", "type Lagerort Dachboden"));
        }
        finally
        {
            Device.RemoveUser(userName, database);
        }
    }

    [Fact]
    public async Task UnitsAreAddedEditedDeletedAndOfferedInTheStorageList()
    {
        var userName = "n" + Guid.NewGuid().ToString("N")[..10];
        var database = await Device.CreateHousehold(userName);
        try
        {
            var device = Device.StartProgram("y" + Environment.NewLine);
            var screen = device.Run("go Einstellungen", "tap UnitPageButton",
                "tap Hinzufügen", "type Name Tasse", "type Abkürzung Ts", "tap Speichern",
                "tap Hinzufügen", "type Name Becher", "type Abkürzung Bch", "tap Speichern",
                "tap Tasse", "type Name Tassen", "tap Speichern", "tap Becher", "tap Löschen");
            Assert.Contains("- Tassen | Ts", screen);
            Assert.DoesNotContain("Becher", screen);
            // Only units with an ID above 8 are joined; after Becher is deleted, the renamed
            // Tassen is the single row, with its abbreviation Ts.
            Assert.Equal("Tassen Ts", Device.Query(database, "SELECT GROUP_CONCAT(Name, ' ', Abbr) FROM Units WHERE ID > 8"));

            // The form takes the abbreviation Ts as Einheit, while the list shows the unit's full
            // name after the quantity.
            Assert.Contains("- Tee | 2 Tassen", Device.StartProgram().Run("go Vorratsliste",
                "tap Hinzufügen", "type Name Tee", "type Anzahl 2", "type Einheit Ts", "tap Speichern"));
        }
        finally
        {
            Device.RemoveUser(userName, database);
        }
    }
}
