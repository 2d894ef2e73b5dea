/*
 * Holds one annotation as plain data-contract values so it can be serialized: its kind, geometry,
 * placement, shape stroke and fill, and text style. SerializationHelper.GetAnnotationData fills it
 * from an AnnotationCache, and GetAnnotationCache rebuilds a cache from it. Colors travel as
 * "argb(r,g,b,a)" strings made by ColorToString.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.ImageEditor
{
    [DataContract]
    internal class AnnotationDetails
    {
        [DataMember]
        internal AnnotationShape AnnotationType { get; set; }

        /// <summary>
        /// Written only for shape annotations; StringToColor falls back to the default annotation
        /// color when this is null or empty.
        /// </summary>
        [DataMember]
        internal string Color { get; set; }

        [DataMember]
        internal bool IsFilled { get; set; }

        [DataMember]
        internal double StrokeThickness { get; set; }

        [DataMember]
        internal PointCollection? PolyShapePoints { get; set; }

        [DataMember]
        internal object? AnnotationId { get; set; }

        /// <summary>
        /// Each entry is one pen stroke's points. GetPathList skips empty entries and rebuilds the
        /// rest as a move, a line, then quadratic curves over point pairs.
        /// </summary>
        [DataMember]
        internal List<IEnumerable<PointF>> PathList { get; set; }

        [DataMember]
        internal int LineStartIndex { get; set; }

        [DataMember]
        internal double TextScale { get; set; }

        [DataMember]
        internal double TextRotation { get; set; }

        [DataMember]
        internal Size ViewSize { get; set; }

        [DataMember]
        internal string? Text { get; set; }

        [DataMember]
        internal bool AllowDrag { get; set; }

        [DataMember]
        internal bool AllowResize { get; set; }

        /// <summary>
        /// Taken from the cache's RelativeRect only when the cache has settings; otherwise it keeps
        /// the default Rect.
        /// </summary>
        [DataMember]
        internal Rect Bounds { get; set; }

        [DataMember]
        internal double Opacity { get; set; }

        [DataMember]
        internal double RotationAngle { get; set; }

        [DataMember]
        internal bool IsEditable { get; set; }

        [DataMember]
        internal bool IsRotatable { get; set; }

        [DataMember]
        internal TextAlignment TextAlignment { get; set; }

        [DataMember]
        internal string TextBackground { get; set; }

        [DataMember]
        internal string TextColor { get; set; }

        [DataMember]
        internal double FontSize { get; set; }

        [DataMember]
        internal FontAttributes FontAttributes { get; set; }

        [DataMember]
        internal string FontFamily { get; set; }
    }
}
