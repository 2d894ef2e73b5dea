/*
 * Holds the example page's state. The constructor turns the ingredient strings into numbered
 * multi-select entries. Two commands show a popup found as the first child of a container the page
 * assigns, and a third copies the menu's chosen symbol into Symbol.
 */
using Common.Maui.Data;
using Common.Maui.Service;
using Common.Maui.ViewModel;
using Syncfusion.Maui.Popup;
using System.Windows.Input;

namespace CommonMaui.Example;

/// <summary>
/// The page of the example app: a multi-select list of ingredients and a symbol chosen from the symbol menu.
/// </summary>
public class ExampleViewModel : BaseViewModel
{
    private string _symbol;

    public StackLayout MultiSelectContainer { get; set; }

    /// <summary>
    /// Each read builds a new Command. MultiSelectContainer must be assigned before it executes,
    /// because ShowMultiSelectPopup reads its children.
    /// </summary>
    public ICommand ShowMultiSelectPopupCommand => new Command(ShowMultiSelectPopup);

    public ICommand ShowSymbolMenuPopupCommand => new Command(ShowSymbolMenuPopup);

    public ICommand TakeSymbolCommand => new Command(TakeSymbol);

    public ExampleViewModel(IAdService adService, IEnumerable<string> items) : base(adService)
    {
        // Ids follow item order from 1, so items "a, b" become entries 1 a and 2 b, none selected.
        int id = 1;
        foreach (string item in items)
        {
            AllMultiSelectItems.Add(new MultiSelectData(id++, item, string.Empty, false));
        }

        MultiSelectTitle = "Zutaten";
        ShowMultiSelectFilter = true;
        Symbol = DEFAULT_SYMBOL;
    }

    public string Symbol
    {
        get => _symbol;
        set => SetProperty(ref _symbol, value);
    }

    private void ShowMultiSelectPopup()
    {
        UpdateMultiSelectList();

        var pop = MultiSelectContainer.Children.FirstOrDefault() as SfPopup;
        pop?.Show();
    }

    private void ShowSymbolMenuPopup()
    {
        // Seeds the menu with the current symbol. Symbol changes only when TakeSymbol copies the
        // menu value back.
        MenuSymbolValue = Symbol;

        var pop = SymbolMenuContainer.Children.FirstOrDefault() as SfPopup;
        pop?.Show();
    }

    private void TakeSymbol()
    {
        Symbol = MenuSymbolValue;
    }
}
