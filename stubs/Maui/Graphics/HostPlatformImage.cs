// Stand-in for the platform's PlatformImage of Microsoft.Maui.Graphics (on Android a Bitmap): the served net10.0
// build keeps a picture's bytes but cannot scale it (Downsize throws PlatformNotSupportedException). Common.Maui
// names this class PlatformImage (its csproj); FromStream reads the picture, Downsize scales it with SkiaSharp so
// that its longer side is at most the size given and keeps it as PNG, the format Save writes.
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Platform;
using SkiaSharp;

namespace Microsoft.Maui.Hosting;

public class HostPlatformImage(byte[] bytes, ImageFormat originalFormat) : PlatformImage(bytes, originalFormat), IImage
{
    public static new IImage FromStream(Stream stream, ImageFormat originalFormat = ImageFormat.Png)
    {
        using var bytes = new MemoryStream();
        stream.CopyTo(bytes);
        return new HostPlatformImage(bytes.ToArray(), originalFormat);
    }

    public new IImage Downsize(float maxWidthOrHeight, bool disposeOriginal = false)
    {
        using var bitmap = SKBitmap.Decode(Bytes) ?? throw new InvalidOperationException("The picture cannot be read.");
        var factor = Math.Min(1, maxWidthOrHeight / Math.Max(bitmap.Width, bitmap.Height));
        var size = new SKImageInfo(Math.Max(1, (int)Math.Round(bitmap.Width * factor)), Math.Max(1, (int)Math.Round(bitmap.Height * factor)));
        using var scaled = bitmap.Resize(size, new SKSamplingOptions(SKFilterMode.Linear));
        using var png = scaled.Encode(SKEncodedImageFormat.Png, 100);
        return new PlatformImage(png.ToArray(), ImageFormat.Png);
    }
}
