// Stand-in for Syncfusion.Maui.Themes.IParentThemeElement: a control that brings the resource dictionary of its theme.
namespace Syncfusion.Maui.Themes;

public interface IParentThemeElement : IThemeElement
{
    ResourceDictionary GetThemeDictionary();
}
