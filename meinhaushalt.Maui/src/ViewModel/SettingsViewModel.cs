/*
 * Edits the local path that other code reads from MainSettings, such as the CSV export location.
 * LoadData copies the stored path into LocalPath on a background task, and SaveData writes it back
 * and confirms with an alert. Initialize wraps the base initialization so that its exceptions are
 * logged instead of passed on.
 */
using meinhaushalt.Maui.MyLogger;
using meinhaushalt.Maui.Service;
using meinhaushalt.Maui.Settings;
using Common.Maui.Localization;
using Microsoft.Maui.Controls;
using System.Threading.Tasks;
using Common.Maui.Navigation;
using Common.Maui.Service;
using Common.Maui.ViewModel;

namespace meinhaushalt.Maui.ViewModel
{
    public class SettingsViewModel : BaseViewModel
    {
        private readonly IDataService _service;
        
        private string _localPath;

        public SettingsViewModel(IDataService service, INavigationService navigationService, IAdService adService) : base(adService)
        {
            _service = service;
            _navigationService = navigationService;

            Title = CommonResource.SettingsTitle;
        }

        public string LocalPath
        {
            get => _localPath;
            set => SetProperty(ref _localPath, value);
        }

        protected override async void SaveData(object arg)
        {
            try
            {
                IsBusy = true;
                // Stored exactly as entered, with no check of the path.
                MainSettings.LocalPath = LocalPath;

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
            // The task is not awaited: LoadData returns a completed task at once, and LocalPath
            // and IsBusy change later on a thread-pool thread.
            Task.Run(() =>
            {
                try
                {
                    IsBusy = true;
                    LocalPath = Settings.MainSettings.LocalPath;
                }
                catch (System.Exception ex)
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
        /// Exceptions from base.Initialize are logged and swallowed, so callers awaiting Initialize
        /// never see them.
        /// </summary>
        public override async Task Initialize()
        {
            try
            {
                await base.Initialize();
            }
            catch (System.Exception e)
            {
                MyLog.Instance.Error(e);
            }
        }
    }
}
