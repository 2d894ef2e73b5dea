// Stand-in for Syncfusion.Maui.Core.Localization.LocalizationResourceAccessor: the controls' translated texts,
// read from the resources the app names (a .resx compiled into an assembly); without them the controls use
// their English defaults.
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Syncfusion.Maui.Core.Localization;

/// <summary>Reads the controls' translated texts.</summary>
public class LocalizationResourceAccessor
{
    /// <summary>The resources the texts are read from; null when none are there.</summary>
    public static ResourceManager? ResourceManager { get; set; }

    /// <summary>The culture the texts are read in.</summary>
    public static CultureInfo? Culture { get; set; }

    /// <summary>The text of the key in <see cref="Culture"/>; null when there is none.</summary>
    public static string? GetString(string text)
    {
        try
        {
            return ResourceManager?.GetString(text, Culture);
        }
        catch (MissingManifestResourceException)
        {
            return null;
        }
    }

    /// <summary>The text of the key, or the key itself.</summary>
    public static string GetLocalizedString(string text) => GetString(text) ?? text;

    /// <summary>Takes the control's default resources (by their base name, in the calling assembly) when the app set none.</summary>
    public static void InitializeDefaultResource(string baseName)
    {
        if (ResourceManager != null)
        {
            return;
        }

        var assembly = Assembly.GetCallingAssembly();
        if (assembly.GetManifestResourceNames().Contains(baseName + ".resources"))
        {
            ResourceManager = new ResourceManager(baseName, assembly);
        }
    }
}
