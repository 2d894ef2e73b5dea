/*
 * Manages the database account page: loading stored credentials, logging a database user in or
 * out, registering a new user and creating that user's database. Each successful action writes
 * user, password and the local-database flag into the service's DbSettings, sets
 * DatabaseSettingsHasChanged, and then calls ConnectDatabaseAndLoadAllData to reload data for the
 * new setup. LoadData chooses login or logout from the stored settings. SetLoggedInOut(false)
 * follows a successful login or database creation, and SetLoggedInOut(true) follows a logout or a
 * failed login or registration. Failures are logged and reported with an error alert.
 */
using meinhaushalt.Maui.MyLogger;
using meinhaushalt.Maui.Service;
using meinhaushalt.Maui.Settings;
using Common.Maui.Localization;
using Common.Maui.Settings;
using Microsoft.Maui.Controls;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Maui.Navigation;
using Common.Maui.Service;
using Common.Maui.ViewModel;

namespace meinhaushalt.Maui.ViewModel
{
    public class DbSettingsViewModel : DbSettingsBaseViewModel
    {
        /// <summary>
        /// Each getter returns a new Command; the handlers are async void, so the command does not
        /// await them.
        /// </summary>
        public ICommand LoginDbUserCommand => new Command(LoginDbUser);
        public ICommand LogoutDbUserCommand => new Command(LogoutDbUser);
        public ICommand RegisterDbUserCommand => new Command(RegisterDbUser);

        public DbSettingsViewModel(IDataService service, INavigationService navigationService, IAdService adService) :
            base(service, navigationService, adService)
        {
        }

