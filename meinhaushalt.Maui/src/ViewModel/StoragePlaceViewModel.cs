/*
 * Drives the storage place screen: a name-sorted list of all storage places plus one popup for
 * adding or editing a place's name and colour. The constructor hands local reset, load and show
 * methods, and the data service's insert, update and delete calls, to the base view model as
 * actions. LoadData either fills the fields from the place with the current Id and opens the edit
 * popup, or clears them for a new entry, then reloads the list. A separate colour menu edits the
 * colour through the shared MenuColorHex value, and _colorMenu records which field opened that
 * menu.
 */
using CommunityToolkit.Maui.Core.Extensions;
using Common.Maui.Data;
using Common.Maui.Localization;
using Common.Maui.Navigation;
using Common.Maui.Service;
using Common.Maui.ViewModel;
using meinhaushalt.Maui.Data;
using meinhaushalt.Maui.Localization;
using meinhaushalt.Maui.MyLogger;
using meinhaushalt.Maui.Service;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Popup;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace meinhaushalt.Maui.ViewModel;

public class StoragePlaceViewModel : BaseViewModel
{
    private readonly IDataService _service;

    /// <summary>
    /// Not assigned in this class. It must be set before any show path runs, because ShowEditPopup
    /// and ShowAddPopup call Show on it directly.
    /// </summary>
    public SfPopup EditPopup { get; set; }

    /// <summary>
    /// Runs ShowAddPopup, which clears the fields and opens the popup in add mode. Each get creates
    /// a new Command.
    /// </summary>
    public ICommand ShowEditPopupCommand
    {
        get { return new Command(ShowAddPopup); }
    }

    public ICommand ShowColorMenuPopupCommand
    {
        get
        {
            return new Command(ShowColorMenuPopup);
        }
    }

    public ICommand TakeColorCommand
    {
        get { return new Command(TakeColor); }
    }


    public StoragePlaceViewModel(IDataService service, INavigationService navigationService,
        IAdService adService) : base(adService)
    {
        _service = service;
        _navigationService = navigationService;

        CancelAction = ResetData;
        UpdateAction = LoadData;
        ShowAction = ShowData;

        // The database calls are passed as delegates taken from the service, so this class never
        // calls insert, update or delete itself.
        DbUpdateAction = _service.UpdateStoragePlace;
        DbInsertAction = _service.InsertStoragePlace;
        DbDeleteAction = _service.DeleteStoragePlace;

        // Starts with an empty collection, so bindings have a list before the first LoadData.
        _items = new ObservableCollection<Data.StoragePlace>();

        Title = AppResource.StoragePlaceTitle;
    }

    #region Items

    private ObservableCollection<Data.StoragePlace> _items;

    public ObservableCollection<Data.StoragePlace> Items
    {
        get { return _items; }
        set { SetProperty(ref _items, value); }
    }

    #endregion
    
    #region Name
    private string _name;

    public string Name
    {
        get { return _name; }
        set { SetProperty(ref _name, value); }
    }

    #endregion

    #region Color

    private string _color;

    public string Color
    {
        get { return _color; }
        set
        {
            SetProperty(ref _color, value);
            // Every assignment is parsed at once into ColorValue, so Color has to hold a hex
            // string that Color.FromArgb reads, such as "#008ab3" from ResetData. The parse reads
            // the property after SetProperty has stored the new value.
            ColorValue = Microsoft.Maui.Graphics.Color.FromArgb(Color);
        }
    }
    #endregion

    #region ColorValue

    private Color _colorValue;

    public Color ColorValue
    {
        get { return _colorValue; }
        set { SetProperty(ref _colorValue, value); }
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
        // Id is -1 for a new place and the stored id when editing, which determines which record
        // Save receives.
        var storage = new Data.StoragePlace(Id, Name, Color);

        await Save(storage, true);
    }
    
    protected override async Task LoadData(bool forceReset = false)
    {
        try
        {
            // The fields are chosen by Id. With Id 5 and forceReset false, place 5 is loaded and
            // the edit popup opens. With Id -1, or with forceReset true, the fields are cleared
            // instead.
            IsBusy = true;

            // Id < 0 => Add storage place

            if (!forceReset && Id > 0)
            {
                // edit storage

                var data = await _service.GetStoragePlace(Id);
                // If no record is found, the fields keep their old values and no popup opens.
                if (data != null)
                {
                    await ShowData(data);
                }
            }
            else
            {
                // add storage

                await ResetData();
            }

            // The list is reloaded in both branches. It is replaced by a new collection sorted by
            // name, which raises a single Items change.
            var storages = await _service.GetAllStoragePlace();
            Items = storages.OrderBy(x => x.Name).ToObservableCollection();
        }
        catch (Exception e)
        {
            // Load errors are logged and swallowed. The finally block still clears IsBusy, so the
            // busy state does not stick.
            MyLog.Instance.Error(e);
        }
        finally
        {
            IsBusy = false;
        }
    }

    private Task ShowData(DataBase data)
    {
        // The cast yields null for any other DataBase type, and the reads below would then throw,
        // so callers must pass a StoragePlace.
        var place = data as Data.StoragePlace;

        Id = place.Id;
        Name = place.Name;
        // Going through the Color setter also refreshes ColorValue.
        Color = place.ColorString;

        ShowEditPopup();

        return Task.CompletedTask;
    }

    private Task ResetData()
    {
        // Id -1 marks a new record, since LoadData treats only positive ids as existing ones.
        Id = -1;
        Name = string.Empty;
        // Resetting Color here also resets ColorValue through its setter.
        Color = "#008ab3";

        return Task.CompletedTask;
    }
        private void ShowEditPopup()
        {
            PopupHeaderTitle = CommonResource.EditTitle;
            // Edit mode shows two buttons, while ShowAddPopup uses one.
            PopupMode = PopupButtonAppearanceMode.TwoButton;
            EditPopup.Show();
        }

        private void ShowAddPopup()
        {
            // ResetData returns an already completed task, so the fields are cleared before the
            // popup opens.
            _ = ResetData();
            PopupHeaderTitle = CommonResource.AddTitle;
            PopupMode = PopupButtonAppearanceMode.OneButton;
            EditPopup.Show();
        }

        
    private void ShowColorMenuPopup(object arg)
    {
        // The command parameter names the field being edited. Only nameof(ColorValue) seeds
        // MenuColorHex; any other argument opens the menu with its previous value.
        _colorMenu = arg as string;
        if(_colorMenu == nameof(ColorValue))
        {
            MenuColorHex = Color;
        }

        // The colour popup is taken as the first child of ColorMenuContainer. If that child is
        // missing or is not an SfPopup, nothing is shown.
        var pop = ColorMenuContainer.Children.FirstOrDefault() as SfPopup;
        pop?.Show();
    }

    private void TakeColor(object arg)
    {
        // The chosen hex is copied back only when the menu was opened for ColorValue. The Color
        // setter then parses it into ColorValue.
        if(_colorMenu == nameof(ColorValue))
        {
            Color = MenuColorHex;
        }
    }

}
