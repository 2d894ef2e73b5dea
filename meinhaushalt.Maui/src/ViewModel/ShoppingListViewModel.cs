/*
 * Backs the shopping list screen. It loads items from IDataService, filters them, and feeds one
 * popup form used both to add and to edit an item. LoadData fills the name suggestions and the
 * store lists, then shows the item for the current Id or clears the form, and finally calls
 * UpdateData. UpdateData rebuilds Items on a background task and keeps other refreshes out while
 * it runs. Changing ShowDoneItems or SelectedStoreFilter refreshes at once, while TextFilter
 * changes go through a delay timer.
 */
using CommunityToolkit.Maui.Core.Extensions;
using meinhaushalt.Maui.MyLogger;
using meinhaushalt.Maui.Data;
using Common.Maui.Helper;
using Syncfusion.Maui.Popup;
using System.Collections.ObjectModel;
using System.Windows.Input;
using meinhaushalt.Maui.Localization;
using meinhaushalt.Maui.Service;
using Common.Maui.Localization;
using Common.Maui.Navigation;
using Common.Maui.ViewModel;
using Common.Maui.Data;
using Common.Maui.Service;
using Microsoft.Maui.ApplicationModel;

namespace meinhaushalt.Maui.ViewModel;

public class ShoppingListViewModel : BaseViewModel
{
  private readonly IDataService _service;

  public SfPopup EditPopup { get; set; }

  private string _name;
  private string _store;
  private bool _done;
  private DateTime _createdStamp;
  private List<string> _allNames;
  private List<string> _allStores;
  private object _selectedStoreFilter;
  private ObservableCollection<string> _allStoresFilter;
  private string _textFilter;
  /// <summary>
  /// Debounce timer for TextFilter: each change restarts it, so UpdateData runs only after typing
  /// pauses for 500 ms.
  /// </summary>
  private System.Timers.Timer _filterDelayTimer;
  private bool _showDoneItems;

  public ICommand ShowEditPopupCommand
  {
    get
    {
      return new Command(ShowAddPopup);
    }
  }

  public ICommand ToggleItemDoneCommand
  {
    get
    {
      return new Command(ToggleItemDone);
    }
  }

  public ICommand DeleteAllDoneItemsCommand
  {
    get
    {
      return new Command(DeleteAllDoneItems);
    }
  }

  /// <summary>
  /// Wires the form callbacks and the database insert, update and delete delegates into the base
  /// view model. EditPopup is not set here and must be assigned before any popup method runs, since
  /// both call EditPopup.Show.
  /// </summary>
  public ShoppingListViewModel(IDataService service, INavigationService navigationService, IAdService adService) : base(adService)
  {
    _service = service;
    _navigationService = navigationService;
    _filterDelayTimer = new System.Timers.Timer(500);
    _filterDelayTimer.Elapsed += FilterDelayTimerElapsed;

    CancelAction = ResetData;
    UpdateAction = UpdateData;
    ShowAction = ShowData;

    DbUpdateAction = _service.UpdateShoppingListItem;
    DbInsertAction = _service.InsertShoppingListItem;
    DbDeleteAction = _service.DeleteShoppingListItem;

    AllStoresFilter = new ObservableCollection<string>();
    _items = new ObservableCollection<ShoppingListItem>();

    Title = AppResource.ShoppingListTitle;
  }

  /// <summary>
  /// Runs on a thread-pool thread. The timer restarts itself after each interval by default, so
  /// stopping it here makes it fire once per pause in typing.
  /// </summary>
  private void FilterDelayTimerElapsed(object sender, EventArgs e)
  {
    _filterDelayTimer.Stop();
    UpdateData();
  }

  //Binding List
  private ObservableCollection<ShoppingListItem> _items;
  public ObservableCollection<ShoppingListItem> Items
  {
    get
    {
      return _items;
    }
    set
    {
      SetProperty(ref _items, value);
    }
  }

  //Binding Form Edit/Add

  public string Name
  {
    get
    {
      return _name;
    }
    set
    {
      SetProperty(ref _name, value);
    }
  }

  public string Store
  {
    get
    {
      return _store;
    }
    set
    {
      SetProperty(ref _store, value);
    }
  }

