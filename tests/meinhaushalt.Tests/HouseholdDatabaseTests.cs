/*
 * Registers a fresh user, creates their household database, and checks that the data service
 * reads, updates and deletes shopping and storage items there. The user and database are removed
 * in the finally block even when an assertion fails.
 */
using meinhaushalt.Maui.Data;

namespace meinhaushalt.Tests;

public class HouseholdDatabaseTests
{
    [Fact]
    public async Task RegisteredUserGetsHouseholdDatabaseThatKeepsItems()
    {
        Device.Start();
        Preferences.Clear();
        // "t" plus the first 10 hex digits of a GUID gives an 11-character name that is new on
        // each run.
        var userName = "t" + Guid.NewGuid().ToString("N")[..10];
        var service = await Device.RegisterUser(userName);
        var database = service.DbSettings.Database;
        try
        {
            Assert.True(await service.CreateDb());
            // Registering the same name again in upper case is expected to fail, even with other
            // personal data.
            Assert.False(await new meinhaushalt.Maui.Service.DataService().RegisterDbUser(userName.ToUpper(), "Bob", "Fremd", "bob@example.org", "Anderes-456"));
            // A new household database is expected to start at schema version 1.
            Assert.Equal(1, Convert.ToInt32(Device.Query(database, "SELECT MAX(DbVersion) FROM DatabaseVersion")));

            service.DatabaseSettingsHasChanged = true;
            await service.ConnectDatabaseAndLoadAllData();
            Assert.True(service.HasDbConnection());
            Assert.Equal((userName, 2), (service.ActiveDbUser!.UserName, service.ActiveDbUser.DbConnection));
            // The new database is expected to come with 4 storage places and 8 units already
            // filled in.
            Assert.Equal(4, (await service.GetAllStoragePlace()).Count);
            Assert.Equal(8, service.GetAllUnitData().Count);

            Assert.True(await service.InsertShoppingListItem(new ShoppingListItem(-1, "Milch", "Migros", false, DateTime.Today)));
            var milk = Assert.Single(await service.GetAllShoppingListData());
            Assert.Equal(("Milch", "Migros", false), (milk.Name, milk.Store, milk.Done));
            milk.Done = true;
            Assert.True(await service.UpdateShoppingListItem(milk));
            Assert.True((await service.GetShoppingListItem(milk.Id))!.Done);
            Assert.True(await service.DeleteShoppingListItem(milk.Id));
            Assert.Empty(await service.GetAllShoppingListData());

            // The seeded place and unit are looked up by name and abbreviation so their ids can be
            // used in the new item.
            var place = (await service.GetAllStoragePlace()).Single(x => x.Name == "Keller");
            var liter = service.GetAllUnitData().Single(x => x.Abbr == "l");
            Assert.True(await service.InsertStorageListItem(
                new StorageListItem(-1, "Apfelsaft", place.Id, liter.Id, 6, 2, "7610000000001", DateTime.Now)));
            var juice = (await service.GetStorageListItemOfBarcode("7610000000001"))!;
            // Reading by barcode is expected to return the place's name and colour and the unit's
            // full name, not only their ids.
            Assert.Equal(("Keller", "#efb93f", "Liter"), (juice.StoragePlaceText, juice.StoragePlaceColor, juice.UnitText));
            juice.CountValue = 1;
            Assert.True(await service.UpdateStorageListItem(juice));
            // Given the 6 and 2 the item was created with, setting CountValue to 1 is expected to
            // turn ShowWarning on.
            Assert.True((await service.GetStorageListItem(juice.Id))!.ShowWarning);
            Assert.True(await service.DeleteStorageListItem(juice.Id));
            Assert.Empty(await service.GetAllStorageListData());
        }
        finally
        {
            Device.RemoveUser(userName, database);
        }
    }
}
