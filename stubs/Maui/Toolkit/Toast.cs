// Stand-in for CommunityToolkit.Maui's Toast: the message is handed to the device (DeviceHost.Toast).
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui.Alerts;

public enum ToastDuration
{
    Short,
    Long
}

public interface IToast
{
    Task Show(CancellationToken token = default);
}

public sealed class Toast : IToast
{
    private string _text = string.Empty;

    /// <summary>
    /// Duration and textSize are ignored here, unlike the toolkit, which applies both.
    /// </summary>
    public static IToast Make(string message, ToastDuration duration = ToastDuration.Short, double textSize = 14) =>
        new Toast { _text = message };

    public Task Show(CancellationToken token = default)
    {
        DeviceHost.Toast(_text);
        return Task.CompletedTask;
    }
}
