// Stand-in for the device's screen and other apps: what MAUI would draw (alerts, toasts), what another
// app would do (open a web page, write a mail) and the file and photo pickers are handed to the program that
// plays the device (stubs/Host), which prints it and answers. Without such a program it is printed
// and every question is answered "no"; a picker chooses no file.
namespace Microsoft.Maui.Hosting;

public static class DeviceHost
{
    /// <summary>Shows an alert (title, message, accept, cancel) and returns true when it is accepted.</summary>
    public static Func<string, string, string?, string, Task<bool>> Alert { get; set; } = (title, message, accept, cancel) =>
    {
        Console.WriteLine($"[{title}] {message} ({(accept == null ? cancel : accept + "/" + cancel)})");
        return Task.FromResult(false);
    };

    /// <summary>Shows a short message at the bottom of the screen.</summary>
    public static Action<string> Toast { get; set; } = message => Console.WriteLine($"(toast) {message}");

    /// <summary>Hands a request to another app of the device (browser, mail).</summary>
    public static Action<string> Request { get; set; } = request => Console.WriteLine($"(request) {request}");

    /// <summary>Shows a file or photo picker with its title and returns the path of the file chosen, or null when none is.</summary>
    public static Func<string, Task<string?>> PickFile { get; set; } = title =>
    {
        Console.WriteLine($"[{title}] (no file chosen)");
        return Task.FromResult<string?>(null);
    };
}
