// Stand-in for Microsoft.Maui.Font (Microsoft.Maui.Core): a font family, size and weight.
namespace Microsoft.Maui;

/// <summary>
/// Oblique ends up as Default in this stub, unlike Maui, which keeps the slant it is given.
/// </summary>
public readonly struct Font
{
    private Font(string? family, double size, FontWeight weight, bool italic)
    {
        this.Family = family;
        this.Size = size;
        this.Weight = weight;
        this.Slant = italic ? FontSlant.Italic : FontSlant.Default;
    }

    public string? Family { get; }

    public double Size { get; }

    public FontWeight Weight { get; }

    public FontSlant Slant { get; }

    public static Font Default => default;

    public static Font OfSize(string? name, double size, FontWeight weight = FontWeight.Regular, FontSlant fontSlant = FontSlant.Default) =>
        new(name, size, weight, fontSlant == FontSlant.Italic);
}

public enum FontWeight
{
    Regular = 400,
    Bold = 700
}

public enum FontSlant
{
    Default,
    Italic,
    Oblique
}
