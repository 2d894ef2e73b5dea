// Stand-in for the system side of Android that the app reaches through its Context: the installed package (the
// app's manifest, and the attributes the .NET for Android build turns into manifest entries), the activities on
// the screen, broadcasts to receivers, the RemoteViewsServices bound for widget lists, and the inflation of the
// layouts of the app's res/ files. The device (stubs/Host) watches the activities and places the widget.
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App;

public static class AndroidSystem
{
    private const string ResourceConstant = "_Microsoft.Android.Resource.Designer.ResourceConstant";
    private static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";
    private static readonly List<Activity> Started = new();
    private static readonly Dictionary<string, RemoteViewsService.IRemoteViewsFactory> Factories = new();
    private static readonly Lazy<Assembly> App = new(() => AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetType(ResourceConstant) != null));
    private static readonly Lazy<string> Package = new(() =>
        (string)XDocument.Load(AppAssembly.GetManifestResourceStream("AndroidManifest.xml")!).Root!.Attribute("package")!);

    /// <summary>The application, once Android has created it.</summary>
    public static Application? Application { get; internal set; }

    /// <summary>The activities started and not finished, the one in front last.</summary>
    public static IReadOnlyList<Activity> Activities
    {
        get
        {
            lock (Started)
            {
                return Started.ToList();
            }
        }
    }

    /// <summary>An activity was created or brought to the front.</summary>
    public static event Action<Activity>? ActivityStarted;

    /// <summary>An activity finished.</summary>
    public static event Action<Activity>? ActivityFinished;

    /// <summary>The app: the assembly its resource step made ResourceConstant in.</summary>
    public static Assembly AppAssembly => App.Value;

    public static string PackageName => Package.Value;

    /// <summary>The app's classes that carry the manifest attribute <typeparamref name="T"/>.</summary>
    public static IEnumerable<Type> Components<T>() where T : Attribute =>
        AppAssembly.GetTypes().Where(t => t.GetCustomAttributes<T>().Any());

    internal static Type LauncherActivity => Components<ActivityAttribute>().First(t => t.GetCustomAttribute<ActivityAttribute>()!.MainLauncher);

    /// <summary>The name of a resource of the app from its id, e.g. ("Id", 0x7f040002) is "add".</summary>
    public static string? ResourceName(string kind, int id) =>
        AppAssembly.GetType($"{ResourceConstant}+{kind}")?.GetFields().FirstOrDefault(f => Equals(f.GetRawConstantValue(), id))?.Name;

    internal static void Create(Activity activity, Bundle? savedInstanceState)
    {
        lock (Started)
        {
            Started.Add(activity);
        }

        activity.PerformCreate(savedInstanceState);
        ActivityStarted?.Invoke(activity);
    }

    /// <summary>Brings the running activity of the intent's class to the front, or creates one.</summary>
    internal static void StartActivity(Intent intent)
    {
        Activity? running;
        lock (Started)
        {
            running = Started.FirstOrDefault(a => a.GetType() == intent.ComponentType);
            if (running != null)
            {
                Started.Remove(running);
                Started.Add(running);
            }
        }

        if (running == null)
        {
            Create((Activity)Activator.CreateInstance(intent.ComponentType!)!, null);
            return;
        }

        ActivityStarted?.Invoke(running);
    }

    internal static void Finish(Activity activity)
    {
        lock (Started)
        {
            Started.Remove(activity);
        }

        ActivityFinished?.Invoke(activity);
    }

    /// <summary>Delivers the broadcast to a new instance of the receiver class the intent names.</summary>
    internal static void SendBroadcast(Intent intent) =>
        ((BroadcastReceiver)Activator.CreateInstance(intent.ComponentType!)!).OnReceive(Application, intent);

    /// <summary>The factory of the service for this intent; a new one is created and loads its data.</summary>
    internal static RemoteViewsService.IRemoteViewsFactory BindRemoteViewsService(Intent intent)
    {
        lock (Factories)
        {
            var key = ServiceKey(intent);
            if (!Factories.TryGetValue(key, out var factory))
            {
                factory = ((RemoteViewsService)Activator.CreateInstance(intent.ComponentType!)!).OnGetViewFactory(intent)!;
                factory.OnCreate();
                factory.OnDataSetChanged();
                Factories[key] = factory;
            }

            return factory;
        }
    }

    internal static void NotifyDataSetChanged(Intent intent)
    {
        lock (Factories)
        {
            if (Factories.TryGetValue(ServiceKey(intent), out var factory))
            {
                factory.OnDataSetChanged();
            }
        }
    }

    /// <summary>The key of a service's binding: the intent's data, or else the whole intent as a URI.</summary>
    private static string ServiceKey(Intent intent) => intent.Data?.ToString() ?? intent.ToUri(IntentUriType.AndroidAppScheme);

    /// <summary>Views made from the app's layout res/layout/&lt;name&gt;.xml.</summary>
    internal static View Inflate(int layoutId)
    {
        using var stream = AppAssembly.GetManifestResourceStream($"res/layout/{ResourceName("Layout", layoutId)}.xml")
            ?? throw new InvalidOperationException($"Resource ID #0x{layoutId:x} is no layout of the app");
        return Inflate(XDocument.Load(stream).Root!);
    }

    private static View Inflate(XElement element)
    {
        View view = element.Name.LocalName switch
        {
            "TextView" => new TextView(),
            "EditText" => new EditText(),
            "Button" => new Button(),
            "ListView" => new ListView(),
            _ => new ViewGroup()
        };
        var id = (string?)element.Attribute(Android + "id");
        if (id != null)
        {
            view.Id = (int)AppAssembly.GetType($"{ResourceConstant}+Id")!.GetField(id[(id.IndexOf('/') + 1)..])!.GetRawConstantValue()!;
        }

        if (view is TextView text)
        {
            text.Text = (string?)element.Attribute(Android + "text") ?? string.Empty;
            text.Hint = (string?)element.Attribute(Android + "hint");
        }

        foreach (var child in element.Elements())
        {
            ((ViewGroup)view).AddView(Inflate(child));
        }

        return view;
    }
}
