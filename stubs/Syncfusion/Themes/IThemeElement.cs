// Stand-in for Syncfusion.Maui.Themes.IThemeElement: an element told when the control or common theme changes.
namespace Syncfusion.Maui.Themes;

public interface IThemeElement
{
    void OnControlThemeChanged(string oldTheme, string newTheme);

    void OnCommonThemeChanged(string oldTheme, string newTheme);
}
