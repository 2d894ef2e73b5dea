// Stand-in for Microsoft.Maui.Controls.Page: alerts are answered by the device (DeviceHost).
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui.Controls;

public class Page
{
    public Task DisplayAlert(string title, string message, string cancel) =>
        DeviceHost.Alert(title, message, null, cancel);

    public Task<bool> DisplayAlert(string title, string message, string accept, string cancel) =>
        DeviceHost.Alert(title, message, accept, cancel);
}
