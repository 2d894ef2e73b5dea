/*
 * Registers the Syncfusion license, loads the XAML resources, then shows AppShell as the main
 * page.
 */
using Microsoft.Maui.Controls;
using Syncfusion.Licensing;

namespace meinhaushalt.Maui
{
    public partial class App : Application
    {
        public App()
        {
            // Runs before InitializeComponent, so registration precedes creating any component.
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            this.InitializeComponent();

            this.MainPage = new AppShell();
        }
    }
}
