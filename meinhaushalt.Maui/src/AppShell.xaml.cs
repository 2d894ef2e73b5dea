/*
 * Sets up the app's MAUI shell and maps seven page types to string route names, so Shell
 * navigation can open those pages by name.
 */
namespace meinhaushalt.Maui
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
            RegisterRoutes();
        }

        private void RegisterRoutes()
        {
            // Each string is the route passed to Shell navigation, for example
            // GoToAsync("UnitPage"), which creates the mapped page type.
            Routing.RegisterRoute("StartPage", typeof(View.StartPage));
            Routing.RegisterRoute("ShoppingListPage", typeof(View.ShoppingListPage));
            Routing.RegisterRoute("StorageListPage", typeof(View.StorageListPage));
            Routing.RegisterRoute("StoragePlacePage", typeof(View.StoragePlacePage));
            Routing.RegisterRoute("DbSettingsPage", typeof(View.DbSettingsPage));
            Routing.RegisterRoute("SettingsPage", typeof(View.SettingsPage));
            Routing.RegisterRoute("UnitPage", typeof(View.UnitPage));
        }
    }
}
