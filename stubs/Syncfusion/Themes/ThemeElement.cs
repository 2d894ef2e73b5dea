// Stand-in for Syncfusion.Maui.Themes.ThemeElement: registers an element for the theme named by its key.
// No Syncfusion theme is loaded here (none is in the app's resources), so the element keeps its default
// values and is never told of a theme change.
namespace Syncfusion.Maui.Themes;

public static class ThemeElement
{
    public static void InitializeThemeResources(Element element, string controlKey)
    {
    }
}
