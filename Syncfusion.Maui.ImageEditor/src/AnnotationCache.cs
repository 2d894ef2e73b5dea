using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Holds the state of one annotation (its kind, bounds, points, text and settings) for undo, redo and serialization.
    /// </summary>
    internal class AnnotationCache
    {
        /// <summary>Gets or sets the bounds of the annotation relative to the image, in percent of its size.</summary>
        internal Rect? RelativeRect { get; set; }

        /// <summary>Gets or sets the kind of the annotation.</summary>
        internal AnnotationShape ShapeType { get; set; }

        /// <summary>Gets or sets the points of a polygon or polyline.</summary>
        internal PointCollection? PolyShapePoints { get; set; }

        /// <summary>Gets or sets the index of the first point of the last line of a polyline.</summary>
        internal int LineStaringIndex { get; set; }

        /// <summary>Gets or sets the text of a text annotation.</summary>
        internal string? Text { get; set; }

        /// <summary>Gets or sets the scale of a text annotation.</summary>
        internal double TextScale { get; set; } = 1;

        /// <summary>Gets or sets the rotation of the annotation.</summary>
        internal double Rotation { get; set; }

        /// <summary>Gets or sets the size of the view the annotation was made on.</summary>
        internal Size ViewSize { get; set; }

        /// <summary>Gets or sets the id of the annotation.</summary>
        internal object? AnnotationId { get; set; }

        /// <summary>Gets or sets the strokes of a pen annotation.</summary>
        internal List<PathF>? PathList { get; set; }

        /// <summary>Gets or sets the settings of the annotation.</summary>
        internal ImageEditorAnnotationSettings? AnnotationSettings { get; set; }

        /// <summary>Gets or sets the view of a custom annotation.</summary>
        internal View? CustomView { get; set; }

        /// <summary>Gets or sets what was done to the annotation.</summary>
        internal AnnotationCacheAction CacheAction { get; set; }

        /// <summary>Gets a copy of this state.</summary>
        internal AnnotationCache Clone()
        {
            // MemberwiseClone copies members one to one, so the clone shares every reference-typed
            // value until the lines below replace the ones that are changed later.
            var clone = (AnnotationCache)this.MemberwiseClone();
            // A new collection, so moving the clone's points leaves this state's points as they
            // were.
            clone.PolyShapePoints = this.PolyShapePoints == null ? null : new PointCollection();
            if (this.PolyShapePoints != null)
            {
                foreach (var point in this.PolyShapePoints)
                {
                    clone.PolyShapePoints!.Add(point);
                }
            }

            // Only the list is new: its PathF items are shared, so a stroke must be replaced in
            // the list, never changed in place.
            clone.PathList = this.PathList == null ? null : new List<PathF>(this.PathList);
            // Without this copy, changing a setting on the live annotation would also change every
            // saved undo state.
            clone.AnnotationSettings = CopySettings(this.AnnotationSettings);
            return clone;
        }

        /// <summary>Gets a copy of the settings, so that later changes of the annotation leave this state as it is.</summary>
        private static ImageEditorAnnotationSettings? CopySettings(ImageEditorAnnotationSettings? settings)
        {
            // Shape and text settings are copied field by field. Any other settings type becomes a
            // plain ImageEditorAnnotationSettings, losing whatever only a subclass holds. Shape
            // Points stay a shared reference.
            ImageEditorAnnotationSettings? copy = settings switch
            {
                null => null,
                ImageEditorShapeSettings shape => new ImageEditorShapeSettings { Color = shape.Color, StrokeThickness = shape.StrokeThickness, IsFilled = shape.IsFilled, Points = shape.Points },
                ImageEditorTextSettings text => new ImageEditorTextSettings
                {
                    TextAlignment = text.TextAlignment,
                    IsEditable = text.IsEditable,
                    Background = text.Background,
                    TextStyle = new ImageEditorTextStyle { TextColor = text.TextStyle.TextColor, FontSize = text.TextStyle.FontSize, FontFamily = text.TextStyle.FontFamily, FontAttributes = text.TextStyle.FontAttributes },
                },
                _ => new ImageEditorAnnotationSettings(),
            };
            // The copy is null only when the settings are null, so the settings cannot be null
            // inside this block.
            if (copy != null)
            {
                (copy.Bounds, copy.AllowDrag, copy.AllowResize, copy.Opacity) = (settings!.Bounds, settings.AllowDrag, settings.AllowResize, settings.Opacity);
                (copy.RotationAngle, copy.IsRotatable, copy.Id) = (settings.RotationAngle, settings.IsRotatable, settings.Id);
            }

            return copy;
        }
    }
}
