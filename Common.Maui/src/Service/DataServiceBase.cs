/*
 * Keeps in-memory caches of apps, users and unit data loaded through two database readers: user
 * records come from the admin reader and unit data from the main reader. Each write to users or
 * unit data is followed by a fresh read, so the cached list matches the database after every
 * change. Login state is held in ActiveDbUser, and user lookups are limited to the app identified
 * by _appId. Subclasses supply the readers, the app id and the loading in
 * ConnectDatabaseAndLoadAllData.
 */
using Microsoft.Maui.Networking;
using Common.Maui.Data;
using Microsoft.Maui.Devices;
using Common.Maui.Database.Reader;
using Common.Maui.Database.Sql;
using Common.Maui.Database.Enums;
using Common.Maui.Settings;

namespace Common.Maui.Service;

public abstract class DataServiceBase : IDataServiceBase {
	protected const int RELOAD_TIME_DIFF_MIN = 1;

	protected IDatabaseReaderBase _dbReader;
	protected IDatabaseReaderBase _adminReader;
	protected int _appId;

	protected DateTime _lastReloadTimeStamp;
	protected bool _alreadyLogged;
	protected bool _realoadDataIfNeeded;

	protected List<DbApp> _allDbApps;
	protected List<DbUser> _allDbUsers;
	protected List<UnitData> _allUnitData;

	public DatabaseSettingsBase DbSettings { get; set; }

	public DbUser ActiveDbUser { get; set; }

	public bool DatabaseSettingsHasChanged { get; set; }

	public bool SkipUpdateHomePage { get; set; }

	public DataServiceBase() {
		SkipUpdateHomePage = false;

		_lastReloadTimeStamp = DateTime.MinValue;
		_alreadyLogged = false;
		_realoadDataIfNeeded = true;

		_allDbApps = new List<DbApp>();
		_allDbUsers = new List<DbUser>();
		_allUnitData = new List<UnitData>();
	}

	/// <summary>
	/// Reports true once more than RELOAD_TIME_DIFF_MIN minutes have passed since the last reload.
	/// Because the timestamp starts at DateTime.MinValue, the first check is true. With a reload at
	/// 10:00, a check at 10:01:30 gives 1.5 &gt; 1 and returns true, while one at exactly 10:01
	/// gives 1 and returns false.
	/// </summary>
	protected bool ReloadDataNeeded() {
		if (!_realoadDataIfNeeded) {
			return false;
		}

		return (DateTime.Now - _lastReloadTimeStamp).TotalMinutes > RELOAD_TIME_DIFF_MIN;
	}

	public virtual Task ConnectDatabaseAndLoadAllData() => Task.CompletedTask;

	public bool HasNetwork() => Connectivity.NetworkAccess == NetworkAccess.Internet;

	#region unit data

	protected async Task LoadAllUnitDataFromDatabase() {
		_allUnitData = await _dbReader.GetData<UnitData>(new UnitDataSql());
	}

	#endregion unit data

	#region db app

	public bool HasDbApp(int appId) {
		if (_allDbApps == null || _allDbApps.Count < 1) {
			return false;
		}

		return _allDbApps.Exists(x => x.Id == appId);
	}

	#endregion db app

	#region db user

	public DbUser GetDbUser(int id) {
		if (_allDbUsers == null || _allDbUsers.Count < 1) {
			return null;
		}

		return _allDbUsers.Find(x => x.Id == id);
	}

	/// <summary>
	/// Compares names case-insensitively through ToLower and only among users of the current
	/// _appId, so the same name may exist under another app.
	/// </summary>
	public bool HasDbUserName(string userName) {
		if (_allDbUsers == null || _allDbUsers.Count < 1) {
			return false;
		}

		return _allDbUsers.Exists(x => x.AppId == _appId && x.UserName.ToLower().Equals(userName.ToLower()));
	}

	public bool HasDbUserLoggedIn() => ActiveDbUser != null;

	/// <summary>
	/// Re-reads all users before matching, so accounts added elsewhere can log in. ActiveDbUser
	/// becomes null when no active user of this app matches both the name and the exact password.
	/// The return value reflects only whether the read succeeded, so callers check
	/// HasDbUserLoggedIn for the login outcome.
	/// </summary>
	public async Task<bool> LoginDbUser(string userName, string password) {
		try {
			_allDbUsers = await _adminReader.GetData<DbUser>(new DbUserSql());
			ActiveDbUser = _allDbUsers.Where(x => x.Active && x.AppId == _appId && x.UserName.ToLower().Equals(userName.ToLower()) && x.Password.Equals(password)).FirstOrDefault();
			return true;
		} catch {
			return false;
		}
	}

