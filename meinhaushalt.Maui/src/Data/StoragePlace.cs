using Common.Maui.Data;
using SQLite;

namespace meinhaushalt.Maui.Data;

/// <summary>
/// A place where stock is kept, with a colour for display.
/// </summary>
public class StoragePlace : DataBase
{
    public StoragePlace()
    {
    }

    public StoragePlace(int id, string name, string color)
    {
        Id = id;
        Name = name;
        Color = color;
    }

    public string Name { get; set; }

    /// <summary> The colour as hex code, e.g. #1ec22d. </summary>
    public string Color { get; set; }

    /// <summary>
    /// The same value as Color, kept out of the table by Ignore.
    /// </summary>
    [Ignore]
    public string ColorString => Color;
}
