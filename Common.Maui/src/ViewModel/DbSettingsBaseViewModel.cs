/*
 * Holds the state and commands for a database settings page: login fields, visibility flags and
 * three popup forms for registering, changing the password and editing user data. Each Show
 * command resets or prefills its form model, then shows the SfPopup that is the first child of the
 * matching container. Derived views must assign the three containers before these commands run.
 * Submit commands check form validity and then call the data service for _service.ActiveDbUser.
 * Local state changes only after the service reports success, and a false result or an exception
 * both lead to one error alert.
 */
using System.Windows.Input;
using Common.Maui.Data;
using Common.Maui.Navigation;
using Common.Maui.Service;
using Common.Maui.Settings;
using Syncfusion.Maui.Popup;
using Common.Maui.Localization;
using Common.Maui.Helper;
using Common.Maui.Templates;

namespace Common.Maui.ViewModel;

public abstract class DbSettingsBaseViewModel : BaseViewModel
{
    protected readonly IDataServiceBase _service;

    private string _userName;
    private string _password;
    private bool _showLogout;
    private bool _showLogin;

    private bool _hasLocalDatabase;
    private bool _hasServerDatabase = false;

    private string _currentUserInfo;

    /// <summary>
    /// Password value saved when the change-password popup opens, so CancelChangePassword can put
    /// it back; cleared after a cancel or a successful change.
    /// </summary>
    private string _currentPassword;

    /// <summary>
    /// Each container is expected to hold an SfPopup as its first child; the Show methods do
    /// nothing when it is empty or holds another type.
    /// </summary>
    public StackLayout RegisterContainer { get; set; }
    public StackLayout ChangePasswordContainer { get; set; }
    public StackLayout UpdateUserDataContainer { get; set; }

    public ICommand ShowRegisterPopupCommand => new Command(ShowRegisterPopup);
    public ICommand ShowChangePasswordPopupCommand => new Command(ShowChangePasswordPopup);
    public ICommand CancelPopupCommand => new Command(CancelPopup);
    public ICommand CancelChangePasswordCommand => new Command(CancelChangePassword);
    public ICommand ShowUpdateUserDataPopupCommand => new Command(ShowUpdateUserDataPopup);
    public ICommand ChangePasswordCommand => new Command(ChangePassword);
    public ICommand UpdateUserDataCommand => new Command(UpdateUserData);
    public ICommand DeleteUserCommand => new Command(DeleteUser);
    

    public DbSettingsBaseViewModel(IDataServiceBase service, INavigationService navigationService, IAdService adService) : base (adService)
    {
        _service = service;
        _navigationService = navigationService;
        // Form models are created up front so the popups bind to non-null objects before any Show
        // command runs.
        RegisterFormInput = new RegisterFormModel();
        ChangePasswordFormInput = new ChangePasswordFormModel();
        UpdateUserDataFormInput = new UpdateUserDataFormModel();

        Title = CommonResource.DatabasePlaceholder;
    }

    public RegisterFormModel RegisterFormInput { get; set; }
    public ChangePasswordFormModel ChangePasswordFormInput { get; set; }
    public UpdateUserDataFormModel UpdateUserDataFormInput { get; set; }

    public string UserName
    {
        get { return _userName; }
        set { SetProperty(ref _userName, value); }
    }
    public string Password
    {
        get { return _password; }
        set { SetProperty(ref _password, value); }
    }

    public bool ShowLogin
    {
        get { return _showLogin; }
        set { SetProperty(ref _showLogin, value); }
    }

    public bool ShowLogout
    {
        get { return _showLogout; }
        set { SetProperty(ref _showLogout, value); }
    }


    public bool HasLocalDatabase
    {
        get { return _hasLocalDatabase; }
        set { SetProperty(ref _hasLocalDatabase, value); }
    }
    public bool HasServerDatabase
    {
        get { return _hasServerDatabase; }
        set { SetProperty(ref _hasServerDatabase, value); }
    }


    public string CurrentUserInfo
    {
        get { return _currentUserInfo; }
        set { SetProperty(ref _currentUserInfo, value); }
    }

    /// <summary>
    /// Keeps the two flags opposite: SetLoggedInOut(true) gives ShowLogin true and ShowLogout
    /// false, and false gives the reverse.
    /// </summary>
    protected void SetLoggedInOut(bool showLogin)
    {
        ShowLogin = showLogin;
        ShowLogout = !showLogin;
    }

    /// <summary>
    /// Clears the login fields synchronously; callers discard the returned Task.
    /// </summary>
    private Task ResetData()
    {
        UserName = string.Empty;
        Password = string.Empty;
        return Task.CompletedTask;
    }

    private void CancelPopup(object arg)
    {
        _ = ResetData();
    }
    /// <summary>
    /// Restores the Password stored by ShowChangePasswordPopup, undoing the blanking done when the
    /// popup opened.
    /// </summary>
    private void CancelChangePassword(object arg)
    {
        Password = _currentPassword;
        _currentPassword = string.Empty;
    }

    protected void ShowUpdateUserDataPopup(object arg)
    {
        // A negative Id returns here before GetDbUser is called, so no popup opens.
        if (_service.ActiveDbUser.Id < 0)
            return;

        DbUser activeUser = _service.GetDbUser(_service.ActiveDbUser.Id);

        UpdateUserDataFormInput.FirstName = activeUser.FirstName;
        UpdateUserDataFormInput.LastName = activeUser.LastName;
        UpdateUserDataFormInput.Email = activeUser.Email;

        // Clears the stored validity state for this form before showing it; UpdateUserData reads
        // IsUpdateUserDataFormValid.
        DataFormSettings.ResetUpdateUserDataFormValid();

        if (UpdateUserDataContainer.Children.FirstOrDefault() is SfPopup currentPopup)
        {
            currentPopup.Show();
        }
    }
    protected void ShowRegisterPopup(object arg)
    {
        _ = ResetData();

        if (RegisterContainer.Children.FirstOrDefault() is SfPopup currentPopup)
        {
            currentPopup.Show();
        }
    }
    protected void ShowChangePasswordPopup(object arg)
    {
        // Saves the bound password and blanks it while the popup is open; CancelChangePassword or
        // a successful ChangePassword settles the value later.
        _currentPassword = Password;
        Password = string.Empty;

        DataFormSettings.ResetChangePasswordDataFormValid();

        if (ChangePasswordContainer.Children.FirstOrDefault() is SfPopup currentPopup)
        {
            currentPopup.Show();
        }
    }

