/*
 * Reads styles and colors from the application's resources, so Application.Current must exist
 * before any call.
 */
namespace Common.Maui.Helper;

public static class ResourceHelper
{

    public static Style GetStyle(string name)
    {
        // Returns null when the key is missing or holds something other than a Style.
        if (Application.Current!.Resources.TryGetValue(name,out var style) && style is Style)
        {
            return (Style)style;
        }
        return null;
    }
    
    public static Color GetColorByResourceName(string colorName)
    {
        if (string.IsNullOrEmpty(colorName))
        {
            return Color.FromArgb("000000");
        }

        // Looks only in the first merged dictionary, not in the application's own keys or later
        // dictionaries; a missing key gives null and a value of another type throws on the cast.
        Application.Current!.Resources.MergedDictionaries.ElementAt(0).TryGetValue(colorName, out object? value);
        return (Color) value!;
    }

    public static List<Color> GetColorCollectionByResourceName(string colorName)
    {
        if (string.IsNullOrEmpty(colorName))
        {
            return new List<Color>{Color.FromArgb("000000")};
        }
        
        Application.Current!.Resources.MergedDictionaries.ElementAt(0).TryGetValue(colorName, out object? values);
        // The resource must be a List<Color>; any other type throws on the cast.
        return (List<Color>) values!;
    }
}
