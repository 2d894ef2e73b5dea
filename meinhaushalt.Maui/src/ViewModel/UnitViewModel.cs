/*
 * Drives the units screen: a name-sorted list of all units plus one popup for adding or editing a
 * unit's name and abbreviation. The constructor hands local reset, load and show methods, and the
 * data service's unit insert, update and delete calls, to the base view model as actions. LoadData
 * runs on the main thread. It either loads the unit with the current positive Id into the fields
 * and opens the edit popup, or clears the fields, and then rebuilds the list. SaveData sends a
 * UnitData built from Id, Name and Abbr to the base Save.
 */
using CommunityToolkit.Maui.Core.Extensions;
using Common.Maui.Data;
using Common.Maui.Localization;
using Common.Maui.Navigation;
using Common.Maui.Service;
using Common.Maui.ViewModel;
using Syncfusion.Maui.Popup;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Maui.ApplicationModel;
using meinhaushalt.Maui.Service;
using meinhaushalt.Maui.MyLogger;

namespace meinhaushalt.Maui.ViewModel;

public class UnitViewModel : BaseViewModel
{
    private readonly IDataService _service;

    /// <summary>
    /// Not assigned in this class. It must be set before ShowEditPopup or ShowAddPopup run, because
    /// both call Show on it directly.
    /// </summary>
    public SfPopup EditPopup { get; set; }

    public ICommand ShowEditPopupCommand
    {
        get
        {
            // The command argument is ignored, so the command always opens the popup in add mode.
            return new Command(arg => { ShowAddPopup(); });
        }
    }

    public UnitViewModel(IDataService service, INavigationService navigationService,
        IAdService adService) : base(adService)
    {
        _service = service;
        _navigationService = navigationService;

        CancelAction = ResetData;
        UpdateAction = LoadData;
        ShowAction = ShowData;

        DbUpdateAction = _service.UpdateUnitData;
        DbInsertAction = _service.InsertUnitData;
        DbDeleteAction = _service.DeleteUnitData;

        // Starts with an empty collection, so bindings have a list before the first LoadData.
        _items = new ObservableCollection<UnitData>();

        Title = CommonResource.UnitsTitle;
    }

    #region Items

    private ObservableCollection<UnitData> _items;

    public ObservableCollection<UnitData> Items
    {
        get { return _items; }
        set { SetProperty(ref _items, value); }
    }

    #endregion

    #region Name

    private string? _name;

    public string? Name
    {
        get { return _name; }
        set { SetProperty(ref _name, value); }
    }

    #endregion

    #region Abbr

    private string _abbr;

    public string Abbr
    {
        get { return _abbr; }
        set { SetProperty(ref _abbr, value); }
    }

    #endregion

    #region PopupHeaderTitle

    private string _popupHeaderTitle;

    public string PopupHeaderTitle
    {
        get { return _popupHeaderTitle; }
        set { SetProperty(ref _popupHeaderTitle, value); }
    }

    #endregion

    #region PopupMode

    private PopupButtonAppearanceMode _popupMode = PopupButtonAppearanceMode.OneButton;

    public PopupButtonAppearanceMode PopupMode
    {
        get { return _popupMode; }
        set { SetProperty(ref _popupMode, value); }
    }

    #endregion

    protected override async void SaveData(object? obj)
    {
        // Id is -1 for a new unit and the stored id when editing.
        var data = new UnitData(Id, Name, Abbr);

        await Save(data, true);
    }

    protected override Task LoadData(bool forceReset = false)
    {
        // The whole load, including the service reads, runs on the main thread, so the bound
        // property updates happen there. The returned task completes when the async lambda
        // finishes.
        return MainThread.InvokeOnMainThreadAsync(async () =>
        {
            try
            {
                IsBusy = true;

                // Id < 0 => Add item

                if (!forceReset && Id > 0)
                {
                    // edit item

                    var data = _service.GetUnitData(Id);
                    // GetUnitData is not awaited, so the read runs synchronously on the main
                    // thread. A null result keeps the fields and opens no popup.
                    if (data != null)
                    {
                        await ShowData(data);
                    }
                }
                else
                {
                    // add item

                    await ResetData();
                }

                // The list is read synchronously and replaced by a new collection sorted by Name.
                // Under the default string comparer, a null Name sorts first.
                var items = _service.GetAllUnitData();
                Items = items.OrderBy(x => x.Name).ToObservableCollection();
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed. The finally block still clears IsBusy.
                MyLog.Instance.Error(e);
            }
            finally
            {
                IsBusy = false;
            }
        });
    }

    private Task ShowData(DataBase data)
    {
        // Callers must pass a UnitData, because any other type makes the cast null and the reads
        // below throw.
        var unit = data as UnitData;

        Id = unit.Id;
        Name = unit.Name;
        Abbr = unit.Abbr;

        ShowEditPopup();

        return Task.CompletedTask;
    }

    private Task ResetData()
    {
        // Id -1 marks a new record, since LoadData treats only positive ids as existing ones.
        Id = -1;
        Name = string.Empty;
        Abbr = string.Empty;

        return Task.CompletedTask;
    }

    private void ShowEditPopup()
    {
        PopupHeaderTitle = CommonResource.EditTitle;
        // Edit mode shows two buttons, while add mode shows one.
        PopupMode = PopupButtonAppearanceMode.TwoButton;
        EditPopup.Show();
    }

    private void ShowAddPopup()
    {
        // ResetData finishes synchronously, so the fields are empty before the popup opens.
        _ = ResetData();
        PopupHeaderTitle = CommonResource.AddTitle;
        PopupMode = PopupButtonAppearanceMode.OneButton;
        EditPopup.Show();
    }
}
