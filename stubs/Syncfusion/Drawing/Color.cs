// Stand-in for Syncfusion.Drawing.Color: an ARGB colour, as XlsIO styles take it.
namespace Syncfusion.Drawing;

public readonly struct Color(byte a, byte r, byte g, byte b)
{
    public byte A { get; } = a;

    public byte R { get; } = r;

    public byte G { get; } = g;

    public byte B { get; } = b;

    public static Color FromArgb(int alpha, int red, int green, int blue) =>
        new(checked((byte)alpha), checked((byte)red), checked((byte)green), checked((byte)blue));
}
