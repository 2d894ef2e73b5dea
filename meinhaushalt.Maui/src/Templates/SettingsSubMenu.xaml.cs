/*
 * Code-behind for a Grid template that only loads its XAML layout.
 */
using meinhaushalt.Maui.ViewModel;

namespace meinhaushalt.Maui.Templates;

public partial class SettingsSubMenu : Grid
{
    public SettingsSubMenu()
    {
        this.InitializeComponent();
    }
}
