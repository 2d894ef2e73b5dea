// Stand-in for Android.Graphics (.NET for Android) as the image editor calls it: Bitmap (its pixels held in a
// SkiaSharp SKBitmap: create, decode, read a pixel, compress to PNG/JPEG/WebP), Bitmap.Config, Bitmap.CompressFormat
// and the Color struct (ParseColor, channels). Nothing is drawn on a screen.
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>A picture in memory, ARGB pixels.</summary>
    public class Bitmap : Java.Lang.Object, IDisposable
    {
        public Bitmap(SKBitmap pixels)
        {
            this.Pixels = pixels;
        }

        /// <summary>The pixels (SkiaSharp).</summary>
        public SKBitmap Pixels { get; }

        public int Width => this.Pixels.Width;

        public int Height => this.Pixels.Height;

        public int Density { get; set; } = 160;

        public static Bitmap? CreateBitmap(int width, int height, Config config)
        {
            var pixels = new SKBitmap(new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Premul));
            pixels.Erase(SKColors.Transparent);
            return new Bitmap(pixels);
        }

        public static Bitmap? CreateBitmap(Bitmap source) => new Bitmap(source.Pixels.Copy());

        /// <summary>Decodes a PNG, JPEG, BMP, GIF or WebP picture; null when the data is no picture.</summary>
        public static Bitmap? DecodeStream(Stream? stream)
        {
            if (stream == null)
            {
                return null;
            }

            var pixels = SKBitmap.Decode(stream);
            return pixels == null ? null : new Bitmap(pixels);
        }

        public Config? GetConfig() => Config.Argb8888;

        public Bitmap Copy(Config config, bool isMutable) => new Bitmap(this.Pixels.Copy());

        /// <summary>The pixel as an ARGB int.</summary>
        public int GetPixel(int x, int y)
        {
            var c = this.Pixels.GetPixel(x, y);
            return (c.Alpha << 24) | (c.Red << 16) | (c.Green << 8) | c.Blue;
        }

        /// <summary>Writes the picture in the format to the stream.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using var image = SKImage.FromBitmap(this.Pixels);
            using var data = image.Encode(format.Format, quality);
            if (data == null)
            {
                return false;
            }

            data.SaveTo(stream);
            return true;
        }

        public void Dispose() => this.Pixels.Dispose();

        /// <summary>Pixel layout of a bitmap.</summary>
        public sealed class Config
        {
            public static readonly Config Argb8888 = new("ARGB_8888");

            private readonly string name;

            private Config(string name) => this.name = name;

            public override string ToString() => this.name;
        }

        /// <summary>Formats a bitmap compresses to.</summary>
        public sealed class CompressFormat
        {
            public static readonly CompressFormat Png = new(SKEncodedImageFormat.Png);
            public static readonly CompressFormat Jpeg = new(SKEncodedImageFormat.Jpeg);

            private CompressFormat(SKEncodedImageFormat format) => this.Format = format;

            internal SKEncodedImageFormat Format { get; }

            public override string ToString() => this.Format.ToString();
        }
    }

    /// <summary>An ARGB colour.</summary>
    public struct Color
    {
        public Color(int argb)
        {
            this.A = (byte)(argb >> 24);
            this.R = (byte)(argb >> 16);
            this.G = (byte)(argb >> 8);
            this.B = (byte)argb;
        }

        public static Color Transparent => new(0);

        public byte A { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public int ToArgb() => (this.A << 24) | (this.R << 16) | (this.G << 8) | this.B;

        /// <summary>Reads "#RRGGBB" or "#AARRGGBB".</summary>
        public static Color ParseColor(string colorString)
        {
            var hex = colorString.TrimStart('#');
            var value = Convert.ToUInt32(hex, 16);
            return new Color((int)(hex.Length <= 6 ? value | 0xFF000000 : value));
        }

        public static implicit operator int(Color color) => color.ToArgb();
    }
}