    private async void ChangePassword(object arg)
    {
        if (!DataFormSettings.IsChangePasswordDataFormValid)
        {
            await Application.Current.MainPage.DisplayAlert(CommonResource.ErrorTitle, CommonResource.ErrorEnterAllData, CommonResource.OkTitle);
            return;
        }

        // The finally block also runs after the early return on a false result, so both that path
        // and an exception end in the same error alert.
        bool hasError = false;
        try
        {
            bool success = await _service.UpdateDbUserPassword(_service.ActiveDbUser.Id, ChangePasswordFormInput.CurrentPassword, ChangePasswordFormInput.NewPassword);
            if (!success)
            {
                hasError = true;
                return;
            }

            // Reached only on success: the new password goes to both the bound property and
            // _service.DbSettings. On failure Password stays blank and _currentPassword is kept
            // for a later cancel.
            Password = ChangePasswordFormInput.NewPassword;
            _service.DbSettings.Password = Password;
            _currentPassword = string.Empty;

            await MessageHelper.ShowGreenToast(CommonResource.SuccessfulSetNewPassword, 2);
        }
        catch (Exception)
        {
            hasError = true;
        }
        finally
        {
            if (hasError)
            {
                await Application.Current.MainPage.DisplayAlert(CommonResource.ErrorTitle, CommonResource.ErrorChangePassword, CommonResource.OkTitle);
            }
        }
    }

    private async void UpdateUserData()
    {
        if (!DataFormSettings.IsUpdateUserDataFormValid)
        {
            await Application.Current.MainPage.DisplayAlert(CommonResource.ErrorTitle, CommonResource.ErrorEnterAllData, CommonResource.OkTitle);
            return;
        }
        // Checked after the validity alert, so a valid form with no active user returns silently.
        if (_service.ActiveDbUser.Id < 0)
            return;

        bool hasError = false;
        try
        {
            DbUser dbUser =  _service.GetDbUser(_service.ActiveDbUser.Id);

            // Copies the form values onto a freshly loaded user, so fields not in the form keep
            // their stored values.
            dbUser.FirstName = UpdateUserDataFormInput.FirstName;
            dbUser.LastName = UpdateUserDataFormInput.LastName;
            dbUser.Email = UpdateUserDataFormInput.Email;

            bool success = await _service.UpdateDbUser(dbUser);
            if (!success)
            {
                hasError = true;
                return;
            }

            // ActiveDbUser and CurrentUserInfo change only after UpdateDbUser reports success.
            _service.ActiveDbUser = dbUser;
            SetCurrentUserInfo();

            await MessageHelper.ShowGreenToast(CommonResource.SuccessfulSetUserData, 2);
        }
        catch (Exception)
        {
            hasError = true;
        }
        finally
        {
            if (hasError)
            {
                await Application.Current.MainPage.DisplayAlert(CommonResource.ErrorTitle, CommonResource.ErrorUpdateUserData, CommonResource.OkTitle);
            }
        }
    }

    private async void DeleteUser()
    {
        if (_service.ActiveDbUser.Id < 0)
            return;

        // A two-button DisplayAlert returns true for the accept button (OkTitle), so choosing
        // Cancel leaves the user untouched.
        if (!await Application.Current.MainPage.DisplayAlert(CommonResource.DeleteTitle, CommonResource.DeleteUserQuestion, CommonResource.OkTitle, CommonResource.CancelTitle))
            return;

        bool hasError = false;
        try
        {
            if (!await _service.DeleteDbUser(_service.ActiveDbUser.Id))
            {
                hasError = true;
                return;
            }

            // The stored user name is cleared and LoadData reloads the page state; if LoadData
            // throws, the error alert shows instead of the toast.
            _service.DbSettings.User = string.Empty;
            await LoadData();
            await MessageHelper.ShowGreenToast(CommonResource.SuccessfulDeletedUser, 2);
        }
        catch (Exception)
        {
            hasError = true;
        }
        finally
        {
            if (hasError)
            {
                await Application.Current.MainPage.DisplayAlert(CommonResource.ErrorTitle, CommonResource.ErrorDeleteUser, CommonResource.OkTitle);
            }
        }
    }


    /// <summary>
    /// Returns true at the first character of the set found in newPassword, e.g. "abc!1" matches
    /// '!'; an empty string returns false, and a null argument throws when Contains is called.
    /// </summary>
    protected bool HasSpecialCharacter(string newPassword)
    {
        var specialChars = @"%!@#$%^&*()?/>.<,:;'\|}]{[_~`+=-" + "\"";
        foreach (var item in specialChars.ToCharArray())
        {
            if (newPassword.Contains(item))
            {
                return true;
            }
        }
        return false;
    }

    protected void SetCurrentUserInfo()
    {
        // Builds two lines separated by CRLF, the second holding first and last name joined by a
        // space; null names become empty in the concatenation.
        CurrentUserInfo = "Angemeldet als\r\n" + _service.ActiveDbUser.FirstName + " " + _service.ActiveDbUser.LastName;
    }
}
