/*
 * Runs the lists on the local SQLite file instead of a logged-in household. StartLocal clears all
 * preferences so no earlier setting carries over, then turns on the local-database preference and
 * starts the program. The first test works through the screens and restarts to check that the data
 * persists; the second calls DataService directly on the same file.
 */
using meinhaushalt.Maui.Data;
using meinhaushalt.Maui.Service;

namespace meinhaushalt.Tests;

/// <summary> The local storage mode: the preference on, the lists run on the SQLite file in the app-data folder. </summary>
public class LocalModeTests
{
    private static Host.Device StartLocal()
    {
        Device.Start();
        Preferences.Clear();
        Preferences.Set("meinhaushalt_db_setting_has_local_database", true);
        return Device.StartProgram();
    }

    [Fact]
    public void ListsRunOnTheLocalDatabaseAcrossStarts()
    {
        // The file outlives tests and starts, so names carry a random tag and checks look only for
        // tagged items.
        var tag = Guid.NewGuid().ToString("N")[..6];
        var device = StartLocal();
        device.Run("go Einkaufsliste", "tap Hinzufügen", $"type Name Milch{tag}", "tap Speichern",
            "tap Hinzufügen", $"type Name Brot{tag}", "tap Speichern", $"swipe Brot{tag} left");
        var screen = device.Run("tap Erledigte löschen");
        Assert.Contains($"- Milch{tag}", screen);
        Assert.DoesNotContain($"Brot{tag}", screen);
        device.Run("go Vorratsliste", "tap Hinzufügen", $"type Name Saft{tag}", "type Anzahl 3", "type Einheit l", "tap Speichern");

        Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MeinHaushaltDb.db3")));
        // A fresh start must still show the items saved before it.
        device = StartLocal();
        Assert.Contains($"- Milch{tag}", device.Run("go Einkaufsliste"));
        Assert.Contains($"- Saft{tag} | 3 Liter", device.Run("go Vorratsliste"));
    }

    [Fact]
    public async Task LocalQueriesFilterByIdDoneAndBarcode()
    {
        StartLocal();
        var service = new DataService();
        // Connecting and loading comes before any query. Items are inserted with Id 0 and found
        // again by their tagged name to learn their Id.
        await service.ConnectDatabaseAndLoadAllData();
        var tag = Guid.NewGuid().ToString("N")[..6];
        foreach (var (name, done) in new[] { ("Tee", false), ("Reis", true), ("Mehl", false) })
        {
            Assert.True(await service.InsertShoppingListItem(new ShoppingListItem(0, name + tag, "", done, DateTime.Today)));
        }

        var rice = (await service.GetAllShoppingListData()).Single(x => x.Name == "Reis" + tag);
        Assert.Equal("Reis" + tag, (await service.GetShoppingListItem(rice.Id))!.Name);
        // The shared file can hold rows from other runs, so only the Done flag of every returned
        // row is checked.
        Assert.All(await service.GetShoppingListData(true), x => Assert.True(x.Done));
        Assert.Contains(await service.GetShoppingListData(false), x => x.Name == "Mehl" + tag);

        Assert.True(await service.InsertStoragePlace(new StoragePlace(0, "Keller" + tag, "#efb93f")));
        var place = (await service.GetAllStoragePlace()).Single(x => x.Name == "Keller" + tag);
        Assert.Equal("Keller" + tag, await service.GetStoragePlaceName(place.Id));
        Assert.True(await service.InsertStorageListItem(new StorageListItem(0, "Salz", place.Id, 2, 1, 0, tag, DateTime.Now)));
        // The item is found by the barcode set to the tag and carries its place's name and colour
        // plus the unit text; a barcode with no match gives null.
        var salt = (await service.GetStorageListItemOfBarcode(tag))!;
        Assert.Equal(("Salz", "Keller" + tag, "#efb93f", "Kilogramm"), (salt.Name, salt.StoragePlaceText, salt.StoragePlaceColor, salt.UnitText));
        Assert.Null(await service.GetStorageListItemOfBarcode(tag + "0"));
    }
}
