/*
 * Shows toasts with a fixed font size, where the green and orange variants do nothing on Windows.
 */
using CommunityToolkit.Maui.Alerts;

namespace Common.Maui.Helper;

public static class MessageHelper
{
    public static async Task ShowGreenToast(string message, int durationSec = 2)
    {
        // On WinUI the method returns without showing anything.
        if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
        {
            return;
        }
        
        await ShowToast(message, durationSec, "#edffef", "#008000");
    }

    public static async Task ShowOrangeToast(string message, int durationSec = 2)
    {
        if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
        {
            return;
        }
        
        await ShowToast(message, durationSec, "#efb93f", "#000000");
    }

    public static async Task ShowToast(string message, int durationSec, string backgroundHex, string foregroundHex)
    {
        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        // Above 2 seconds selects Long, anything else Short, so 2 gives Short and 3 gives Long;
        // the exact length is up to the toolkit.
        ToastDuration duration =
            durationSec > 2
                ? ToastDuration.Long
                : ToastDuration.Short;
        const double fontSize = 14;
        await Toast.Make(message, duration, fontSize).Show(cancellationTokenSource.Token);
    }
}