	public bool LogoutDbUser() {
		try {
			ActiveDbUser = null;
			return true;
		} catch {
			return false;
		}
	}

	/// <summary>
	/// Refreshes the user list first so the duplicate-name check sees current data. The new record
	/// gets id -1, today's date, the active flag and the device platform name. The list is read
	/// again afterwards to pick up the stored record.
	/// </summary>
	public async Task<bool> RegisterDbUser(string userName, string firstName, string lastName, string email, string password) {
		try {
			_allDbUsers = await _adminReader.GetData<DbUser>(new DbUserSql());
			if (HasDbUserName(userName)) {
				return false;
			}
			var result = await _adminReader.InsertData(new DbUserSql(), new(-1, _appId, userName, firstName, lastName, email, password, DateTime.Today, true, DeviceInfo.Current.Platform.ToString(), 2));
			_allDbUsers = await _adminReader.GetData<DbUser>(new DbUserSql());
			return result;
		} catch {
			return false;
		}
	}

	/// <summary>
	/// Works on the cached list, so the user must already be loaded. The cached object is changed
	/// in place before the update is written.
	/// </summary>
	public async Task<bool> UpdateDbUserPassword(int id, string oldPassword, string newPassword) {
		try {
			DbUser realUser = _allDbUsers.Where(x => x.Id == id).FirstOrDefault();
			if (realUser != null && realUser.Password.Equals(oldPassword)) {
				realUser.Password = newPassword;
			} else {
				return false;
			}
			return await _adminReader.UpdateData(new DbUserSql(), realUser);
		} catch {
			return false;
		}
	}

	public async Task<bool> UpdateDbUser(DataBase data) {
		try {
			if (data == null) {
				return false;
			}
			var result = await _adminReader.UpdateData(new DbUserSql(), (DbUser)data);
			_allDbUsers = await _adminReader.GetData<DbUser>(new DbUserSql());
			return result;
		} catch {
			return false;
		}
	}

	/// <summary>
	/// A user named exactly "demouser" (case-sensitive) is not deleted; an alert is shown instead.
	/// </summary>
	public async Task<bool> DeleteDbUser(int id) {
		try {
			if (id < 1) {
				return false;
			}

			DbUser user = GetDbUser(id);
			if (user != null && user.UserName.Equals("demouser")) {
				await Application.Current.MainPage.DisplayAlert(Localization.CommonResource.DemoUserTitle, Localization.CommonResource.CannotDeleteDemoUserInfo, Localization.CommonResource.OkTitle);
				return true;
			}

			var result = await _adminReader.DeleteData(new DbUserSql(id), id);
			_allDbUsers = await _adminReader.GetData<DbUser>(new DbUserSql());
			return result;
		} catch {
			return false;
		}
	}

	#endregion db user

	#region unit data

	/// <summary>
	/// Returns a new list sorted by name, so reordering it leaves the cache untouched.
	/// </summary>
	public List<UnitData> GetAllUnitData() => _allUnitData.OrderBy(x => x.Name).ToList();

	public UnitData GetUnitData(int id) {
		if (_allUnitData == null || _allUnitData.Count < 1) {
			return null;
		}

		return _allUnitData.Find(x => x.Id == id);
	}

	public string GetUnitDataAbbr(int id) {
		if (_allUnitData == null || _allUnitData.Count < 1) {
			return null;
		}

		return _allUnitData.Where(x => x.Id == id).Select(x => x.Abbr).FirstOrDefault();
	}

	/// <summary>
	/// The cache is reloaded even when the insert reports failure.
	/// </summary>
	public async Task<bool> InsertUnitData(DataBase data) {
		var result = await _dbReader.InsertData(new UnitDataSql(), (UnitData)data);
		await LoadAllUnitDataFromDatabase();
		return result;
	}

	public async Task<bool> UpdateUnitData(DataBase data) {
		var result = await _dbReader.UpdateData(new UnitDataSql(), (UnitData)data);
		await LoadAllUnitDataFromDatabase();
		return result;
	}

	public async Task<bool> DeleteUnitData(int id) {
		if (id < 1) {
			return false;
		}

		var result = await _dbReader.DeleteData(new UnitDataSql(id), id);
		await LoadAllUnitDataFromDatabase();
		return result;
	}

	#endregion unit data

	#region tipps

	public async Task<List<Tipps>> GetAllTipps() => await _adminReader.GetData<Tipps>(new TippsSql(QueryType.Filter, _appId));

	#endregion
}