        /// <summary>
        /// Saves the form values without logging in; any exception from the reload is logged and
        /// shown as an error alert.
        /// </summary>
        protected override async void SaveData(object arg)
        {
            try
            {
                IsBusy = true;
                _service.DbSettings.User = UserName;
                _service.DbSettings.Password = Password;
                _service.DbSettings.HasLocalDatabase = HasLocalDatabase;
                // The settings and the change flag are all written before the reload runs.
                _service.DatabaseSettingsHasChanged = true;

                await _service.ConnectDatabaseAndLoadAllData();

                await Application.Current.MainPage.DisplayAlert(CommonResource.SuccessfulSaved,
                    CommonResource.SuccessfulWrittenData,
                    CommonResource.OkTitle);
            }
            catch (System.Exception e)
            {
                MyLog.Instance.Error(e, "Error while saving data.");
                await Application.Current.MainPage.DisplayAlert(CommonResource.ErrorTitle,
                    CommonResource.ErrorWritingData,
                    CommonResource.OkTitle);
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected override Task LoadData(bool forceReset = false)
        {
            try
            {
                IsBusy = true;

                UserName = _service.DbSettings.User;
                Password = _service.DbSettings.Password;
                HasLocalDatabase = _service.DbSettings.HasLocalDatabase;
                // Server mode is always the opposite of local mode.
                HasServerDatabase = !HasLocalDatabase;

                // The && keeps UserName.Equals from running when no one is logged in; the user
                // info is shown only when the logged-in name matches the stored one.
                if (_service.HasDbUserLoggedIn() && UserName.Equals(_service.ActiveDbUser.UserName))
                {
                    SetCurrentUserInfo();
                }

                // Local mode or incomplete credentials lead to logout. For example,
                // HasLocalDatabase false with a user name but an empty password still logs out.
                // Only a remote setup with both values present tries to log in.
                if (HasLocalDatabase || string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password))
                {
                    // LoginDbUser and LogoutDbUser are async void, so LoadData returns and clears
                    // IsBusy before they finish.
                    LogoutDbUser(null);
                }
                else
                {
                    LoginDbUser(null);
                }

                return Task.CompletedTask;
            }
            catch (System.Exception e)
            {
                MyLog.Instance.Error(e);
                return Task.CompletedTask;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void LoginDbUser(object arg)
        {
            var hasError = false;
            try
            {
                // A false result or a null ActiveDbUser both count as failure. The early return
                // still runs the finally block, which switches to the logged-out state and shows
                // the error alert.
                if (!await _service.LoginDbUser(UserName, Password) || _service.ActiveDbUser == null)
                {
                    hasError = true;
                    return;
                }

                // Credentials are stored only after a successful login.
                _service.DbSettings.User = UserName;
                _service.DbSettings.Password = Password;
                _service.DbSettings.HasLocalDatabase = HasLocalDatabase;
                _service.DatabaseSettingsHasChanged = true;

                await _service.ConnectDatabaseAndLoadAllData();

                SetLoggedInOut(false);
                CurrentUserInfo = $"Angemeldet als\r\n{_service.ActiveDbUser.FirstName} {_service.ActiveDbUser.LastName}";
            }
            catch (System.Exception e)
            {
                MyLog.Instance.Error(e);
                hasError = true;
            }
            finally
            {
                if (hasError)
                {
                    SetLoggedInOut(true);
                    await Application.Current.MainPage.DisplayAlert(CommonResource.ErrorTitle,
                        CommonResource.ErrorLoginTryAgain,
                        CommonResource.OkTitle);
                }
            }
        }

        private async void LogoutDbUser(object arg)
        {
            var hasError = false;
            try
            {
                // If the service refuses the logout, nothing is cleared and SetLoggedInOut is not
                // called; only the error alert appears.
                if (!_service.LogoutDbUser())
                {
                    hasError = true;
                    return;
                }

                // Both the form and the stored credentials are emptied, so the next LoadData finds
                // an empty user name and takes the logout path.
                UserName = string.Empty;
                Password = string.Empty;
                _service.DbSettings.User = UserName;
                _service.DbSettings.Password = Password;
                _service.DbSettings.HasLocalDatabase = HasLocalDatabase;
                _service.DatabaseSettingsHasChanged = true;

                await _service.ConnectDatabaseAndLoadAllData();

                SetLoggedInOut(true);
                CurrentUserInfo = string.Empty;
            }
            catch (System.Exception e)
            {
                MyLog.Instance.Error(e);
                hasError = true;
            }
            finally
            {
                if (hasError)
                {
                    await Application.Current.MainPage.DisplayAlert(CommonResource.ErrorTitle,
                        CommonResource.ErrorLoginTryAgain,
                        CommonResource.OkTitle);
                }
            }
        }

        private async void RegisterDbUser(object arg)
        {
            // Checked before anything else; an invalid form only shows an alert and changes no
            // state.
            if (!DataFormSettings.IsRegisterDataFormValid)
            {
                await Application.Current.MainPage.DisplayAlert(CommonResource.ErrorTitle,
                CommonResource.ErrorEnterAllData,
                CommonResource.OkTitle);
                return;
            }

            var hasError = false;
            try
            {
                // The form credentials are copied first, so the following login uses the values
                // just registered.
                UserName = RegisterFormInput.UserName;
                Password = RegisterFormInput.Password;

                var res = await _service.RegisterDbUser(RegisterFormInput.UserName,
                    RegisterFormInput.FirstName,
                    RegisterFormInput.LastName,
                    RegisterFormInput.Email,
                    RegisterFormInput.Password);

                if (!res)
                {
                    hasError = true;
                    return;
                }

                if (!await _service.LoginDbUser(UserName, Password) || _service.ActiveDbUser == null)
                {
                    hasError = true;
                    return;
                }

                CurrentUserInfo = $"Angemeldet als\r\n{_service.ActiveDbUser.FirstName} {_service.ActiveDbUser.LastName}";

                _service.DbSettings.User = RegisterFormInput.UserName;
                _service.DbSettings.Password = RegisterFormInput.Password;
                _service.DbSettings.HasLocalDatabase = HasLocalDatabase;
                _service.DatabaseSettingsHasChanged = true;

                await _service.ConnectDatabaseAndLoadAllData();

                await Application.Current.MainPage.DisplayAlert(CommonResource.SuccessfulRegistered,
                    CommonResource.SuccessfulRegisteredNowStartCreateDb,
                    CommonResource.OkTitle);

                // Database creation runs only after registration, login and the first reload have
                // succeeded. If it fails, the method returns with hasError still false, so only
                // the create-database alert appears and SetLoggedInOut is not called.
                var created = await SetupNewDb();
                if (!created)
                {
                    await Application.Current.MainPage.DisplayAlert(CommonResource.ErrorTitle,
                        CommonResource.ErrorCreateDatabase,
                        CommonResource.OkTitle);
                    return;
                }

                // Reloads again after creation, then switches to the logged-in state.
                await _service.ConnectDatabaseAndLoadAllData();
                SetLoggedInOut(false);
                await Application.Current.MainPage.DisplayAlert(CommonResource.SuccessfulDbCreated,
                    CommonResource.SuccessfulDbCreatedText,
                    CommonResource.OkTitle);
            }
            catch (System.Exception e)
            {
                MyLog.Instance.Error(e);
                hasError = true;
            }
            finally
            {
                if (hasError)
                {
                    SetLoggedInOut(true);
                    await Application.Current.MainPage.DisplayAlert(CommonResource.ErrorTitle,
                        CommonResource.ErrorRegisterTryAgain,
                        CommonResource.OkTitle);
                }
            }
        }

        /// <summary>
        /// Sets IsBusy and IsDbCreate for the creation and resets both in finally, including when
        /// an exception makes it return false. The exception, its message and its stack trace are
        /// logged as three separate entries.
        /// </summary>
        private async Task<bool> SetupNewDb()
        {
            try
            {
                IsBusy = true;
                IsDbCreate = true;
                return await ((IDataService)_service).CreateDb();
            }
            catch (System.Exception e)
            {
                MyLog.Instance.Error(e);
                MyLog.Instance.Error(e.Message);
                MyLog.Instance.Error(e.StackTrace);
                return false;
            }
            finally
            {
                IsBusy = false;
                IsDbCreate = false;
            }
        }
    }
}
