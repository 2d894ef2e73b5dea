// Stand-in for the Android platform side of Microsoft.Maui.Essentials: the served Essentials package has
// no implementation on plain net10.0, so these classes plug its internal hooks (Preferences, FileSystem,
// AppInfo, DeviceInfo, Connectivity, MainThread, Browser, Email, FilePicker, MediaPicker) with what this machine offers.
// The device is an Android phone.
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Media;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace Microsoft.Maui.Hosting;

/// <summary>Plugs the device services into Essentials; called once when the app is built.</summary>
public static class DevicePlatformServices
{
    private static bool _initialized;

    public static void Init()
    {
        if (_initialized)
        {
            return;
        }

        _initialized = true;
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.DoNotVerify));
        FileSystem.SetCurrent(new HostFileSystem());
        Preferences.SetDefault(new JsonFilePreferences(Path.Combine(FileSystem.AppDataDirectory, "preferences.json")));
        AppInfo.SetCurrent(new HostAppInfo());
        DeviceInfo.SetCurrent(new HostDeviceInfo());
        Connectivity.SetCurrent(new HostConnectivity());
        MainThread.SetCustomImplementation(() => true, action => action());
        Browser.SetDefault(new HostBrowser());
        Email.SetDefault(new HostEmail());
        FilePicker.SetDefault(new HostFilePicker());
        MediaPicker.SetDefault(new HostMediaPicker());
    }

    /// <summary>The app's name: the assembly that started the process.</summary>
    internal static Assembly AppAssembly => Assembly.GetEntryAssembly() ?? typeof(DevicePlatformServices).Assembly;
}

/// <summary>App folders under the user's local application data, one folder per app.</summary>
internal sealed class HostFileSystem : IFileSystem
{
    private static string Folder(string name)
    {
        var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            DevicePlatformServices.AppAssembly.GetName().Name!, name);
        Directory.CreateDirectory(path);
        return path;
    }

    public string CacheDirectory => Folder("cache");

    public string AppDataDirectory => Folder("files");

    public Task<Stream> OpenAppPackageFileAsync(string filename) =>
        Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));

    public Task<bool> AppPackageFileExistsAsync(string filename) =>
        Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
}

/// <summary>Shared preferences kept in one JSON file: one object per shared name, one value per key.</summary>
internal sealed class JsonFilePreferences(string path) : IPreferences
{
    private readonly object _lock = new();

    private Dictionary<string, Dictionary<string, JsonElement>> Load() =>
        File.Exists(path)
            ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(path)) ?? new()
            : new();

    private void Save(Dictionary<string, Dictionary<string, JsonElement>> all) =>
        File.WriteAllText(path, JsonSerializer.Serialize(all));

    private static Dictionary<string, JsonElement> Shared(Dictionary<string, Dictionary<string, JsonElement>> all, string? sharedName)
    {
        var name = sharedName ?? string.Empty;
        if (!all.TryGetValue(name, out var values))
        {
            all[name] = values = new();
        }

        return values;
    }

    public bool ContainsKey(string key, string? sharedName = null)
    {
        lock (_lock)
        {
            return Shared(Load(), sharedName).ContainsKey(key);
        }
    }

    public void Remove(string key, string? sharedName = null)
    {
        lock (_lock)
        {
            var all = Load();
            Shared(all, sharedName).Remove(key);
            Save(all);
        }
    }

    public void Clear(string? sharedName = null)
    {
        lock (_lock)
        {
            var all = Load();
            all.Remove(sharedName ?? string.Empty);
            Save(all);
        }
    }

    public void Set<T>(string key, T value, string? sharedName = null)
    {
        lock (_lock)
        {
            var all = Load();
            if (value is null)
            {
                Shared(all, sharedName).Remove(key);
            }
            else
            {
                Shared(all, sharedName)[key] = JsonSerializer.SerializeToElement(value);
            }

            Save(all);
        }
    }

    public T Get<T>(string key, T defaultValue, string? sharedName = null)
    {
        lock (_lock)
        {
            return Shared(Load(), sharedName).TryGetValue(key, out var value)
                ? value.Deserialize<T>()!
                : defaultValue;
        }
    }
}

internal sealed class HostAppInfo : IAppInfo
{
    private static AssemblyName App => DevicePlatformServices.AppAssembly.GetName();

    public string PackageName => App.Name!;

    public string Name => App.Name!;

    public string VersionString => Version.ToString(3);

    public Version Version => App.Version ?? new Version(1, 0, 0);

    public string BuildString => Version.Revision.ToString();

    public void ShowSettingsUI()
    {
    }

    public AppTheme RequestedTheme => AppTheme.Light;

    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;

    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
}

internal sealed class HostDeviceInfo : IDeviceInfo
{
    public string Model => "Host";

    public string Manufacturer => "Host";

    public string Name => Environment.MachineName;

    public string VersionString => Version.ToString();

    public Version Version => Environment.OSVersion.Version;

    public DevicePlatform Platform => DevicePlatform.Android;

    public DeviceIdiom Idiom => DeviceIdiom.Phone;

    public DeviceType DeviceType => DeviceType.Virtual;
}

/// <summary>The device is online: its servers are reached over the machine's own network.</summary>
internal sealed class HostConnectivity : IConnectivity
{
    public IEnumerable<ConnectionProfile> ConnectionProfiles => [ConnectionProfile.Ethernet];

    public NetworkAccess NetworkAccess => NetworkAccess.Internet;

    public event EventHandler<ConnectivityChangedEventArgs>? ConnectivityChanged
    {
        add { }
        remove { }
    }
}

/// <summary>The web browser of the device: the page is handed to the device's other apps.</summary>
internal sealed class HostBrowser : IBrowser
{
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        DeviceHost.Request($"Browser: {uri}");
        return Task.FromResult(true);
    }
}

/// <summary>The mail app of the device: the new mail is handed to the device's other apps.</summary>
internal sealed class HostEmail : IEmail
{
    public bool IsComposeSupported => true;

    public Task ComposeAsync(EmailMessage? message)
    {
        DeviceHost.Request($"E-Mail to {string.Join(", ", message?.To ?? [])}: {message?.Subject}");
        return Task.CompletedTask;
    }
}