  public bool Done
  {
    get
    {
      return _done;
    }
    set
    {
      SetProperty(ref _done, value);
    }
  }

  public DateTime CreatedStamp
  {
    get
    {
      return _createdStamp;
    }
    set
    {
      SetProperty(ref _createdStamp, value);
    }
  }

  public List<string> AllNames
  {
    get
    {
      return _allNames;
    }
    set
    {
      SetProperty(ref _allNames, value);
    }
  }

  public List<string> AllStores
  {
    get
    {
      return _allStores;
    }
    set
    {
      SetProperty(ref _allStores, value);
    }
  }

  public object SelectedStoreFilter
  {
    get
    {
      return _selectedStoreFilter;
    }
    set
    {
      SetProperty(ref _selectedStoreFilter, value);
      // Refreshes on every assignment, even when the value is unchanged, because UpdateData is
      // called whatever SetProperty decides.
      UpdateData();
    }
  }

  public ObservableCollection<string> AllStoresFilter
  {
    get
    {
      return _allStoresFilter;
    }
    set
    {
      SetProperty(ref _allStoresFilter, value);
    }
  }

  public string TextFilter
  {
    get
    {
      return _textFilter;
    }
    set
    {
      // Restarts the timer only on a real change, so assigning the same text again does not push
      // back a pending refresh.
      if (_textFilter != value)
      {
        _filterDelayTimer.Stop();
        _filterDelayTimer.Start();
      }

      SetProperty(ref _textFilter, value);
    }
  }

  public bool ShowDoneItems
  {
    get
    {
      return _showDoneItems;
    }
    set
    {
      SetProperty(ref _showDoneItems, value);
      UpdateData();
    }
  }

  private string _popupHeaderTitle;
  public string PopupHeaderTitle
  {
    get
    {
      return _popupHeaderTitle;
    }
    set
    {
      SetProperty(ref _popupHeaderTitle, value);
    }
  }

  private PopupButtonAppearanceMode _popupMode;
  public PopupButtonAppearanceMode PopupMode
  {
    get
    {
      return _popupMode;
    }
    set
    {
      SetProperty(ref _popupMode, value);
    }
  }

  /// <summary>
  /// Builds a new ShoppingListItem from the current form fields, so Save gets a snapshot rather
  /// than the bound properties.
  /// </summary>
  protected async override void SaveData(object arg)
  {
    await Save(new ShoppingListItem(Id, Name, Store, Done, CreatedStamp), true);
  }

