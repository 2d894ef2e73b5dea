/*
 * A stock entry stored through SQLite, holding its name, count, warn value, barcode and the ids of
 * its storage place and unit. The longer constructor also fills the display texts and colour
 * marked Ignore. These are not columns and stay null when the short or empty constructor is used.
 * The computed properties combine them for the list.
 */
using Common.Maui.Data;
using SQLite;

namespace meinhaushalt.Maui.Data;

public class StorageListItem : DataBase
{
    public StorageListItem()
    {
    }

    public StorageListItem(int id, string name, int storagePlaceId, int unitId, double countValue, double warnValue,
        string barcode, DateTime updateStamp)
    {
        Id = id;
        Name = name;
        StoragePlaceId = storagePlaceId;
        UnitId = unitId;
        CountValue = countValue;
        WarnValue = warnValue;
        Barcode = barcode;
        UpdateStamp = updateStamp;
    }

    /// <summary>
    /// Sets the stored fields through the shorter constructor first, then adds the place and unit
    /// names and the colour passed alongside them.
    /// </summary>
    public StorageListItem(int id, string name, int storagePlaceId, string storagePlaceName, string storagePlaceColor,
        int unitId, string unitName, double countValue, double warnValue, string barcode, DateTime updateStamp)
        : this(id, name, storagePlaceId, unitId, countValue, warnValue, barcode, updateStamp)
    {
        StoragePlaceText = storagePlaceName;
        StoragePlaceColor = storagePlaceColor;
        UnitText = unitName;
    }

    public string Name { get; set; }

    public int StoragePlaceId { get; set; }

    public int UnitId { get; set; }

    public double CountValue { get; set; }

    public double WarnValue { get; set; }

    public string Barcode { get; set; }

    public DateTime UpdateStamp { get; set; }

    [Ignore]
    public string StoragePlaceText { get; set; }

    /// <summary> Colour of the storage place as hex code. </summary>
    [Ignore]
    public string StoragePlaceColor { get; set; }

    [Ignore]
    public string UnitText { get; set; }

    [Ignore]
    public string Color => StoragePlaceColor;

    /// <summary>
    /// With CountValue 3 and UnitText "kg" this gives "3 kg"; a null UnitText leaves "3 " with a
    /// trailing space.
    /// </summary>
    [Ignore]
    public string CountWithUnitText => $"{CountValue} {UnitText}";

    /// <summary> The stock has come down to the warn value. </summary>
    [Ignore]
    public bool ShowWarning => CountValue <= WarnValue;
}
