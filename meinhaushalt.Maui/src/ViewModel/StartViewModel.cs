/*
 * Runs the start screen's connection sequence. LoadData checks for a network, connects to the
 * database and loads all data, opens DbSettingsPage when there is no connection or no logged-in
 * user, and then logs in. Without a network, it shows an alert, sets NoDbConnection and stops.
 * LoginDbUser fills CurrentUserInfo with the active user's name, either right away or after a
 * login with the stored DbSettings credentials.
 */
using meinhaushalt.Maui.MyLogger;
using meinhaushalt.Maui.Localization;
using meinhaushalt.Maui.Service;
using Common.Maui.Localization;
using Common.Maui.Navigation;
using Common.Maui.ViewModel;
using Common.Maui.Service;

namespace meinhaushalt.Maui.ViewModel;

public class StartViewModel : BaseViewModel
{
  private readonly IDataService _service;

  public StartViewModel(IDataService service, INavigationService navigationService, IAdService adService) : base(adService)
  {
    _service = service;
    _navigationService = navigationService;

    Title = CommonResource.StartTitle;
  }

  private bool _noDbConnection;
  public bool NoDbConnection
  {
    get
    {
      return _noDbConnection;
    }
    set
    {
      SetProperty(ref _noDbConnection, value);
    }
  }

  private string _currentUserInfo;
  public string CurrentUserInfo
  {
    get
    {
      return _currentUserInfo;
    }
    set
    {
      SetProperty(ref _currentUserInfo, value);
    }
  }

  protected override Task LoadData(bool forceReset = false)
  {

    // The work runs in the background with IsBusy set, and LoadData returns before it ends.
    Task.Run(async () =>
    {
      try
      {
        IsBusy = true;
        DisableUpdateData = true;

        if (!_service.HasNetwork())
        {
          // DisplayAlert touches the UI, so it runs on the main thread. Returning here skips
          // connecting and login, but the finally block still clears IsBusy.
          await MainThread.InvokeOnMainThreadAsync(() => App.Current.MainPage.DisplayAlert(CommonResource.NoInternetConnectionTitle, CommonResource.NoInternetConnectionWarning, CommonResource.OkTitle));
          NoDbConnection = true;
          return;
        }

        await _service.ConnectDatabaseAndLoadAllData();

        if (!_service.HasDbConnection() || !_service.HasDbUserLoggedIn())
        {
          // Navigation is posted to the main thread without waiting, so the lines below run at
          // once.
          MainThread.BeginInvokeOnMainThread(async () =>
          {
            await _navigationService.GoToAsync("DbSettingsPage");
            return;
          });
        }


        await _service.ConnectDatabaseAndLoadAllData();
        LoginDbUser();
      }
      catch (Exception ex)
      {
        MyLog.Instance.Error(ex);
      }
      finally
      {
        IsBusy = false;
      }
    });

    return Task.CompletedTask;
  }

  /// <summary>
  /// async void, so LoadData does not wait for the login to finish.
  /// </summary>
  private async void LoginDbUser()
  {
    if (_service.HasDbUserLoggedIn())
    {
      CurrentUserInfo = "Angemeldet als\r\n" + _service.ActiveDbUser.FirstName + " " + _service.ActiveDbUser.LastName;
      return;
    }

    bool hasError = false;
    try
    {
      var result = await _service.LoginDbUser(_service.DbSettings.User, _service.DbSettings.Password);

      if (!result)
      {
        hasError = true;
      }
    }
    catch (Exception ex)
    {
      MyLog.Instance.Error(ex);
      hasError = true;
    }
    finally
    {
      // Runs whether login succeeded, returned false or threw. The user text is set only when a
      // user is logged in, and the alert appears for a false result or an exception.
      if (_service.HasDbUserLoggedIn())
      {
        CurrentUserInfo = "Angemeldet als\r\n" + _service.ActiveDbUser.FirstName + " " + _service.ActiveDbUser.LastName;
      }
      if (hasError)
      {
        await MainThread.InvokeOnMainThreadAsync(() => App.Current.MainPage.DisplayAlert(CommonResource.ErrorTitle, CommonResource.ErrorLoginTryAgain, CommonResource.OkTitle));
      }
    }

  }
}
