using System;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using SkiaSharp;
using Syncfusion.Maui.Core.Internals;
using PointerEventArgs = Syncfusion.Maui.Core.Internals.PointerEventArgs;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// One annotation on the annotations layer (a shape, a pen stroke or a custom view): its state, selection and
    /// drawing into the picture. Its bounds are kept relative to the layer, in percent.
    /// </summary>
    internal class AnnotationView : ContentView, IAnnotationView
    {
        private readonly AnnotationsLayout layout;
        private AnnotationCache cache;
        private Point? lastTouch;

        internal AnnotationView(AnnotationsLayout layout, AnnotationCache cache)
        {
            this.layout = layout;
            this.cache = cache;
            this.cache.AnnotationId ??= cache.AnnotationSettings?.Id ?? layout.NewId();
            if (this.cache.RelativeRect == null)
            {
                var bounds = cache.AnnotationSettings?.Bounds ?? Rect.Zero;
                this.cache.RelativeRect = bounds.Width > 0 && bounds.Height > 0 ? bounds : new Rect(25, 25, 50, 50);
            }

            if (cache.CustomView != null)
            {
                this.Content = cache.CustomView;
            }
        }

        /// <inheritdoc/>
        public AnnotationShape AnnotationShape => this.cache.ShapeType;

        /// <inheritdoc/>
        public object AnnotationId => this.cache.AnnotationId!;

        /// <summary>Gets a value indicating whether the annotation is being edited (selected).</summary>
        internal bool IsEditing { get; private set; }

        /// <inheritdoc/>
        public void UpdateAnnotationSettingsChange(string propertyName, object value)
        {
            var settings = this.cache.AnnotationSettings;
            var property = settings?.GetType().GetProperty(propertyName);
            if (settings != null && property != null && property.CanWrite)
            {
                property.SetValue(settings, value);
            }
        }

        /// <inheritdoc/>
        public void RaiseAnnotationSelectedEvents(bool isSelected = true)
        {
            var settings = this.cache.AnnotationSettings ?? new ImageEditorAnnotationSettings();
            if (isSelected)
            {
                this.layout.ImageEditorInfo.RaiseAnnotationSelectedEvent(new AnnotationSelectedEventArgs { AnnotationSettings = settings });
            }
            else
            {
                this.layout.ImageEditorInfo.RaiseAnnotationUnselectedEvent(new AnnotationUnselectedEventArgs { AnnotationSettings = settings });
            }
        }

        /// <inheritdoc/>
        public bool OnTouch(PointerEventArgs e)
        {
            if (e.Action == PointerActions.Pressed)
            {
                this.lastTouch = e.TouchPoint;
            }
            else if (e.Action == PointerActions.Moved && this.lastTouch is Point last && this.cache.AnnotationSettings?.AllowDrag != false && this.layout.Width > 0)
            {
                var rect = this.cache.RelativeRect!.Value;
                rect.X += (e.TouchPoint.X - last.X) / this.layout.Width * 100;
                rect.Y += (e.TouchPoint.Y - last.Y) / this.layout.Height * 100;
                this.cache.RelativeRect = rect;
                this.lastTouch = e.TouchPoint;
            }
            else if (e.Action == PointerActions.Released)
            {
                this.lastTouch = null;
            }

            return true;
        }

        /// <inheritdoc/>
        public virtual void OnDoubleTap()
        {
        }

        /// <inheritdoc/>
        public bool ContainsTouchPoint(Point touchPoint)
        {
            var rect = this.cache.RelativeRect!.Value;
            var point = new Point(this.layout.Width > 0 ? touchPoint.X / this.layout.Width * 100 : 0, this.layout.Height > 0 ? touchPoint.Y / this.layout.Height * 100 : 0);
            return rect.Contains(point);
        }

        /// <inheritdoc/>
        public void PushRemoveUndoAction()
        {
            var details = this.GetAnnotationDetails();
            details.CacheAction = AnnotationCacheAction.Remove;
            var action = details.ShapeType == AnnotationShape.Text ? ToolbarAction.Text : details.CustomView != null ? ToolbarAction.CustomView : ToolbarAction.Shape;
            this.layout.ToolbarActions.PushUndoStack(new EditorAction { Action = action, AnnotationCache = details });
        }

        /// <inheritdoc/>
        public void TransformView(double rotation = 0, ImageFlipDirection? flipDirection = null)
        {
            var r = this.cache.RelativeRect!.Value;
            if (flipDirection == ImageFlipDirection.Horizontal)
            {
                r.X = 100 - r.Right;
            }
            else if (flipDirection == ImageFlipDirection.Vertical)
            {
                r.Y = 100 - r.Bottom;
            }

            int quarter = (int)(((Math.Round(rotation / 90) % 4) + 4) % 4);
            for (int i = 0; i < quarter; i++)
            {
                r = new Rect(100 - r.Bottom, r.X, r.Height, r.Width);
            }

            this.cache.RelativeRect = r;
        }

        /// <inheritdoc/>
        public void EnableEditing(bool isEnable, bool isAdd, bool canInvalidate = false, bool isSaveEdit = false)
        {
            this.IsEditing = isEnable;
        }

        /// <inheritdoc/>
        public AnnotationCache GetAnnotationDetails()
        {
            var details = this.cache.Clone();
            details.ViewSize = new Size(this.layout.Width, this.layout.Height);
            return details;
        }

        /// <inheritdoc/>
        public bool ResetEdit(AnnotationCache cacheDetails)
        {
            this.cache = cacheDetails.Clone();
            return true;
        }

        /// <summary>
        /// Draws the annotation into a picture of the size: rectangles, circles and lines as strokes (or filled),
        /// pen strokes as paths; texts and custom views are left to their own views.
        /// </summary>
        internal virtual void Draw(SKCanvas canvas, Size size)
        {
            if (this.cache.AnnotationSettings is not ImageEditorShapeSettings settings)
            {
                return;
            }

            var r = this.cache.RelativeRect!.Value;
            var rect = new SKRect((float)(r.X / 100 * size.Width), (float)(r.Y / 100 * size.Height), (float)(r.Right / 100 * size.Width), (float)(r.Bottom / 100 * size.Height));
            var color = settings.Color ?? ImageHelper.GetAnnotationDefaultColor();
            using var paint = new SKPaint
            {
                Color = new SKColor((byte)(color.Red * 255), (byte)(color.Green * 255), (byte)(color.Blue * 255), (byte)(color.Alpha * settings.Opacity * 255)),
                IsStroke = !settings.IsFilled,
                StrokeWidth = (float)settings.StrokeThickness,
                IsAntialias = true,
            };
            switch (this.cache.ShapeType)
            {
                case AnnotationShape.Rectangle:
                    canvas.DrawRect(rect, paint);
                    break;
                case AnnotationShape.Circle:
                    canvas.DrawOval(rect, paint);
                    break;
                case AnnotationShape.Pen:
                    paint.IsStroke = true;
                    foreach (var path in this.cache.PathList ?? new())
                    {
                        var points = path.Points.Select(p => new SKPoint(p.X, p.Y)).ToArray();
                        canvas.DrawPoints(SKPointMode.Polygon, points, paint);
                    }

                    break;
                default:
                    paint.IsStroke = true;
                    canvas.DrawLine(rect.Left, rect.Top, rect.Right, rect.Bottom, paint);
                    break;
            }
        }
    }

    /// <summary>
    /// A text annotation: an editor with the text.
    /// </summary>
    internal class TextView : AnnotationView
    {
        internal TextView(AnnotationsLayout layout, AnnotationCache cache)
            : base(layout, cache)
        {
            this.Content = new Editor { Text = cache.Text };
        }

        /// <summary>Gets the editor with the text.</summary>
        internal new View Content
        {
            get => base.Content!;
            set => base.Content = value;
        }
    }
}
