/*
 * A shopping list entry stored through SQLite; properties marked Ignore are computed for display
 * and are not columns.
 */
using Common.Maui.Data;
using SQLite;

namespace meinhaushalt.Maui.Data;

public class ShoppingListItem : DataBase
{
    public ShoppingListItem()
    {
    }

    /// <summary>
    /// The widget uses this constructor with id -1, an empty store and today's date for a newly
    /// typed item.
    /// </summary>
    public ShoppingListItem(int id, string name, string store, bool done, DateTime createdStamp)
    {
        Id = id;
        Name = name;
        Store = store;
        Done = done;
        CreatedStamp = createdStamp;
    }

    public string Name { get; set; }

    public string Store { get; set; }

    public bool Done { get; set; }

    public DateTime CreatedStamp { get; set; }

    /// <summary>
    /// Always the negation of Done and never stored.
    /// </summary>
    [Ignore]
    public bool NotDone => !Done;

    /// <summary> Background of the item in the list: grey when done. </summary>
    [Ignore]
    public string Color => Done ? "#AAAAAA" : "#FFF0F5";
}
