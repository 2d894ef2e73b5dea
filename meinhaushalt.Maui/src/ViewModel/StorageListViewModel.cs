/*
 * Drives a storage-list screen: it loads storage places, units and item names from IDataService,
 * shows a filtered, name-sorted list of storage items, and edits one item at a time in an SfPopup.
 * Loading and refreshing run as fire-and-forget blocks on the main thread, so the Tasks they
 * return complete before the work does. Changing the place filter or the warn-only flag refreshes
 * the list at once, while editing the text filter restarts a 500 ms timer whose Elapsed handler
 * refreshes it. A barcode stored in settings opens the popup for the matching item, or for a new
 * item, and is cleared once it has been read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using Common.Maui.Data;
using Common.Maui.Helper;
using Common.Maui.Service;
using Common.Maui.ViewModel;
using meinhaushalt.Maui.Data;
using meinhaushalt.Maui.Localization;
using meinhaushalt.Maui.MyLogger;
using meinhaushalt.Maui.Service;
using meinhaushalt.Maui.Settings;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Core.Extensions;
using Syncfusion.Maui.Popup;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Timer = System.Timers.Timer;

namespace meinhaushalt.Maui.ViewModel
{
    /// <summary>
    /// View model for the storage list and its add/edit popup; field values such as Name and
    /// CountValue hold the item currently being edited, not a list row.
    /// </summary>
    public class StorageListViewModel : BaseViewModel
    {
        /// <summary>
        /// The only data source; every list, lookup, insert, update and delete goes through it.
        /// </summary>
        private readonly IDataService _service;

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="service"></param>
        public StorageListViewModel(IDataService service, Common.Maui.Navigation.INavigationService navigationService,
            IAdService adService) : base(adService)
        {
            _service = service;
            _navigationService = navigationService;
            // Elapsed fires on a thread-pool thread, which is why UpdateData marshals its work
            // onto the main thread.
            _filterDelayTimer = new Timer(500);
            _filterDelayTimer.Elapsed += FilterDelayTimerElapsed;

            // Hands the reset, refresh, show and database operations to the inherited action
            // properties, so the base class's shared flow runs this screen's own logic and storage
            // calls.
            CancelAction = ResetData;
            UpdateAction = UpdateData;
            ShowAction = ShowData;
            DbUpdateAction = _service.UpdateStorageListItem;
            DbInsertAction = _service.InsertStorageListItem;
            DbDeleteAction = _service.DeleteStorageListItem;

            AllStoragePlacesFilter = new ObservableCollection<StoragePlace>();
            AllStoragePlaces = new ObservableCollection<StoragePlace>();
            AllUnits = new ObservableCollection<UnitData>();

            _items = new ObservableCollection<StorageListItem>();
            Title = AppResource.StorageListTitle;
        }

        #endregion

        #region Methods.Commands Actions

        /// <summary>
        /// Stops the timer first so it fires once per pause in typing; System.Timers.Timer repeats
        /// by default.
        /// </summary>
        private void FilterDelayTimerElapsed(object sender, EventArgs e)
        {
            _filterDelayTimer.Stop();
            UpdateData();
        }

        #endregion

        #region Properties.Binding

        /// <summary>
        /// Binds to the CollectionView with the items.
        /// </summary>
        private ObservableCollection<StorageListItem> _items;

        public ObservableCollection<StorageListItem> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        private string _name;

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        private double _countValue;

        /// <summary>
        /// Just to have the query of the count
        /// </summary>
        public double CountValue
        {
            get => _countValue;
            set => SetProperty(ref _countValue, value);
        }

        private double _warnValue;

        public double WarnValue
        {
            get => _warnValue;
            set => SetProperty(ref _warnValue, value);
        }

        private string _barcode;

        /// <summary>
        /// Barcode.
        /// </summary>
        public string Barcode
        {
            get => _barcode;
            set => SetProperty(ref _barcode, value);
        }

        private DateTime _updateStamp;

        /// <summary>
        /// Last update.
        /// </summary>
        public DateTime UpdateStamp
        {
            get => _updateStamp;
            set => SetProperty(ref _updateStamp, value);
        }

        #endregion

        #region Properties.ViewLogic

        private bool _barcodeReaderVisible;
        public bool BarcodeReaderVisible
        {
            get => _barcodeReaderVisible;
            set => SetProperty(ref _barcodeReaderVisible, value);
        }


        private bool _scrollContainerVisible;
        public bool ScrollContainerVisible
        {
            get => _scrollContainerVisible;
            set => SetProperty(ref _scrollContainerVisible, value);
        }

        #endregion

        #region Properties.Data

        private List<string> _allNames;
        public List<string> AllNames
        {
            get => _allNames;
            set => SetProperty(ref _allNames, value);
        }

        #region Properties.StoragePlace

        /// <summary>
        /// Typed as object because the picker binding hands it in; UpdateData casts it to
        /// StoragePlace.
        /// </summary>
        private object _selectedStoragePlaceFilter;
        public object SelectedStoragePlaceFilter
        {
            get => _selectedStoragePlaceFilter;
            set
            {
                // Every assignment refreshes the list, including the one LoadData makes when it
                // selects the "Alle" entry.
                SetProperty(ref _selectedStoragePlaceFilter, value);
                UpdateData();
            }
        }


        private ObservableCollection<StoragePlace> _allStoragePlacesFilter;
        public ObservableCollection<StoragePlace> AllStoragePlacesFilter
        {
            get => _allStoragePlacesFilter;
            set => SetProperty(ref _allStoragePlacesFilter, value);
        }

        /// <summary>
        /// Holds a StoragePlace or string.Empty, which ResetData and LoadData use to mean no place;
        /// SaveData stores -1 for anything that is not a StoragePlace.
        /// </summary>
        private object _selectedStoragePlace;
        public object SelectedStoragePlace
        {
            get => _selectedStoragePlace;
            set => SetProperty(ref _selectedStoragePlace, value);
        }


        private ObservableCollection<StoragePlace> _allStoragePlaces;
        public ObservableCollection<StoragePlace> AllStoragePlaces
        {
            get => _allStoragePlaces;
            set => SetProperty(ref _allStoragePlaces, value);
        }

        #endregion

        #region Properties.Unit

        private object _selectedUnit;
        public object SelectedUnit
        {
            get => _selectedUnit;
            set => SetProperty(ref _selectedUnit, value);
        }


        private ObservableCollection<UnitData> _allUnits;
        public ObservableCollection<UnitData> AllUnits
        {
            get => _allUnits;
            set => SetProperty(ref _allUnits, value);
        }

        #endregion

        #region Filter

        private string _textFilter;

        public string TextFilter
        {
            get => _textFilter;
            set
            {
                // Only a real change restarts the timer, so each keystroke within 500 ms pushes
                // the refresh back; typing "milk" quickly refreshes once, 500 ms after the "k".
                if (_textFilter != value)
                {
                    _filterDelayTimer.Stop();
                    _filterDelayTimer.Start();
                }
                SetProperty(ref _textFilter, value);
            }
        }

        private Timer _filterDelayTimer;

        /// <summary>
        /// When set, UpdateData keeps only items whose ShowWarning is true.
        /// </summary>
        private bool _showWarnLimitItemsOnly;
        public bool ShowWarnLimitItemsOnly
        {
            get => _showWarnLimitItemsOnly;
            set
            {
                SetProperty(ref _showWarnLimitItemsOnly, value);
                UpdateData();
            }
        }
        #endregion

        #endregion

        #region Popup

        /// <summary>
        /// SFPopup.
        /// </summary>
        public SfPopup EditPopup { get; set; }

        private string _popupHeaderTitle;
        public string PopupHeaderTitle
        {
            get => _popupHeaderTitle;
            set => SetProperty(ref _popupHeaderTitle, value);
        }

        private PopupButtonAppearanceMode _popupMode;
        public PopupButtonAppearanceMode PopupMode
        {
            get => _popupMode;
            set => SetProperty(ref _popupMode, value);
        }

        #endregion

        /// <summary>
        /// Set a listitem data.
        /// </summary>
        /// <param name="arg"></param>
        protected override async void SaveData(object arg)
        {
            // -1 is the id saved when no place or unit is chosen.
            int storagePlaceId = -1;
            var unitId = -1;
            try
            {
                if (SelectedStoragePlace is StoragePlace)
                {
                    storagePlaceId = (SelectedStoragePlace as StoragePlace).Id;
                }

                // If SelectedUnit is not a UnitData, the cast yields null and the exception is
                // logged; unitId stays -1 and the save still goes ahead.
                if (SelectedUnit != null)
                {
                    unitId = (SelectedUnit as UnitData).Id;
                }
            }
            catch (Exception e)
            {
                MyLog.Instance.Error(e);
            }


            // Id is -1 after ResetData, so a new item carries -1 and an edited one keeps its own
            // id; the stamp is always the time of saving.
            var newData = new StorageListItem(Id, Name, storagePlaceId, unitId, CountValue, WarnValue, Barcode, DateTime.Now);
            await Save(newData, true);
        }

        /// <summary>
        /// Get all Items of the property "Items".
        /// </summary>
        protected override Task LoadData(bool forceReset = false)
        {
            // The returned Task is already complete while this block still runs; errors are
            // logged, not passed to the caller, and IsBusy is cleared in every case.
            _ = MainThread.InvokeOnMainThreadAsync(async () =>
               {
                   try
                   {
                       IsBusy = true;
                       BarcodeReaderVisible = false;
                       ScrollContainerVisible = true;
                       AllNames = await _service.GetAllStorageListDataNames();
                       AllStoragePlaces.Clear();
                       var allStoragePlacesData = await _service.GetAllStoragePlace();
                       allStoragePlacesData.ForEach(x => AllStoragePlaces.Add(x));

                       // Clears the edit picker's place before its list is refilled.
                       SelectedStoragePlace = String.Empty;
                       AllStoragePlacesFilter.Clear();
                       // The "Alle" entry with id -1 goes only into the filter list, after
                       // AllStoragePlaces has been filled, so the edit picker never offers it;
                       // UpdateData recognises it by its name.
                       allStoragePlacesData.Insert(0, new StoragePlace(-1, "Alle", string.Empty));
                       allStoragePlacesData.ForEach(x => AllStoragePlacesFilter.Add(x));
                       // This setter starts a refresh on its own.
                       SelectedStoragePlaceFilter = AllStoragePlacesFilter.ElementAt(0);

                       AllUnits.Clear();
                       // Unit data comes back synchronously; the first unit becomes the default
                       // selection.
                       _service.GetAllUnitData().ForEach(x => AllUnits.Add(x));
                       SelectedUnit = AllUnits.FirstOrDefault();

                       // An Id above 0 means an item was chosen for editing and opens the edit
                       // popup; otherwise the fields are reset for a new item.
                       if (!forceReset && Id > 0)
                       {
                           var myData = await _service.GetStorageListItem(Id);
                           if (myData != null)
                           {
                               await ShowData(myData);
                           }
                       }
                       else
                       {
                           await ResetData();
                       }

                       // If the refresh started by the filter assignment is still running,
                       // DisableUpdateData makes this call return without doing anything.
                       await UpdateData();

                       // A pending scan opens the popup after the list has loaded.
                       if (!string.IsNullOrEmpty(CurrentSettings.GetBarcodeScan()))
                       {
                           await ShowAddOrEditWithBarcodePopup();
                       }
                   }
                   catch (Exception e)
                   {
                       MyLog.Instance.Error(e);
                   }
                   finally
                   {
                       IsBusy = false;
                   }
               });

            return Task.CompletedTask;
        }

        private Task UpdateData(bool forceReset = false)
        {
            // A call made while a refresh is running is dropped, not queued.
            if (DisableUpdateData)
            {
                return Task.CompletedTask;
            }

            _ = MainThread.InvokeOnMainThreadAsync(async () =>
            {
                try
                {
                    DisableUpdateData = true;
                    IsBusy = true;

                    if (forceReset)
                    {
                        await ResetData();
                    }

                    // The list is emptied at once and replaced with a new collection when
                    // filtering ends.
                    Items.Clear();
                    var data = await _service.GetAllStorageListData();
                    // Matches on the name "Alle" rather than the id, then keeps items whose
                    // StoragePlaceId equals the selected place's Id.
                    if (SelectedStoragePlaceFilter != null && !(SelectedStoragePlaceFilter as StoragePlace).Name.Equals("Alle"))
                    {
                        data = data.Where(x => x.StoragePlaceId == (SelectedStoragePlaceFilter as StoragePlace).Id).ToList();
                    }

                    if (ShowWarnLimitItemsOnly)
                    {
                        data = data.Where(x => x.ShowWarning).ToList();
                    }

                    if (!string.IsNullOrEmpty(TextFilter))
                    {
                        // Case-insensitive substring match on item name or storage place text;
                        // "mil" matches "Milch".
                        data = data.Where(x => x.Name.ToLower().Contains(TextFilter.ToLower()) || x.StoragePlaceText.ToLower().Contains(TextFilter.ToLower())).ToList();
                    }

                    // The result is sorted by name whether or not a text filter is set.
                    if (string.IsNullOrEmpty(TextFilter))
                    {
                        Items = data.OrderBy(x => x.Name).ToObservableCollection();
                    }
                    else
                    {
                        Items = data.Where(x => x.Name.ToLower().Contains(TextFilter.ToLower()) || x.StoragePlaceText.ToLower().Contains(TextFilter.ToLower())).OrderBy(x => x.Name).ToObservableCollection();
                    }
                }
                catch (Exception e)
                {
                    MyLog.Instance.Error(e);
                }
                finally
                {
                    DisableUpdateData = false;
                    IsBusy = false;
                }
            });
            return Task.CompletedTask;
        }

        /// <summary>
        /// Show data on edit page.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private Task ShowData(DataBase data)
        {
            // Expects a StorageListItem; any other type makes myData null and the next line
            // throws.
            var myData = data as StorageListItem;
            Id = myData.Id;
            Name = myData.Name;
            // Yields null when the stored place or unit id is not in the loaded lists, such as -1,
            // leaving the picker empty.
            SelectedStoragePlace = AllStoragePlaces.FirstOrDefault(x => x.Id == myData.StoragePlaceId);
            SelectedUnit = AllUnits.FirstOrDefault(x => x.Id == myData.UnitId);
            CountValue = myData.CountValue;
            WarnValue = myData.WarnValue;
            Barcode = myData.Barcode;
            UpdateStamp = myData.UpdateStamp;

            // Showing data always opens the popup in edit mode; EditPopup must be set before this
            // runs.
            ShowEditPopup();

            return Task.CompletedTask;
        }

        /// <summary>
        /// Reset the data to prepare to add a new data.
        /// </summary>
        private Task ResetData()
        {
            // -1 marks a new item; LoadData's Id > 0 check and SaveData rely on it.
            Id = -1;
            Name = string.Empty;
            SelectedStoragePlace = string.Empty;
            // New items default to the first unit, matching LoadData.
            SelectedUnit = AllUnits.FirstOrDefault();
            CountValue = 0;
            WarnValue = 0;
            Barcode = string.Empty;
            UpdateStamp = DateTime.Now;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Edit mode shows two buttons, while add mode shows one.
        /// </summary>
        private void ShowEditPopup()
        {
            PopupHeaderTitle = Common.Maui.Localization.CommonResource.EditTitle;
            PopupMode = PopupButtonAppearanceMode.TwoButton;
            EditPopup.Show();
        }

        /// <summary>
        /// async void because it is the target of ShowEditPopupCommand; the fields are reset before
        /// the popup opens so no edited values carry over.
        /// </summary>
        public async void ShowAddPopup()
        {
            await ResetData();
            PopupHeaderTitle = Common.Maui.Localization.CommonResource.AddTitle;
            PopupMode = PopupButtonAppearanceMode.OneButton;
            EditPopup.Show();
        }

        public async Task ShowAddOrEditWithBarcodePopup()
        {
            // The scanned barcode is copied and then cleared in settings, so a later LoadData does
            // not reopen the popup for the same scan.
            await ResetData();
            Barcode = CurrentSettings.GetBarcodeScan();
            CurrentSettings.SetBarcodeScan(string.Empty);
            // A known barcode opens that item for editing; an unknown one opens the add popup with
            // only the barcode filled in.
            var myData = await _service.GetStorageListItemOfBarcode(Barcode);
            if (myData != null)
            {
                await ShowData(myData);
            }
            else
            {
                PopupHeaderTitle = Common.Maui.Localization.CommonResource.AddTitle;
                PopupMode = PopupButtonAppearanceMode.OneButton;
                EditPopup.Show();
            }
        }

        /// <summary>
        /// Despite its name, this opens the add popup; a new Command is created on each read.
        /// </summary>
        public ICommand ShowEditPopupCommand => new Command(ShowAddPopup);

        public ICommand SwipeRightItemCommand => new Command<object>(SwipeRightItem);

        /// <summary>
        /// A right swipe copies the item's name into a new shopping-list entry with id -1 and
        /// today's date, then shows a confirmation toast; arguments that are not StorageListItem
        /// are ignored.
        /// </summary>
        private async void SwipeRightItem(object arg)
        {
            var data = arg as StorageListItem;
            if (data != null)
            {
                var shoppingListItem = new ShoppingListItem(-1, data.Name, string.Empty, false, DateTime.Today);
                await _service.InsertShoppingListItem(shoppingListItem);
                await MessageHelper.ShowGreenToast(data.Name + " " + AppResource.AddedToShoppingList, 2);
            }
        }
    }
}