  /// <summary>
  /// Returns a completed task at once and does the loading on a background task, so callers
  /// awaiting LoadData don't wait for the lists or the item.
  /// </summary>
  protected override Task LoadData(bool forceReset = false)
  {
    Task.Run(async () =>
    {
      try
      {
        IsBusy = true;
        List<string> storageListNames = await _service.GetAllStorageListDataNames();
        AllNames = await _service.GetAllShoppingListDataNames();
        // Merges the shopping list and storage list names, removes duplicates and sorts them. For
        // example, [Milk, Eggs] plus [Eggs, Salt] gives [Eggs, Milk, Salt].
        AllNames.AddRange(storageListNames);
        AllNames = AllNames.Distinct().OrderBy(x => x).ToList();

        AllStores = await _service.GetAllShoppingListDataStores();
        // AllStoresFilter is a bound collection, so it is changed on the main thread. "Alle" is
        // inserted at index 0 so it heads the store choices.
        await MainThread.InvokeOnMainThreadAsync(() =>
        {
          AllStoresFilter.Clear();
          AllStores.Insert(0, "Alle");
          AllStores.ForEach(x => AllStoresFilter.Add(x));
        });
        // With "Alle" selected, UpdateData applies no store filter. This setter also calls
        // UpdateData, which returns early while another refresh holds DisableUpdateData.
        SelectedStoreFilter = "Alle";

        //EditMode or default
        if (!forceReset && Id > 0)
        {
          var shoppingListItem = await _service.GetShoppingListItem(Id);
          if (shoppingListItem != null)
          {
            await MainThread.InvokeOnMainThreadAsync(() => ShowData(shoppingListItem));
          }
        }
        else
        {
          await ResetData();
        }

        await UpdateData(false);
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
  /// Filters the full data set in order: done state, then store, then text. Like LoadData, it
  /// returns before the work ends.
  /// </summary>
  private Task UpdateData(bool forceReset = false)
  {
    if (DisableUpdateData)
    {
      return Task.CompletedTask;
    }

    Task.Run(async () =>
    {
      try
      {
        IsBusy = true;
        // While this is set, any other UpdateData call returns without refreshing. The finally
        // block clears it even when loading fails.
        DisableUpdateData = true;
        if (forceReset)
        {
          await ResetData();
        }

        var datas = await _service.GetAllShoppingListData();

        if (!ShowDoneItems)
        {
          datas = datas.Where(x => x.Done == false).ToList();
        }

        // A null selection or "Alle" leaves stores unfiltered. Any other selection is cast to
        // string and compared exactly with each item's Store.
        if (SelectedStoreFilter != null && !(SelectedStoreFilter as string).Equals("Alle"))
        {
          datas = datas.Where(x => x.Store.Equals(SelectedStoreFilter as string)).ToList();
        }

        if (!string.IsNullOrEmpty(TextFilter))
        {
          // Case-insensitive substring match on name or store. For example, "mil" matches Name
          // "Milk" and also Store "Mill Market".
          datas = datas.Where(x => x.Name.ToLower().Contains(TextFilter.ToLower()) || x.Store.ToLower().Contains(TextFilter.ToLower())).ToList();
        }

        // Newest CreatedStamp first.
        Items = datas.OrderByDescending(x => x.CreatedStamp).ToObservableCollection();
      }
      catch (Exception ex)
      {
        MyLog.Instance.Error(ex);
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
  /// Copies an item's fields into the form and opens the popup in edit mode with two buttons. data
  /// is expected to be a ShoppingListItem.
  /// </summary>
  private Task ShowData(DataBase data)
  {
    var tmpData = (data as ShoppingListItem);
    Id = tmpData.Id;
    Name = tmpData.Name;
    Store = tmpData.Store;
    Done = tmpData.Done;
    CreatedStamp = tmpData.CreatedStamp;
    ShowEditPopup();

    return Task.CompletedTask;
  }

  private Task ResetData()
  {
    // -1 marks the form as a new item, because LoadData treats only Id > 0 as an existing one.
    Id = -1;
    Name = string.Empty;
    Store = string.Empty;
    Done = false;
    CreatedStamp = DateTime.Today;
    return Task.CompletedTask;
  }

  private void ShowEditPopup()
  {
    PopupHeaderTitle = CommonResource.EditTitle;
    PopupMode = PopupButtonAppearanceMode.TwoButton;
    EditPopup.Show(false);
  }

  private void ShowAddPopup()
  {
    // Clears the form first so values from an earlier edit don't carry over into the add popup,
    // which shows one button.
    ResetData();
    PopupHeaderTitle = CommonResource.AddTitle;
    PopupMode = PopupButtonAppearanceMode.OneButton;
    EditPopup.Show(false);
  }


  /// <summary>
  /// Fetches a fresh copy of the item by Id instead of changing the bound instance. It then flips
  /// Done, saves the item, refreshes the list and shows a toast naming the item and its new state.
  /// </summary>
  private async void ToggleItemDone(object arg)
  {
    var tmpData = arg as ShoppingListItem;
    if (tmpData != null)
    {
      var data = await _service.GetShoppingListItem(tmpData.Id);
      data.Done = !data.Done;
      await _service.UpdateShoppingListItem(data);
      await UpdateData();
      if (data.Done)
      {
        await MessageHelper.ShowGreenToast(tmpData.Name + " " + AppResource.MarkedAsDone, 2);
      }
      else
      {
        await MessageHelper.ShowGreenToast(tmpData.Name + " " + AppResource.MarkedAsNotDone, 2);
      }
    }
  }


  /// <summary>
  /// Deletes each item returned by GetShoppingListData(true) one at a time, waiting for each
  /// delete, and refreshes the list once at the end.
  /// </summary>
  private async void DeleteAllDoneItems()
  {
    var items = await _service.GetShoppingListData(true);
    foreach (var item in items)
    {
      await _service.DeleteShoppingListItem(item.Id);
    }

    await UpdateData();
  }
}
