// Stand-in for Microsoft.Maui.Hosting.MauiApp / MauiAppBuilder on Microsoft.Extensions.DependencyInjection,
// with the font registry (ConfigureFonts). Building the app first plugs the device services into
// Essentials, as the platform start does.
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.Maui.Hosting;

public sealed class MauiApp : IDisposable
{
    internal MauiApp(IServiceProvider services)
    {
        Services = services;
    }

    public IServiceProvider Services { get; }

    /// <summary>The app last built: its services make the pages of Shell and routes.</summary>
    internal static MauiApp? Current { get; private set; }

    public static MauiAppBuilder CreateBuilder(bool useDefaults = true)
    {
        DevicePlatformServices.Init();
        return new MauiAppBuilder();
    }

    internal static MauiApp Build(IServiceProvider services) => Current = new MauiApp(services);

    public void Dispose() => (Services as IDisposable)?.Dispose();
}

public sealed class MauiAppBuilder
{
    private readonly FontCollection _fonts = new();

    internal MauiAppBuilder()
    {
        Services.AddSingleton<IFontRegistrar>(_fonts);
    }

    public IServiceCollection Services { get; } = new ServiceCollection();

    public MauiAppBuilder ConfigureFonts(Action<IFontCollection>? configureDelegate = null)
    {
        configureDelegate?.Invoke(_fonts);
        return this;
    }

    public MauiApp Build() => MauiApp.Build(Services.BuildServiceProvider());
}

public interface IFontCollection
{
    void Add(FontDescriptor fontDescriptor);
}

public sealed record FontDescriptor(string Filename, string? Alias);

public static class FontCollectionExtensions
{
    public static IFontCollection AddFont(this IFontCollection fontCollection, string filename, string? alias = null)
    {
        fontCollection.Add(new FontDescriptor(filename, alias));
        return fontCollection;
    }
}

/// <summary>The fonts the app registered, found by alias or file name.</summary>
public interface IFontRegistrar
{
    string? GetFont(string font);
}

internal sealed class FontCollection : IFontCollection, IFontRegistrar
{
    private readonly Dictionary<string, string> _fonts = new();

    public void Add(FontDescriptor fontDescriptor)
    {
        _fonts[fontDescriptor.Filename] = fontDescriptor.Filename;
        if (fontDescriptor.Alias != null)
        {
            _fonts[fontDescriptor.Alias] = fontDescriptor.Filename;
        }
    }

    public string? GetFont(string font) => _fonts.TryGetValue(font, out var file) ? file : null;
}
