/*
 * Contract for data access on shopping list items, storage list items and storage places, each
 * with list, single-item, insert, update and delete-by-id calls. Inserts and updates take a
 * DataBase object and report success as a bool.
 */
using Common.Maui.Data;
using Common.Maui.Service;
using meinhaushalt.Maui.Data;

namespace meinhaushalt.Maui.Service;

public interface IDataService : IDataServiceBase
{
    bool HasDbConnection();
    Task<bool> CreateDb();

    Task<List<ShoppingListItem>> GetAllShoppingListData();
    /// <summary>
    /// Callers that leave out done pass true.
    /// </summary>
    Task<List<ShoppingListItem>> GetShoppingListData(bool done = true);
    Task<ShoppingListItem> GetShoppingListItem(int id);
    Task<List<string>> GetAllShoppingListDataNames();
    Task<List<string>> GetAllShoppingListDataStores();
    Task<bool> InsertShoppingListItem(DataBase data);
    Task<bool> UpdateShoppingListItem(DataBase data);
    Task<bool> DeleteShoppingListItem(int id);

    Task<List<StorageListItem>> GetAllStorageListData();

    Task<StorageListItem> GetStorageListItem(int id);

    /// <summary>
    /// Looks up a storage item by its barcode string rather than by id.
    /// </summary>
    Task<StorageListItem> GetStorageListItemOfBarcode(string barcode);

    Task<List<string>> GetAllStorageListDataNames();

    Task<bool> InsertStorageListItem(DataBase data);

    Task<bool> UpdateStorageListItem(DataBase data);

    Task<bool> DeleteStorageListItem(int id);

    Task<List<StoragePlace>> GetAllStoragePlace();

    Task<StoragePlace> GetStoragePlace(int id);

    /// <summary>
    /// Gives only the place's name, or only its colour in the next member, for a place id.
    /// </summary>
    Task<string> GetStoragePlaceName(int id);

    Task<string> GetStoragePlaceColor(int id);

    Task<bool> InsertStoragePlace(DataBase data);

    Task<bool> UpdateStoragePlace(DataBase data);

    Task<bool> DeleteStoragePlace(int id);
}
