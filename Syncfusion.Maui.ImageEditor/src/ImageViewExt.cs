using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using Microsoft.Maui.Controls;
using Rect = Microsoft.Maui.Graphics.Rect;
using Size = Microsoft.Maui.Graphics.Size;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// The image view of the editor: it reads the picture of its source and keeps the picture being edited
    /// (rotated, flipped, cropped and with effects) in pixels. The picture is read when the view has its platform
    /// handler (it is shown) or gets a new source; <see cref="ImageLoaded"/> is raised with the first layout of a read picture.
    /// </summary>
    internal class ImageViewExt : Image
    {
        private Bitmap? originalBitmap;
        private Bitmap? bitmap;
        private Bitmap? effectSessionBitmap;
        private Bitmap? effectBaseBitmap;
        private ImageSource? ownSource;
        private Bitmap? ownSourceBitmap;
        private bool isLoadPending;

        internal ImageViewExt()
        {
            this.PropertyChanged += this.OnPropertyChanged;
        }

        /// <summary>Occurs when the picture of the source has been read and laid out.</summary>
        internal event EventHandler<EventArgs>? ImageLoaded;

        /// <summary>
        /// Flips the picture left to right (horizontal) or top to bottom.
        /// </summary>
        internal Task FlipImage(bool isHorizontal)
        {
            if (this.bitmap != null)
            {
                this.bitmap = ImageEditorHelper.Flip(this.bitmap, isHorizontal);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Turns the picture clockwise by the angle.
        /// </summary>
        internal Task RotateImage(double rotation)
        {
            if (this.bitmap != null)
            {
                this.bitmap = ImageEditorHelper.Rotate(this.bitmap, rotation);
                // A turn can swap width and height, so the view is measured again. A flip keeps
                // the size.
                this.InvalidateMeasure();
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Gets the picture as it is edited so far.
        /// </summary>
        internal Bitmap GetImageBitmap()
        {
            return this.bitmap!;
        }

        /// <summary>
        /// Shows the picture (an undo or redo of a crop or an effect).
        /// </summary>
        internal void SetNativeImage(Bitmap image)
        {
            this.bitmap = image;
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Takes the picture back to the one the source gave; a new source is read again.
        /// </summary>
        internal void ResetImage(bool isSourceChange)
        {
            this.effectSessionBitmap = null;
            this.effectBaseBitmap = null;
            if (isSourceChange)
            {
                this.LoadSource();
            }
            else
            {
                this.bitmap = this.originalBitmap;
            }

            this.InvalidateMeasure();
        }

        /// <summary>
        /// Starts an effect on the picture as it is now.
        /// </summary>
        internal void StartEffect()
        {
            // Keeps the picture from before the first effect of the session, so EndEffect(false)
            // undoes all of them. The base moves on with each start, so a new effect builds on the
            // ones before.
            this.effectSessionBitmap ??= this.bitmap;
            this.effectBaseBitmap = this.bitmap;
        }

        /// <summary>
        /// Shows the picture the effect was started on with the effect at the value.
        /// </summary>
        internal void ApplyEffect(string effect, double value)
        {
            if (this.effectBaseBitmap == null)
            {
                // An effect applied without a start begins a session with the picture as it is
                // now.
                this.StartEffect();
            }

            if (this.effectBaseBitmap != null && Enum.TryParse(effect, out ImageEffect imageEffect))
            {
                // The effect is always worked from the base, so moving the value many times
                // doesn't stack the effect.
                this.bitmap = ImageEditorHelper.ApplyEffect(this.effectBaseBitmap, imageEffect, value);
            }
        }

        /// <summary>
        /// Ends the effects: keeps them (save) or goes back to the picture before them.
        /// </summary>
        /// <returns>The picture before the effects.</returns>
        internal Bitmap? EndEffect(bool isSave)
        {
            var before = this.effectSessionBitmap;
            if (!isSave && before != null)
            {
                this.bitmap = before;
            }

            this.effectSessionBitmap = null;
            this.effectBaseBitmap = null;
            // Given back even on save, so the caller can keep the earlier picture for undo. It is
            // null if no effect was started.
            return before;
        }

        /// <summary>
        /// Gets the source of the part of the picture (with its annotations) in the rectangle, given in pixels of the picture.
        /// </summary>
        internal ImageSource? GetCroppedImageSource(AnnotationsLayout? annotationsLayout, Rect rect, string cropType, string format)
        {
            if (this.bitmap == null)
            {
                return null;
            }

            var merged = ImageEditorHelper.GetMergedBitmap(this.bitmap, annotationsLayout, null, Bitmap.Config.Argb8888);
            var cropped = merged == null ? null : ImageEditorHelper.GetCroppedBitmap(rect, new Size(merged.Width, merged.Height), cropType, merged, null);
            if (cropped == null)
            {
                return null;
            }

            using var stream = new MemoryStream();
            cropped.Compress(Bitmap.CompressFormat.Png, 100, stream);
            var bytes = stream.ToArray();
            // The bytes are captured, so each call of the factory gets a fresh stream.
            this.ownSource = ImageSource.FromStream(() => new MemoryStream(bytes));
            this.ownSourceBitmap = cropped;
            return this.ownSource;
        }

        /// <inheritdoc/>
        protected override void OnHandlerChanged()
        {
            base.OnHandlerChanged();
            // Only when there is no picture yet, so a new handler keeps the edits made so far.
            if (this.Handler != null && this.bitmap == null)
            {
                this.LoadSource();
            }
        }

        /// <inheritdoc/>
        protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
        {
            if (this.bitmap == null)
            {
                return base.MeasureOverride(widthConstraint, heightConstraint);
            }

            // The picture keeps its turns in its pixels; the view is measured unturned (the layout turns it).
            bool isTurned = Math.Abs(this.Rotation / 90 % 2) == 1;
            double width = isTurned ? this.bitmap.Height : this.bitmap.Width;
            double height = isTurned ? this.bitmap.Width : this.bitmap.Height;
            double scale = 1;
            if (this.Aspect == Aspect.AspectFit)
            {
                // Pictures are only shrunk, never enlarged. For example, 1000x500 in 500x400 gives
                // min(1, 0.5, 0.8) = 0.5, so 500x250. An unbounded constraint divides to infinity
                // and leaves the scale at 1.
                scale = Math.Min(1, Math.Min(widthConstraint / width, heightConstraint / height));
            }

            var size = new Size(width * scale, height * scale);
            // Raised once per read picture, at its first measure, when the picture has a size.
            if (this.isLoadPending)
            {
                this.isLoadPending = false;
                this.ImageLoaded?.Invoke(this, EventArgs.Empty);
            }

            return size;
        }

        private void OnPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A source the view made itself is taken in at once even without a handler. Any other
            // source waits for the handler, and OnHandlerChanged reads it then.
            if (e.PropertyName == nameof(this.Source) && (this.Handler != null || this.Source == this.ownSource))
            {
                this.LoadSource();
            }
        }

        /// <summary>
        /// Reads the picture of the source; a source the view made itself (a crop) brings its pixels along.
        /// </summary>
        private void LoadSource()
        {
            var source = this.Source;
            // A crop's source brings its pixels, so it is not decoded again. originalBitmap stays
            // as it was, so a reset still goes back to the source's picture. isLoadPending is not
            // set, so a crop raises no ImageLoaded.
            if (source != null && source == this.ownSource && this.ownSourceBitmap != null)
            {
                this.bitmap = this.ownSourceBitmap;
                // Cleared so that the pixels are taken over only once.
                this.ownSource = null;
                this.ownSourceBitmap = null;
                this.InvalidateMeasure();
                return;
            }

            this.originalBitmap = ReadSource(source);
            this.bitmap = this.originalBitmap;
            this.isLoadPending = this.bitmap != null;
            this.InvalidateMeasure();
        }

        private static Bitmap? ReadSource(ImageSource? source)
        {
            try
            {
                using Stream? stream = source switch
                {
                    FileImageSource file when File.Exists(file.File) => File.OpenRead(file.File!),
                    StreamImageSource streamSource when streamSource.Stream != null => streamSource.Stream(CancellationToken.None).GetAwaiter().GetResult(),
                    UriImageSource uri when uri.Uri != null && uri.Uri.IsFile => File.OpenRead(uri.Uri.LocalPath),
                    _ => null,
                };
                return Bitmap.DecodeStream(stream);
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
