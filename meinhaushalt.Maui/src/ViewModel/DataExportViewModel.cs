/*
 * Exports the app's data to a CSV file when its command runs. It gathers shopping list entries,
 * storage entries, storage places and units from the data service, fills in each storage entry's
 * display fields, and hands everything to CsvWriter with a path built from the local-path setting.
 * IsBusy is held for the whole run, and the user sees either a success alert or an error alert.
 */
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using meinhaushalt.Maui.Database;
using meinhaushalt.Maui.Service;
using Common.Maui.Localization;
using Microsoft.Maui.Controls;
using Common.Maui.Service;
using Common.Maui.ViewModel;

namespace meinhaushalt.Maui.ViewModel
{
    public class DataExportViewModel : BaseViewModel
    {
        private readonly IDataService _service;

        /// <summary>
        /// The getter builds a new Command on every read.
        /// </summary>
        public ICommand ExportToCsvCommand => new Command(ExportToCsv);


        public DataExportViewModel(IDataService service, IAdService adService) : base(adService)
        {
            _service = service;
            UpdateAction = UpdateData;

            Title = CommonResource.DataExportTitle;
        }

        private async void ExportToCsv(object arg)
        {
            // Stays false unless WriteData reports success, so the finally block shows the error
            // alert both when an exception is thrown and when WriteData returns false.
            bool isOk = false;

            try
            {
                IsBusy = true;
                var shoppingListData = await _service.GetShoppingListData(false);

                var storageListData = await _service.GetAllStorageListData();
                // Before writing, each storage entry gets its place name, place color and unit
                // abbreviation, looked up by its ids.
                foreach (var item in storageListData)
                {
                    item.StoragePlaceText = await _service.GetStoragePlaceName(item.StoragePlaceId);
                    item.StoragePlaceColor = await _service.GetStoragePlaceColor(item.StoragePlaceId);
                    item.UnitText = _service.GetUnitDataAbbr(item.UnitId);
                }

                var storagePlaceData = await _service.GetAllStoragePlace();
                var unitData = _service.GetAllUnitData();


                // Uses the same MainSettings.LocalPath that SettingsViewModel edits; the file name
                // itself is fixed.
                var fileName = Path.Combine(Settings.MainSettings.LocalPath, "meinhaushalt.csv");

                var writer = new CsvWriter();
                isOk = await writer.WriteData(shoppingListData, storageListData, storagePlaceData, unitData, fileName, _service);
                if (isOk)
                {
                    await Application.Current.MainPage.DisplayAlert(CommonResource.SuccessfulSaved, CommonResource.SuccessfulWrittenData, CommonResource.OkTitle);
                }
            }
            catch (System.Exception e)
            {
                MyLogger.MyLog.Instance.Error(e, "Error while writing data.");
            }
            finally
            {
                if (!isOk)
                {
                    await Application.Current.MainPage.DisplayAlert(CommonResource.ErrorTitle, CommonResource.ErrorWritingData, CommonResource.OkTitle);
                }

                IsBusy = false;
            }
        }

        /// <summary>
        /// There is nothing to refresh on this page, so the task completes at once.
        /// </summary>
        private Task UpdateData(bool forceReset = false)
        {
            return Task.CompletedTask;
        }
    }
}
