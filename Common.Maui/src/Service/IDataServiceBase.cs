/*
 * Declares a data service contract that holds database settings, the active DbUser and two change
 * flags, alongside user login, registration and account operations, UnitData reads and writes, and
 * Tipps retrieval.
 */
using Common.Maui.Data;
using Common.Maui.Settings;
using System.Threading.Tasks;


namespace Common.Maui.Service;

public interface IDataServiceBase
{
    DatabaseSettingsBase DbSettings { get; set; }
    DbUser? ActiveDbUser { get; set; }
    bool DatabaseSettingsHasChanged { get; set; }
    bool SkipUpdateHomePage { get; set; }

    /// <summary>
    /// Returns a plain Task, so unlike the user and unit operations it reports no success flag.
    /// </summary>
    Task ConnectDatabaseAndLoadAllData();
    bool HasNetwork();

    bool HasDbApp(int appId);

    // DbUser
    DbUser? GetDbUser(int id);
    bool HasDbUserName(string userName);
    bool HasDbUserLoggedIn();
    Task<bool> LoginDbUser(string userName, string password);
    bool LogoutDbUser();
    Task<bool> RegisterDbUser(string userName, string firstName, string lastName, string email, string password);

    Task<bool> UpdateDbUserPassword(int id, string oldPassword, string newPassword);
    /// <summary>
    /// Takes the DataBase type rather than DbUser, as do the UnitData insert and update calls.
    /// </summary>
    Task<bool> UpdateDbUser(DataBase data);
    Task<bool> DeleteDbUser(int id);

    // UnitData
    List<UnitData> GetAllUnitData();
    /// <summary>
    /// Unlike GetDbUser, it declares a non-nullable result for an id.
    /// </summary>
    UnitData GetUnitData(int id);
    string GetUnitDataAbbr(int id);

    Task<bool> InsertUnitData(DataBase data);
    Task<bool> UpdateUnitData(DataBase data);
    Task<bool> DeleteUnitData(int id);

    // Tipps
    public Task<List<Tipps>?> GetAllTipps();

}
