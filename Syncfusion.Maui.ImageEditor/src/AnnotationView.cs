/*
 * Keeps one annotation on the annotations layer as an AnnotationCache whose bounds and polygon
 * points are in percent of the layer and whose pen strokes are in pixels of the size they were
 * drawn on. Touches move the annotation or, while a pen is still being drawn, add strokes, and
 * each finished change pushes a snapshot onto the layer's undo stack. Flips and quarter turns
 * remap the bounds, points and strokes through one point map. Draw renders shapes into a SkiaSharp
 * picture of any size. TextView adds an editor that writes its text into the cache, and draws that
 * text.
 */
using System;
using System.Collections.Generic;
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
        /// <summary>
        /// The layer that gives the pixel size used for percent conversions, new ids, the toolbar
        /// undo stack and the editor events.
        /// </summary>
        private readonly AnnotationsLayout layout;
        /// <summary>
        /// The live state; it is replaced by a clone in ResetEdit, and undo entries hold clones of
        /// it.
        /// </summary>
        private AnnotationCache cache;
        /// <summary>
        /// The last touch point in layer pixels while dragging; the distance from it to each move
        /// is the drag step.
        /// </summary>
        private Point? lastTouch;
        /// <summary>
        /// Snapshot taken on press; released only pushes an undo entry if the state changed since
        /// then.
        /// </summary>
        private AnnotationCache? touchStart;
        /// <summary>
        /// Points of the pen stroke being drawn, in layer pixels; null when no stroke is open.
        /// </summary>
        private List<PointF>? stroke;

        internal AnnotationView(AnnotationsLayout layout, AnnotationCache cache)
        {
            this.layout = layout;
            this.cache = cache;
            // An id already in the cache wins, then the settings' id, then a new id from the
            // layer.
            this.cache.AnnotationId ??= cache.AnnotationSettings?.Id ?? layout.NewId();
            if (this.cache.RelativeRect == null)
            {
                var bounds = cache.AnnotationSettings?.Bounds ?? Rect.Zero;
                // Without positive bounds in the cache or settings, the annotation takes a box
                // centred on the layer at half its width and height.
                this.cache.RelativeRect = bounds.Width > 0 && bounds.Height > 0 ? bounds : new Rect(25, 25, 50, 50);
            }

            if (this.cache.PolyShapePoints == null && cache.ShapeType is AnnotationShape.Polygon or AnnotationShape.Polyline)
            {
                var r = this.cache.RelativeRect.Value;
                // Given settings points are used if there are at least two; otherwise a triangle
                // (polygon) or a peak-shaped polyline is fitted into the bounds, e.g. bounds
                // (25,25,50,50) give the polygon points (50,25), (75,75), (25,75).
                var points = (cache.AnnotationSettings as ImageEditorShapeSettings)?.Points is { Count: > 1 } given ? given.ToArray()
                    : cache.ShapeType == AnnotationShape.Polygon ? new[] { new Point(r.Center.X, r.Top), new Point(r.Right, r.Bottom), new Point(r.Left, r.Bottom) }
                    : new[] { new Point(r.Left, r.Bottom), new Point(r.Center.X, r.Top), new Point(r.Right, r.Bottom) };
                this.cache.PolyShapePoints = new PointCollection();
                foreach (var point in points)
                {
                    this.cache.PolyShapePoints.Add(point);
                }

                // The bounds then follow the points, so hit tests and moves match the drawn shape.
                this.cache.RelativeRect = GetBounds(this.cache.PolyShapePoints);
            }

            // A pen with no strokes yet starts in drawing mode, so the first touches draw instead
            // of dragging.
            this.IsDrawing = cache.ShapeType == AnnotationShape.Pen && cache.PathList == null;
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

        /// <summary>Gets or sets a value indicating whether touches draw strokes (a pen not yet ended) instead of moving the annotation.</summary>
        internal bool IsDrawing { get; set; }

        /// <summary>Gets the state the annotation was left in when it was last unselected (null while it is new).</summary>
        internal AnnotationCache? SavedState { get; private set; }

        /// <summary>Gets the settings of the annotation.</summary>
        internal ImageEditorAnnotationSettings? Settings => this.cache.AnnotationSettings;

        /// <summary>Gets the layer the annotation is on.</summary>
        protected AnnotationsLayout Layer => this.layout;

        /// <summary>Gets the state of the annotation.</summary>
        protected AnnotationCache Cache => this.cache;

        /// <inheritdoc/>
        public void UpdateAnnotationSettingsChange(string propertyName, object value)
        {
            // The state before the change is taken first so that it can become the undo entry.
            var settings = this.cache.AnnotationSettings;
            var before = this.GetAnnotationDetails();
            var shape = settings as ImageEditorShapeSettings;
            var text = settings as ImageEditorTextSettings;
            // Each case applies only when the settings are of the kind that has the property.
            switch (propertyName)
            {
                case "Color" when shape != null:
                    shape.Color = (Color)value;
                    break;
                case "StrokeThickness" when shape != null:
                    shape.StrokeThickness = Convert.ToDouble(value);
                    break;
                case "IsFilled" when shape != null:
                    shape.IsFilled = (bool)value;
                    break;
                case "Opacity" when settings != null:
                    settings.Opacity = Convert.ToDouble(value);
                    break;
                case "TextAlignment" when text != null:
                    text.TextAlignment = (TextAlignment)value;
                    break;
                case "Background" when text != null:
                    text.Background = value as Brush ?? new SolidColorBrush((Color)value);
                    break;
                case "TextColor" when text != null:
                    text.TextStyle.TextColor = (Color)value;
                    break;
                case "FontFamily" when text != null:
                    text.TextStyle.FontFamily = (string)value;
                    break;
                case "FontAttributes" when text != null:
                    text.TextStyle.FontAttributes = (FontAttributes)value;
                    break;
                default:
                    // An unknown property, or one the settings do not have, changes nothing and
                    // leaves the undo stack alone.
                    return;
            }

            this.PushChangeUndoAction(before);
        }

        /// <inheritdoc/>
        public void RaiseAnnotationSelectedEvents(bool isSelected = true)
        {
            // The events always get a settings object, even for an annotation made without
            // settings.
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
            // In drawing mode every touch goes to the pen; otherwise a press starts a drag and
            // later moves shift the annotation.
            if (this.IsDrawing)
            {
                this.Draw(e);
            }
            else if (e.Action == PointerActions.Pressed)
            {
                this.lastTouch = e.TouchPoint;
                this.touchStart = this.GetAnnotationDetails();
            }
            else if (this.lastTouch is Point last && this.cache.AnnotationSettings?.AllowDrag != false && this.layout.Width > 0)
            {
                // The pixel step is turned into percent of the layer: with a layer 400 wide, a 40
                // pixel move gives dx = 10.
                var (dx, dy) = ((e.TouchPoint.X - last.X) / this.layout.Width * 100, (e.TouchPoint.Y - last.Y) / this.layout.Height * 100);
                this.Transform(p => new Point(p.X + dx, p.Y + dy), false);
                this.lastTouch = e.TouchPoint;
            }

            // This runs after the branches above, so a released drag is recorded once; the pen's
            // Draw has already cleared touchStart, so it adds no second entry.
            if (e.Action == PointerActions.Released)
            {
                // A tap that did not move the bounds pushes nothing.
                if (this.touchStart != null && this.touchStart.RelativeRect != this.cache.RelativeRect)
                {
                    this.PushChangeUndoAction(this.touchStart);
                }

                this.lastTouch = null;
                this.touchStart = null;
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
            var r = this.cache.RelativeRect!.Value;
            // A line's rectangle can have negative width or height, so it is normalised before the
            // test.
            var rect = new Rect(Math.Min(r.Left, r.Right), Math.Min(r.Top, r.Bottom), Math.Abs(r.Width), Math.Abs(r.Height));
            // The touch is turned into percent of the layer; a layer of zero size maps it to 0.
            var point = new Point(this.layout.Width > 0 ? touchPoint.X / this.layout.Width * 100 : 0, this.layout.Height > 0 ? touchPoint.Y / this.layout.Height * 100 : 0);
            return rect.Contains(point);
        }

        /// <inheritdoc/>
        public void PushRemoveUndoAction()
        {
            var details = this.GetAnnotationDetails();
            details.CacheAction = AnnotationCacheAction.Remove;
            // The entry's toolbar action is text for a text annotation, custom view when a view is
            // held, and shape for everything else.
            var action = details.ShapeType == AnnotationShape.Text ? ToolbarAction.Text : details.CustomView != null ? ToolbarAction.CustomView : ToolbarAction.Shape;
            this.layout.ToolbarActions.PushUndoStack(new EditorAction { Action = action, AnnotationCache = details });
        }

        /// <inheritdoc/>
        public void TransformView(double rotation = 0, ImageFlipDirection? flipDirection = null)
        {
            // A flip mirrors about the layer's middle (50 percent) and is done before any
            // rotation.
            if (flipDirection == ImageFlipDirection.Horizontal)
            {
                this.Transform(p => new Point(100 - p.X, p.Y), false);
            }
            else if (flipDirection == ImageFlipDirection.Vertical)
            {
                this.Transform(p => new Point(p.X, 100 - p.Y), false);
            }

            // The angle is rounded to whole quarter turns and brought into 0 to 3, e.g. -90 gives
            // round(-1) % 4 = -1, +4 = 3, so three turns.
            int quarter = (int)(((Math.Round(rotation / 90) % 4) + 4) % 4);
            for (int i = 0; i < quarter; i++)
            {
                // Each turn maps (x, y) to (100 - y, x), which takes the top-left corner (0,0) to
                // the top-right (100,0).
                this.Transform(p => new Point(100 - p.Y, p.X), true);
            }
        }

        /// <inheritdoc/>
        public void EnableEditing(bool isEnable, bool isAdd, bool canInvalidate = false, bool isSaveEdit = false)
        {
            this.IsEditing = isEnable;
            // Unselecting also ends pen drawing mode; selecting leaves it as it was.
            this.IsDrawing &= isEnable;
            if (!isEnable)
            {
                // The state at unselection is kept as the saved state.
                this.SavedState = this.GetAnnotationDetails();
            }
        }

        /// <inheritdoc/>
        public AnnotationCache GetAnnotationDetails()
        {
            // A clone, so that later edits of the annotation leave the returned snapshot as it is.
            var details = this.cache.Clone();
            if (details.ViewSize.IsZero)
            {
                // A snapshot with no view size takes the layer's current size.
                details.ViewSize = new Size(this.layout.Width, this.layout.Height);
            }

            return details;
        }

        /// <inheritdoc/>
        public bool ResetEdit(AnnotationCache cacheDetails)
        {
            // Cloned so that later edits do not change the undo or redo entry the state came from.
            this.cache = cacheDetails.Clone();
            this.OnCacheChanged();
            return true;
        }

        /// <summary>
        /// Draws the annotation into a picture of the size: shapes as strokes (or filled), arrows with their heads,
        /// dotted kinds dashed, polygons and polylines through their points, pen strokes as paths. A custom view is
        /// a MAUI view that only a platform renders: it is not drawn into the picture.
        /// </summary>
        internal virtual void Draw(SKCanvas canvas, Size size)
        {
            // Only shape settings are drawn here; a text annotation is drawn by TextView, and
            // other settings draw nothing.
            if (this.cache.AnnotationSettings is not ImageEditorShapeSettings settings)
            {
                return;
            }

            var rect = ToPixels(this.cache.RelativeRect!.Value, size);
            // Stroke widths scale with the picture: a layer 400 wide drawn into a picture 1600
            // wide gives scale 4, so a thickness of 2 becomes 8 pixels.
            var scale = this.layout.Width > 0 ? (float)(size.Width / this.layout.Width) : 1;
            using var paint = new SKPaint
            {
                Color = ToSKColor(settings.Color ?? ImageHelper.GetAnnotationDefaultColor(), settings.Opacity),
                IsStroke = !settings.IsFilled,
                StrokeWidth = (float)settings.StrokeThickness * scale,
                IsAntialias = true,
            };
            var shape = this.cache.ShapeType;
            if (shape is AnnotationShape.Dotted or AnnotationShape.DottedArrow or AnnotationShape.DottedDoubleArrow)
            {
                // Dashes and gaps are each twice the stroke width.
                paint.PathEffect = SKPathEffect.CreateDash(new[] { paint.StrokeWidth * 2, paint.StrokeWidth * 2 }, 0);
            }

            using var path = new SKPath();
            switch (shape)
            {
                case AnnotationShape.Rectangle:
                    canvas.DrawRect(rect, paint);
                    return;
                case AnnotationShape.Circle:
                    canvas.DrawOval(rect, paint);
                    return;
                case AnnotationShape.Polygon or AnnotationShape.Polyline:
                    // Points go from percent to pixels; only the polygon is closed.
                    path.AddPoly(this.cache.PolyShapePoints!.Select(p => new SKPoint((float)(p.X / 100 * size.Width), (float)(p.Y / 100 * size.Height))).ToArray(), shape == AnnotationShape.Polygon);
                    // A polyline is always outlined, even when IsFilled is set.
                    paint.IsStroke = shape == AnnotationShape.Polyline || !settings.IsFilled;
                    canvas.DrawPath(path, paint);
                    return;
                case AnnotationShape.Pen:
                    var view = this.cache.ViewSize;
                    foreach (var stroke in this.cache.PathList ?? new())
                    {
                        // Pen points are in pixels of the size they were drawn on and are rescaled
                        // to the picture.
                        var points = stroke.Points.Select(p => new SKPoint((float)(p.X / view.Width * size.Width), (float)(p.Y / view.Height * size.Height))).ToArray();
                        path.AddPoly(points, false);
                    }

                    paint.IsStroke = true;
                    paint.StrokeCap = SKStrokeCap.Round;
                    paint.StrokeJoin = SKStrokeJoin.Round;
                    canvas.DrawPath(path, paint);
                    return;
            }

            // Every other kind is a line from the rectangle's top-left to its bottom-right, which
            // Transform keeps as start and end.
            paint.IsStroke = true;
            canvas.DrawLine(rect.Left, rect.Top, rect.Right, rect.Bottom, paint);
            // Arrow heads are drawn solid and filled, even on dotted kinds.
            paint.PathEffect = null;
            paint.IsStroke = false;
            if (shape is AnnotationShape.Arrow or AnnotationShape.DoubleArrow or AnnotationShape.DottedArrow or AnnotationShape.DottedDoubleArrow)
            {
                DrawArrowHead(canvas, new SKPoint(rect.Left, rect.Top), new SKPoint(rect.Right, rect.Bottom), paint);
            }

            if (shape is AnnotationShape.DoubleArrow or AnnotationShape.DottedDoubleArrow)
            {
                DrawArrowHead(canvas, new SKPoint(rect.Right, rect.Bottom), new SKPoint(rect.Left, rect.Top), paint);
            }
        }

        /// <summary>Gets the rectangle, given in percent, in pixels of a picture of the size.</summary>
        protected static SKRect ToPixels(Rect r, Size size)
        {
            // Example: (25,25,50,50) in a picture of 800 by 600 gives left 200, top 150, right
            // 600, bottom 450.
            return new SKRect((float)(r.X / 100 * size.Width), (float)(r.Y / 100 * size.Height), (float)(r.Right / 100 * size.Width), (float)(r.Bottom / 100 * size.Height));
        }

        /// <summary>Gets the color with the opacity as a SkiaSharp color.</summary>
        protected static SKColor ToSKColor(Color color, double opacity)
        {
            // The opacity scales the color's own alpha; the byte casts truncate, so 0.5 * 255
            // gives 127.
            return new SKColor((byte)(color.Red * 255), (byte)(color.Green * 255), (byte)(color.Blue * 255), (byte)(color.Alpha * opacity * 255));
        }

        /// <summary>Takes in the state after an undo or redo.</summary>
        protected virtual void OnCacheChanged()
        {
        }

        private static void DrawArrowHead(SKCanvas canvas, SKPoint from, SKPoint to, SKPaint paint)
        {
            // The head points along the direction from `from` to `to`, with its tip at `to`.
            var angle = Math.Atan2(to.Y - from.Y, to.X - from.X);
            // Each side is four times the stroke width long, but at least 8 pixels.
            var length = Math.Max(paint.StrokeWidth * 4, 8);
            using var head = new SKPath();
            head.MoveTo(to);
            // The two sides leave the tip at 30 degrees (PI / 6) either side of the line, back
            // towards `from`.
            head.LineTo(to.X - (float)(length * Math.Cos(angle - Math.PI / 6)), to.Y - (float)(length * Math.Sin(angle - Math.PI / 6)));
            head.LineTo(to.X - (float)(length * Math.Cos(angle + Math.PI / 6)), to.Y - (float)(length * Math.Sin(angle + Math.PI / 6)));
            head.Close();
            canvas.DrawPath(head, paint);
        }

        private static Rect GetBounds(IEnumerable<Point> points)
        {
            // The bounding rectangle of the points; there must be at least one point.
            var list = points.ToList();
            double left = list.Min(p => p.X), top = list.Min(p => p.Y);
            return new Rect(left, top, list.Max(p => p.X) - left, list.Max(p => p.Y) - top);
        }

        /// <summary>Draws a pen stroke from the touch points (in pixels of the layer).</summary>
        private void Draw(PointerEventArgs e)
        {
            var point = new PointF((float)e.TouchPoint.X, (float)e.TouchPoint.Y);
            if (e.Action == PointerActions.Pressed)
            {
                // A first stroke has no snapshot, so its release is recorded as a new annotation;
                // later strokes keep the earlier state for a change entry.
                this.touchStart = this.cache.PathList == null ? null : this.GetAnnotationDetails();
                this.stroke = new List<PointF> { point };
                // The stroke list is copied before the new stroke is added, so clones already on
                // the undo stack keep their own list.
                this.cache.PathList = new List<PathF>(this.cache.PathList ?? new()) { Stroke(this.stroke) };
                // Stroke points are in pixels of the layer at this size.
                this.cache.ViewSize = new Size(this.layout.Width, this.layout.Height);
                return;
            }

            // Moves that come without a press before them are ignored.
            if (this.stroke == null)
            {
                return;
            }

            this.stroke.Add(point);
            // Stroke drops a final unpaired point, so with an odd count the release point is
            // doubled: 5 points become 6 and the curve ends at the release.
            if (e.Action == PointerActions.Released && this.stroke.Count % 2 == 1)
            {
                this.stroke.Add(point);
            }

            // The open stroke is rebuilt and replaces the last path on each move.
            this.cache.PathList![^1] = Stroke(this.stroke);
            if (e.Action == PointerActions.Released)
            {
                this.stroke = null;
                var view = this.cache.ViewSize;
                // The bounds cover every stroke, in percent of the layer.
                this.cache.RelativeRect = GetBounds(this.cache.PathList!.SelectMany(p => p.Points).Select(p => new Point(p.X / view.Width * 100, p.Y / view.Height * 100)));
                if (this.touchStart == null)
                {
                    var details = this.GetAnnotationDetails();
                    details.CacheAction = AnnotationCacheAction.AddNew;
                    this.layout.ToolbarActions.PushUndoStack(new EditorAction { Action = ToolbarAction.Shape, AnnotationCache = details });
                }
                else
                {
                    this.PushChangeUndoAction(this.touchStart);
                }

                this.touchStart = null;
            }
        }

        /// <summary>
        /// Gets the stroke through the points as the pen's paths are kept (and read back when deserialized): a move to
        /// the first, a line to the second, then quadratic curves through each further pair.
        /// </summary>
        private static PathF Stroke(IList<PointF> points)
        {
            // Example with 6 points: move to 0, line to 1, quadratic curve through 2 to 3, then
            // through 4 to 5; with 5 points, point 4 would be dropped.
            var path = new PathF();
            path.MoveTo(points[0]);
            for (int i = 1; i < points.Count; i++)
            {
                if (i == 1)
                {
                    path.LineTo(points[i]);
                }
                else if (i + 1 < points.Count)
                {
                    // The control point and the end point are taken together, so the loop steps
                    // two points each turn.
                    path.QuadTo(points[i], points[++i]);
                }
            }

            return path;
        }

        /// <summary>Pushes the state before a change of the annotation to the undo stack.</summary>
        private void PushChangeUndoAction(AnnotationCache before)
        {
            // The snapshot is marked as a property change, then OnCacheChanged lets a subclass
            // take the new state.
            before.CacheAction = AnnotationCacheAction.PropertyChange;
            var action = before.ShapeType == AnnotationShape.Text ? ToolbarAction.Text : before.CustomView != null ? ToolbarAction.CustomView : ToolbarAction.Shape;
            this.layout.ToolbarActions.PushUndoStack(new EditorAction { Action = action, AnnotationCache = before });
            this.OnCacheChanged();
        }

        /// <summary>
        /// Moves the annotation's bounds, points and pen strokes by the map of points given in percent of the layer;
        /// a quarter turn also turns the size the strokes were drawn on.
        /// </summary>
        private void Transform(Func<Point, Point> map, bool isQuarterTurn)
        {
            var r = this.cache.RelativeRect!.Value;
            var a = map(new Point(r.Left, r.Top));
            var b = map(new Point(r.Right, r.Bottom));
            // For most annotations the rectangle is normalised after mapping, since a flip or turn
            // can swap its corners.
            var bounds = new Rect(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y));
            // Lines and arrows (every kind not named here, without a custom view) keep a signed
            // rectangle instead.
            if (this.cache.ShapeType is not (AnnotationShape.Rectangle or AnnotationShape.Circle or AnnotationShape.Text or AnnotationShape.Polygon or AnnotationShape.Polyline or AnnotationShape.Pen) && this.cache.CustomView == null)
            {
                // a line keeps its start and end: its rectangle runs from the start to the end
                bounds = new Rect(a.X, a.Y, b.X - a.X, b.Y - a.Y);
            }

            // E.g. a line from (10,20) to (30,40) flipped horizontally becomes the rectangle
            // (90,20,-20,20), still drawn from (90,20) to (70,40).
            this.cache.RelativeRect = bounds;
            if (this.cache.PolyShapePoints != null)
            {
                var points = new PointCollection();
                foreach (var point in this.cache.PolyShapePoints)
                {
                    points.Add(map(point));
                }

                this.cache.PolyShapePoints = points;
            }

            if (this.cache.PathList != null)
            {
                var view = this.cache.ViewSize;
                // A quarter turn swaps width and height of the size the strokes are kept in.
                var turned = isQuarterTurn ? new Size(view.Height, view.Width) : view;
                // Each stroke point goes from pixels to percent, through the map, and back to
                // pixels of the new size, then the path is rebuilt.
                this.cache.PathList = this.cache.PathList.Select(path => Stroke(path.Points
                    .Select(p => map(new Point(p.X / view.Width * 100, p.Y / view.Height * 100)))
                    .Select(p => new PointF((float)(p.X / 100 * turned.Width), (float)(p.Y / 100 * turned.Height))).ToList())).ToList();
                this.cache.ViewSize = turned;
            }
        }
    }

    /// <summary>
    /// A text annotation: an editor with the text, drawn into the picture in its font, color, alignment and background.
    /// </summary>
    internal class TextView : AnnotationView
    {
        internal TextView(AnnotationsLayout layout, AnnotationCache cache)
            : base(layout, cache)
        {
            // The editor is read-only only when the text settings say the text is not editable.
            var editor = new Editor { Text = cache.Text, IsReadOnly = (cache.AnnotationSettings as ImageEditorTextSettings)?.IsEditable == false };
            // Typing writes straight into the cache, so snapshots and drawing use the current
            // text.
            editor.TextChanged += (s, e) => this.Cache.Text = e.NewTextValue;
            this.Content = editor;
        }

        /// <summary>Gets the editor with the text.</summary>
        internal new View Content
        {
            // Never null here, since the constructor always sets an editor.
            get => base.Content!;
            set => base.Content = value;
        }

        /// <inheritdoc/>
        internal override void Draw(SKCanvas canvas, Size size)
        {
            // Nothing is drawn without text settings or with empty text.
            if (this.Cache.AnnotationSettings is not ImageEditorTextSettings settings || string.IsNullOrEmpty(this.Cache.Text))
            {
                return;
            }

            var rect = ToPixels(this.Cache.RelativeRect!.Value, size);
            var background = ImageHelper.BrushToColorConverter(settings.Background);
            // A fully transparent background is skipped; otherwise it fills the bounds with the
            // annotation's opacity applied.
            if (background.Alpha > 0)
            {
                using var fill = new SKPaint { Color = ToSKColor(background, settings.Opacity) };
                canvas.DrawRect(rect, fill);
            }

            var style = settings.TextStyle;
            // The font grows with the picture-to-layer ratio and with the annotation's own text
            // scale.
            var scale = (this.Layer.Width > 0 ? size.Width / this.Layer.Width : 1) * this.Cache.TextScale;
            using var typeface = SKTypeface.FromFamilyName(
                string.IsNullOrEmpty(style.FontFamily) ? SKTypeface.Default.FamilyName : style.FontFamily,
                style.FontAttributes.HasFlag(FontAttributes.Bold) ? SKFontStyleWeight.Bold : SKFontStyleWeight.Normal,
                SKFontStyleWidth.Normal,
                style.FontAttributes.HasFlag(FontAttributes.Italic) ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright);
            // A missing family falls back to SkiaSharp's default; bold and italic come from the
            // font attributes.
            using var font = new SKFont(typeface, (float)(ImageHelper.GetTextFontSize(style.FontSize, true) * scale));
            using var paint = new SKPaint { Color = ToSKColor(style.TextColor ?? ImageHelper.GetAnnotationDefaultColor(), 1), IsAntialias = true };
            var lines = this.Cache.Text.Split('\n');
            // The block of lines is centred on the rectangle; the ascent is negative in SkiaSharp,
            // so subtracting it moves the first baseline down, e.g. 3 lines with spacing 20 start
            // their top 30 above the middle.
            var y = rect.MidY - (lines.Length * font.Spacing / 2) - font.Metrics.Ascent;
            foreach (var line in lines)
            {
                var width = font.MeasureText(line);
                // Start and End align to the rectangle's edges; any other alignment centres the
                // line.
                var x = settings.TextAlignment switch
                {
                    TextAlignment.Start => rect.Left,
                    TextAlignment.End => rect.Right - width,
                    _ => rect.MidX - (width / 2),
                };
                canvas.DrawText(line, x, y, font, paint);
                y += font.Spacing;
            }
        }

        /// <inheritdoc/>
        protected override void OnCacheChanged()
        {
            // After an undo or redo the editor is given the restored text, only when it differs
            // from what it shows.
            if (this.Content is Editor editor && editor.Text != this.Cache.Text)
            {
                editor.Text = this.Cache.Text;
            }
        }
    }
}
