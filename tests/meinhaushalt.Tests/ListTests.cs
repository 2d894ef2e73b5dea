/*
 * Drives the app as a user would, sending commands to a started device for a freshly created
 * household. The tests check both the screen text that Run returns and the rows in that
 * household's database. Steps depend on earlier ones, since filters and deletes act on items made
 * before them. Each test's finally block removes the user and database even when an assertion
 * fails.
 */
namespace meinhaushalt.Tests;

/// <summary> The shopping list and the storage list, used from the program's start by a logged-in user. </summary>
public class ListTests
{
    [Fact]
    public async Task ShoppingListAddsEditsMarksDoneFiltersAndDeletes()
    {
        // A random name per run keeps the households of repeated or parallel runs apart.
        var userName = "e" + Guid.NewGuid().ToString("N")[..10];
        var database = await Device.CreateHousehold(userName);
        // Joins the Done flags of every row with that name; with no row the result is empty, which
        // marks a deleted item.
        string Done(string name) => Convert.ToString(Device.Query(database, $"SELECT GROUP_CONCAT(Done) FROM ShoppingList WHERE Name = '{name}'"));
        try
        {
            var device = Device.StartProgram("y" + Environment.NewLine);
            device.Run("go Einkaufsliste", "tap Hinzufügen", "type Name Milch", "type Geschäft Migros", "tap Speichern",
                "tap Hinzufügen", "type Name Brot", "tap Speichern", "tap Brot", "type Name Vollkornbrot", "tap Speichern");
            Assert.Equal("", Convert.ToString(Device.Query(database, "SELECT Store FROM ShoppingList WHERE Name = 'Vollkornbrot'")));

            // Swiping left stores Done as 1 and hides Milch until the filter's Erledigte anzeigen
            // is checked.
            var screen = device.Run("swipe Milch left");
            Assert.Equal("1", Done("Milch"));
            Assert.DoesNotContain("- Milch", screen);
            Assert.Contains("- Milch | [x]", device.Run("go Start", "go Einkaufsliste", "tap Filter", "check Erledigte anzeigen"));

            screen = device.Run("type Geschäft Migros");
            Assert.Contains("- Milch", screen);
            Assert.DoesNotContain("- Vollkornbrot", screen);
            // With store Alle and text v, only Vollkornbrot is shown, because Milch contains no v.
            screen = device.Run("type Geschäft Alle", "type Textfilter v");
            Assert.Contains("- Vollkornbrot", screen);
            Assert.DoesNotContain("- Milch", screen);

            // Unchecking Milch resets Done to 0, so Erledigte löschen removes only the checked
            // Vollkornbrot.
            Assert.Contains("- Milch | Migros | [ ]", device.Run("type Textfilter", "check Milch"));
            Assert.Equal("0", Done("Milch"));
            device.Run("check Vollkornbrot", "tap Erledigte löschen");
            Assert.Equal(("0", ""), (Done("Milch"), Done("Vollkornbrot")));

            Assert.DoesNotContain("- Milch", device.Run("tap Milch", "tap Löschen"));
            Assert.Equal(0L, Device.Query(database, "SELECT COUNT(*) FROM ShoppingList"));
        }
        finally
        {
            Device.RemoveUser(userName, database);
        }
    }

    [Fact]
    public async Task StorageListAddsEditsFiltersScansAndMovesToTheShoppingList()
    {
        var userName = "v" + Guid.NewGuid().ToString("N")[..10];
        var database = await Device.CreateHousehold(userName);
        try
        {
            var device = Device.StartProgram("y" + Environment.NewLine);
            var screen = device.Run("go Vorratsliste",
                "tap Hinzufügen", "type Name Apfelsaft", "type Lagerort Keller", "type Anzahl 3", "type Meldebestand 1", "type Einheit l", "tap Speichern",
                "tap Hinzufügen", "type Name Reis", "type Anzahl 1", "type Meldebestand 2", "tap Speichern");
            // Reis was saved without a unit, and the test expects it shown in Deziliter.
            Assert.Contains("- Apfelsaft | 3 Liter | Keller", screen);
            Assert.Contains("- Reis | 1 Deziliter", screen);
            Assert.Contains("- Reis | 1 Kilogramm | [f071] | Küche", device.Run("tap Reis", "type Lagerort Küche", "type Einheit kg", "tap Speichern"));

            screen = device.Run("tap Filter", "type Lagerort Keller");
            Assert.Contains("- Apfelsaft", screen);
            Assert.DoesNotContain("- Reis", screen);
            // Reis, 1 on hand against a threshold of 2, has reached it; Apfelsaft, 3 against 1,
            // has not. Checking the box a second time turns the filter off again.
            screen = device.Run("type Lagerort Alle", "check Nur Artikel mit erreichtem Meldebestand anzeigen");
            Assert.Contains("- Reis", screen);
            Assert.DoesNotContain("- Apfelsaft", screen);
            screen = device.Run("check Nur Artikel mit erreichtem Meldebestand anzeigen", "type Textfilter apf");
            Assert.Contains("- Apfelsaft", screen);
            Assert.DoesNotContain("- Reis", screen);
            // The lower-case text matches Reis through its storage place Küche.
            screen = device.Run("type Textfilter küche");
            Assert.Contains("- Reis", screen);
            Assert.DoesNotContain("- Apfelsaft", screen);

            device.Run("type Textfilter", "swipe Apfelsaft right");
            Assert.Equal("Apfelsaft", Device.Query(database, "SELECT Name FROM ShoppingList"));

            // An unknown barcode opens a new item that carries it; after saving, the same scan
            // opens the stored item, which is then deleted.
            Assert.Contains("Barcode: 7610000000099", device.Run("tap Barcode scannen", "scan 7610000000099"));
            device.Run("type Name Salz", "tap Speichern");
            Assert.Equal("Salz", Device.Query(database, "SELECT Name FROM StorageList WHERE Barcode = '7610000000099'"));
            Assert.Contains("Name: Salz", device.Run("tap Barcode scannen", "scan 7610000000099"));
            device.Run("tap Löschen");
            Assert.Equal("Apfelsaft,Reis", Device.Query(database, "SELECT GROUP_CONCAT(Name ORDER BY Name) FROM StorageList"));
        }
        finally
        {
            Device.RemoveUser(userName, database);
        }
    }
}
