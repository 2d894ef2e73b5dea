// Stand-in for Microsoft.Maui.Controls.DependencyService: a registry of types and instances,
// each registered type made once (with its parameterless constructor) and then shared.
namespace Microsoft.Maui.Controls;

public static class DependencyService
{
    private static readonly Dictionary<Type, Type> Registered = new();
    private static readonly Dictionary<Type, object> Instances = new();

    public static void Register<T>() where T : class => Register<T, T>();

    public static void Register<T, TImpl>() where T : class where TImpl : class, T
    {
        lock (Registered)
        {
            Registered[typeof(T)] = typeof(TImpl);
        }
    }

    public static void RegisterSingleton<T>(T instance) where T : class
    {
        lock (Registered)
        {
            Registered[typeof(T)] = instance.GetType();
            Instances[typeof(T)] = instance;
        }
    }

    public static T Get<T>() where T : class
    {
        lock (Registered)
        {
            if (Instances.TryGetValue(typeof(T), out var instance))
            {
                return (T)instance;
            }

            // Only types registered in code are found here; MAUI also looks for implementations
            // named by Dependency attributes in loaded assemblies before it gives null.
            if (!Registered.TryGetValue(typeof(T), out var type))
            {
                return null!;
            }

            var created = (T)Activator.CreateInstance(type)!;
            Instances[typeof(T)] = created;
            return created;
        }
    }
}
