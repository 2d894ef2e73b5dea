/*
 * Performs the editor's pixel work on SkiaSharp bitmaps reached through each Bitmap's Pixels
 * property. GetMergedBitmap calls GetAnnotationBitmap to draw the annotation layout onto a copy of
 * the picture and then calls Scale only when the size must change. GetCroppedBitmap maps a
 * rectangle from rendered units to pixels, while Rotate and Flip redraw the picture through a
 * transformed canvas. ApplyEffect works on the pixel array: blur and sharpen go through BoxBlur,
 * which runs two BlurPass calls, and every other effect goes pixel by pixel through
 * ApplyColorEffect. Every channel result is rounded and clamped by ToByte, and the helpers keep no
 * state except a constant.
 */
using System;
using System.IO;
using Android.Graphics;
using Microsoft.Maui.Controls;
using SkiaSharp;
using Rect = Microsoft.Maui.Graphics.Rect;
using Size = Microsoft.Maui.Graphics.Size;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// The pixel work of the image editor (on SkiaSharp): merging the annotations into the picture, cropping with a
    /// shape, rotating, flipping, scaling and the image effects. Every method returns a new bitmap and leaves its input as it is.
    /// </summary>
    internal static class ImageEditorHelper
    {
        /// <summary>The blur radius, in pixels, of the strongest blur (value 1).</summary>
        private const double MaximumBlurRadius = 20;

        /// <summary>
        /// Gets the picture with the annotations of the drawing panel drawn on it, scaled to the size when one is given.
        /// </summary>
        internal static Bitmap? GetMergedBitmap(Bitmap? imageBitmap, View? drawingPanel, Size? customSize, Bitmap.Config config)
        {
            // A null size keeps the merged bitmap at the picture's own size, so any resizing
            // happens once below; with no picture, the panel's size is used instead.
            Bitmap? merged = GetAnnotationBitmap(imageBitmap, drawingPanel, null, config);
            if (merged == null)
            {
                return null;
            }

            // Scaling is skipped for a null size, a zero or negative size, or a size equal to the
            // bitmap; a 1000x800 merge asked for 500x400 is rescaled.
            if (customSize is Size size && size.Width > 0 && size.Height > 0 && (size.Width != merged.Width || size.Height != merged.Height))
            {
                // Rounding turns 499.6 into 500, so a fractional size does not lose a pixel
                // through truncation.
                merged = Scale(merged, (int)Math.Round(size.Width), (int)Math.Round(size.Height));
            }

            return merged;
        }

        /// <summary>
        /// Gets the annotations of the drawing panel drawn on a copy of the picture, or on a clear bitmap of the panel's
        /// size when there is no picture.
        /// </summary>
        internal static Bitmap? GetAnnotationBitmap(Bitmap? imageBitmap, View? drawingPanel, Size? customSize, Bitmap.Config config)
        {
            Bitmap? bitmap;
            if (imageBitmap != null)
            {
                // Annotations are drawn onto this copy rather than onto the caller's bitmap.
                bitmap = new Bitmap(imageBitmap.Pixels.Copy());
            }
            else
            {
                // The custom size wins over the panel size; when both are missing the width
                // becomes 0 and the method returns null.
                var width = (int)Math.Round(customSize?.Width ?? drawingPanel?.Width ?? 0);
                var height = (int)Math.Round(customSize?.Height ?? drawingPanel?.Height ?? 0);
                if (width <= 0 || height <= 0)
                {
                    return null;
                }

                bitmap = Bitmap.CreateBitmap(width, height, config);
            }

            // A panel that is not an AnnotationsLayout leaves the bitmap without annotations.
            if (drawingPanel is AnnotationsLayout annotationsLayout && bitmap != null)
            {
                // The canvas is disposed at the end of this block, so drawing has finished before
                // the bitmap is returned.
                using var canvas = new SKCanvas(bitmap.Pixels);
                annotationsLayout.DrawAnnotations(canvas, new Size(bitmap.Width, bitmap.Height));
            }

            return bitmap;
        }

        /// <summary>
        /// Gets the part of the picture in the crop rectangle (given in units of the rendered size); a circle or
        /// ellipse crop leaves the outside of the shape transparent.
        /// </summary>
        internal static Bitmap? GetCroppedBitmap(Rect cropRect, Size imageRenderedSize, string cropType, Bitmap source, Bitmap? output)
        {
            // Guards the divisions by the rendered size on the next lines.
            if (imageRenderedSize.Width <= 0 || imageRenderedSize.Height <= 0)
            {
                return null;
            }

            // For a source 2000 pixels wide rendered at 500, scaleX is 4; a crop at X 50 with
            // width 100 maps to left 200 and right 600.
            double scaleX = source.Width / imageRenderedSize.Width;
            double scaleY = source.Height / imageRenderedSize.Height;
            // Clamping keeps the edges inside the source; a rectangle lying wholly outside
            // collapses to zero width and returns null below.
            var left = (int)Math.Round(Math.Clamp(cropRect.X * scaleX, 0, source.Width));
            var top = (int)Math.Round(Math.Clamp(cropRect.Y * scaleY, 0, source.Height));
            var right = (int)Math.Round(Math.Clamp(cropRect.Right * scaleX, 0, source.Width));
            var bottom = (int)Math.Round(Math.Clamp(cropRect.Bottom * scaleY, 0, source.Height));
            if (right - left <= 0 || bottom - top <= 0)
            {
                return null;
            }

            // Cleared to transparent so pixels outside the oval clip stay empty.
            var cropped = new SKBitmap(new SKImageInfo(right - left, bottom - top, SKColorType.Bgra8888, SKAlphaType.Premul));
            cropped.Erase(SKColors.Transparent);
            using (var canvas = new SKCanvas(cropped))
            {
                // The comparison ignores case; any other crop type gives a plain rectangle. The
                // oval fills the crop bounds, so a circle is only round when the rectangle is
                // square.
                bool isRound = cropType.Equals("Circle", StringComparison.OrdinalIgnoreCase) || cropType.Equals("Ellipse", StringComparison.OrdinalIgnoreCase);
                if (isRound)
                {
                    using var path = new SKPath();
                    path.AddOval(new SKRect(0, 0, cropped.Width, cropped.Height));
                    // Antialiasing softens the edge of the oval clip.
                    canvas.ClipPath(path, SKClipOperation.Intersect, true);
                }

                // The source and destination rectangles have the same size, so pixels are copied
                // one to one.
                canvas.DrawBitmap(source.Pixels, new SKRect(left, top, right, bottom), new SKRect(0, 0, cropped.Width, cropped.Height));
            }

            var result = new Bitmap(cropped);
            if (output != null)
            {
                // The result takes over the output's density; with no output it keeps its own.
                result.Density = output.Density;
            }

            return result;
        }

        /// <summary>
        /// Gets the bytes of the stream.
        /// </summary>
        internal static byte[] GetImageStreamAsBytes(Stream? stream)
        {
            // Both a null stream and Stream.Null give an empty array.
            if (stream == null || stream == Stream.Null)
            {
                return Array.Empty<byte>();
            }

            using var memory = new MemoryStream();
            // Rewinding before and after lets the caller read the stream again, but a stream that
            // cannot seek throws here.
            stream.Position = 0;
            stream.CopyTo(memory);
            stream.Position = 0;
            return memory.ToArray();
        }

        /// <summary>
        /// Gets the picture turned clockwise by the angle (a multiple of 90 degrees).
        /// </summary>
        internal static Bitmap Rotate(Bitmap source, double degrees)
        {
            // Normalises the angle to 0 to 3 quarter turns, negatives included: -90 gives -1, then
            // 3; 450 gives 5, then 1.
            int quarter = (int)(((Math.Round(degrees / 90) % 4) + 4) % 4);
            if (quarter == 0)
            {
                return new Bitmap(source.Pixels.Copy());
            }

            // Odd quarter turns swap the width and height of the result.
            bool swap = quarter % 2 == 1;
            int width = swap ? source.Height : source.Width;
            int height = swap ? source.Width : source.Height;
            var rotated = new SKBitmap(new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Premul));
            using (var canvas = new SKCanvas(rotated))
            {
                canvas.Clear(SKColors.Transparent);
                // Moves the origin to the canvas centre, rotates, then moves back by half the
                // source size. A 400x300 source at quarter 1 gets a 300x400 canvas, so the source
                // centre lands on the canvas centre.
                canvas.Translate(width / 2f, height / 2f);
                canvas.RotateDegrees(quarter * 90);
                canvas.Translate(-source.Width / 2f, -source.Height / 2f);
                canvas.DrawBitmap(source.Pixels, 0, 0);
            }

            return new Bitmap(rotated);
        }

        /// <summary>
        /// Gets the picture mirrored left to right (horizontal) or top to bottom.
        /// </summary>
        internal static Bitmap Flip(Bitmap source, bool isHorizontal)
        {
            var flipped = new SKBitmap(new SKImageInfo(source.Width, source.Height, SKColorType.Bgra8888, SKAlphaType.Premul));
            using (var canvas = new SKCanvas(flipped))
            {
                canvas.Clear(SKColors.Transparent);
                // Scaling by -1 about the centre mirrors across the middle line, so the picture
                // stays inside the same bounds.
                canvas.Scale(isHorizontal ? -1 : 1, isHorizontal ? 1 : -1, source.Width / 2f, source.Height / 2f);
                canvas.DrawBitmap(source.Pixels, 0, 0);
            }

            return new Bitmap(flipped);
        }

        /// <summary>
        /// Gets the picture scaled to the size.
        /// </summary>
        internal static Bitmap Scale(Bitmap source, int width, int height)
        {
            // Math.Max keeps a zero or negative size from producing an empty image.
            var info = new SKImageInfo(Math.Max(1, width), Math.Max(1, height), SKColorType.Bgra8888, SKAlphaType.Premul);
            return new Bitmap(source.Pixels.Resize(info, new SKSamplingOptions(SKFilterMode.Linear)));
        }

        /// <summary>
        /// Gets the picture with the effect applied at the value: brightness, contrast, saturation, hue and exposure
        /// take -1 to 1 (0 leaves the picture as it is), blur and sharpen 0 to 1 (0 leaves it), opacity 0 to 1 (1 leaves it).
        /// </summary>
        internal static Bitmap ApplyEffect(Bitmap source, ImageEffect effect, double value)
        {
            SKColor[] pixels = source.Pixels.Pixels;
            int width = source.Width;
            int height = source.Height;
            switch (effect)
            {
                case ImageEffect.Blur:
                    // A value of 0.5 gives radius 10, while 0.02 rounds to radius 0, for which
                    // BoxBlur returns an unblurred copy.
                    pixels = BoxBlur(pixels, width, height, (int)Math.Round(Math.Clamp(value, 0, 1) * MaximumBlurRadius));
                    break;
                case ImageEffect.Sharpen:
                    // Unsharp mask: each channel moves away from its radius-1 blur by up to 4
                    // times the difference. At value 0.5, a channel of 100 with blur 90 becomes
                    // 100 + 2 * 10 = 120; alpha is kept.
                    var blurred = BoxBlur(pixels, width, height, 1);
                    double amount = Math.Clamp(value, 0, 1) * 4;
                    for (int i = 0; i < pixels.Length; i++)
                    {
                        var c = pixels[i];
                        var b = blurred[i];
                        pixels[i] = new SKColor(ToByte(c.Red + (amount * (c.Red - b.Red))), ToByte(c.Green + (amount * (c.Green - b.Green))), ToByte(c.Blue + (amount * (c.Blue - b.Blue))), c.Alpha);
                    }

                    break;
                default:
                    // An effect with no case in ApplyColorEffect comes back with its channels only
                    // rounded and clamped.
                    for (int i = 0; i < pixels.Length; i++)
                    {
                        pixels[i] = ApplyColorEffect(pixels[i], effect, value);
                    }

                    break;
            }

            var result = new SKBitmap(new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Premul));
            // The effect's pixel array becomes the content of the new bitmap.
            result.Pixels = pixels;
            return new Bitmap(result);
        }

        /// <summary>
        /// Works in doubles and clamps once at the end. Brightness 0.2 adds 51; contrast 0.5 gives
        /// factor 1.5, turning 200 into 236; saturation -1 collapses a colour to its gray; opacity
        /// scales alpha only.
        /// </summary>
        private static SKColor ApplyColorEffect(SKColor c, ImageEffect effect, double value)
        {
            double r = c.Red, g = c.Green, b = c.Blue, a = c.Alpha;
            switch (effect)
            {
                case ImageEffect.Brightness:
                    r += value * 255;
                    g += value * 255;
                    b += value * 255;
                    break;
                case ImageEffect.Contrast:
                    double factor = 1 + value;
                    r = ((r - 128) * factor) + 128;
                    g = ((g - 128) * factor) + 128;
                    b = ((b - 128) * factor) + 128;
                    break;
                case ImageEffect.Saturation:
                    // Weighted luminance of the pixel; saturation pushes each channel away from it
                    // or pulls it towards it.
                    double gray = (0.299 * r) + (0.587 * g) + (0.114 * b);
                    r = gray + ((r - gray) * (1 + value));
                    g = gray + ((g - gray) * (1 + value));
                    b = gray + ((b - gray) * (1 + value));
                    break;
                case ImageEffect.Exposure:
                    // A value of -1 halves the channels and 1 doubles them, before clamping.
                    double gain = Math.Pow(2, value);
                    r *= gain;
                    g *= gain;
                    b *= gain;
                    break;
                case ImageEffect.Opacity:
                    a *= Math.Clamp(value, 0, 1);
                    break;
                case ImageEffect.Hue:
                    c.ToHsl(out float hue, out float saturation, out float lightness);
                    // A value of 1 turns the hue by 180 degrees; hue 300 plus 90 wraps to 30, and
                    // the second modulo keeps negative sums inside 0 to 360.
                    var turned = SKColor.FromHsl((float)((((hue + (value * 180)) % 360) + 360) % 360), saturation, lightness, c.Alpha);
                    return turned;
            }

            return new SKColor(ToByte(r), ToByte(g), ToByte(b), ToByte(a));
        }

        /// <summary>
        /// A horizontal pass then a vertical pass give the same average as a (2 * radius + 1)
        /// square box at far lower cost.
        /// </summary>
        private static SKColor[] BoxBlur(SKColor[] pixels, int width, int height, int radius)
        {
            if (radius <= 0)
            {
                // Radius 0 returns a copy, so the result never shares its array with the input.
                return (SKColor[])pixels.Clone();
            }

            var horizontal = new SKColor[pixels.Length];
            var result = new SKColor[pixels.Length];
            BlurPass(pixels, horizontal, width, height, radius, true);
            BlurPass(horizontal, result, width, height, radius, false);
            return result;
        }

        /// <summary>
        /// Horizontal passes walk rows as lines and vertical passes walk columns; the index maps
        /// (line, position) into the row-major array.
        /// </summary>
        private static void BlurPass(SKColor[] source, SKColor[] target, int width, int height, int radius, bool isHorizontal)
        {
            int lines = isHorizontal ? height : width;
            int length = isHorizontal ? width : height;
            for (int line = 0; line < lines; line++)
            {
                // A running sum over the window [i - radius, i + radius] of the line.
                double r = 0, g = 0, b = 0, a = 0;
                int count = 0;
                // Preloads positions 0 to radius - 1; step i then adds position i + radius, so the
                // window at i = 0 spans 0 to radius.
                for (int k = 0; k < Math.Min(length, radius); k++)
                {
                    var c = source[isHorizontal ? (line * width) + k : (k * width) + line];
                    r += c.Red;
                    g += c.Green;
                    b += c.Blue;
                    a += c.Alpha;
                    count++;
                }

                for (int i = 0; i < length; i++)
                {
                    // Adds the sample entering at the leading edge, while one exists.
                    if (i + radius < length)
                    {
                        var c = source[isHorizontal ? (line * width) + i + radius : ((i + radius) * width) + line];
                        r += c.Red;
                        g += c.Green;
                        b += c.Blue;
                        a += c.Alpha;
                        count++;
                    }

                    // Removes the sample leaving at the trailing edge. Because count holds only
                    // the real samples, edges are not darkened: with radius 2 and length 5, both i
                    // = 0 and i = 4 average 3 samples.
                    if (i - radius - 1 >= 0)
                    {
                        var c = source[isHorizontal ? (line * width) + i - radius - 1 : ((i - radius - 1) * width) + line];
                        r -= c.Red;
                        g -= c.Green;
                        b -= c.Blue;
                        a -= c.Alpha;
                        count--;
                    }

                    // The running sums divided by count give the window average for this position.
                    target[isHorizontal ? (line * width) + i : (i * width) + line] = new SKColor(ToByte(r / count), ToByte(g / count), ToByte(b / count), ToByte(a / count));
                }
            }
        }

        private static byte ToByte(double value)
        {
            // Rounds to even and then clamps: 260.4 becomes 255, -3 becomes 0, and 2.5 becomes 2.
            return (byte)Math.Clamp(Math.Round(value), 0, 255);
        }
    }
}
