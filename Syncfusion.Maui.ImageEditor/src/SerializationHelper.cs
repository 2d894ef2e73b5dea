/*
 * Converts annotations in both directions between the editor's live AnnotationCache and the
 * serializable AnnotationDetails record. GetAnnotationData flattens a cache and its shape or text
 * settings into plain values, turning colors into "argb(r,g,b,a)" strings and pen paths into point
 * lists. GetAnnotationCache reverses this, parsing colors back and rebuilding pen paths as PathF
 * curves. For a round trip to reproduce an annotation, both directions must agree on the color
 * format and on the point order of pen paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.ImageEditor
{
    internal static class SerializationHelper
    {
        /// <summary>
        /// Copies the common geometry and text fields as stored, then picks the settings object by
        /// annotation type.
        /// </summary>
        internal static AnnotationCache GetAnnotationCache(AnnotationDetails details)
        {
            AnnotationCache annotationCache = new AnnotationCache();
            annotationCache.RelativeRect = details.Bounds;
            annotationCache.ShapeType = details.AnnotationType;
            annotationCache.PolyShapePoints = details.PolyShapePoints;
            annotationCache.LineStaringIndex = details.LineStartIndex;
            annotationCache.Text = details.Text;
            annotationCache.TextScale = details.TextScale;
            annotationCache.Rotation = details.TextRotation;
            annotationCache.ViewSize = details.ViewSize;
            annotationCache.AnnotationId = details.AnnotationId;

            // Only pen annotations get paths rebuilt; other types ignore the record's PathList.
            if (annotationCache.ShapeType == AnnotationShape.Pen && details.PathList != null)
            {
                annotationCache.PathList = GetPathList(details);
            }

            // Every non-text type, pen included, gets shape settings; text gets text settings with
            // a nested text style.
            if (annotationCache.ShapeType != AnnotationShape.Text)
            {
                annotationCache.AnnotationSettings = new ImageEditorShapeSettings()
                {
                    Color = StringToColor(details.Color),
                    IsFilled = details.IsFilled,
                    StrokeThickness = details.StrokeThickness,
                    AllowDrag = details.AllowDrag,
                    AllowResize = details.AllowResize,
                    Opacity = details.Opacity,
                    Bounds = details.Bounds,
                };
            }
            else
            {
                // A missing background or text color string resolves to the default annotation
                // color through StringToColor, and a missing font family becomes an empty string.
                annotationCache.AnnotationSettings = new ImageEditorTextSettings()
                {
                    Background = (Brush)StringToColor(details.TextBackground),
                    IsEditable = details.IsEditable,
                    IsRotatable = details.IsRotatable,
                    RotationAngle = details.RotationAngle,
                    TextAlignment = details.TextAlignment,
                    TextStyle = new ImageEditorTextStyle
                    {
                        FontAttributes = details.FontAttributes,
                        FontFamily = details.FontFamily ?? string.Empty,
                        FontSize = details.FontSize,
                        TextColor = StringToColor(details.TextColor!),
                    },
                    AllowDrag = details.AllowDrag,
                    AllowResize = details.AllowResize,
                    Opacity = details.Opacity,
                    Bounds = details.Bounds,
                };
            }

            return annotationCache;
        }

        /// <summary>
        /// Fills the settings-dependent fields only for the settings type present, so the others
        /// keep their defaults.
        /// </summary>
        internal static AnnotationDetails GetAnnotationData(AnnotationCache annotationCache)
        {
            AnnotationDetails details = new AnnotationDetails();
            details.AnnotationType = annotationCache.ShapeType;
            details.AnnotationId = annotationCache.AnnotationId;
            details.TextScale = annotationCache.TextScale;
            details.Text = annotationCache.Text;
            details.TextRotation = annotationCache.Rotation;
            details.ViewSize = annotationCache.ViewSize;
            details.LineStartIndex = annotationCache.LineStaringIndex;

            // Each PathF contributes its Points in drawing order, which GetPathList later reads
            // back as move, line and curve points.
            if (annotationCache.PathList != null)
            {
                if (details.PathList == null)
                {
                    details.PathList = new List<IEnumerable<PointF>>();
                }

                foreach (var path in annotationCache.PathList)
                {
                    details.PathList.Add(path.Points);
                }
            }

            if (annotationCache.AnnotationSettings != null)
            {
                details.AllowDrag = annotationCache.AnnotationSettings.AllowDrag;
                details.AllowResize = annotationCache.AnnotationSettings.AllowResize;
                details.Opacity = annotationCache.AnnotationSettings.Opacity;
                // Bounds come from the cache's RelativeRect, not from the settings' Bounds, and a
                // null RelativeRect becomes the empty default Rect.
                details.Bounds = annotationCache.RelativeRect.GetValueOrDefault();
            }

            // Text settings supply background, alignment, rotation and font style; shape settings
            // supply color, fill, stroke width and the poly-shape points.
            if (annotationCache.AnnotationSettings is ImageEditorTextSettings textSettings)
            {
                details.TextBackground = ColorToString(ToolbarHelper.ToColor(textSettings.Background));
                details.IsEditable = textSettings.IsEditable;
                details.IsRotatable = textSettings.IsRotatable;
                details.RotationAngle = textSettings.RotationAngle;
                details.TextAlignment = textSettings.TextAlignment;
                details.FontAttributes = textSettings.TextStyle.FontAttributes;
                details.FontFamily = textSettings.TextStyle.FontFamily;
                details.FontSize = textSettings.TextStyle.FontSize;
                details.TextColor = ColorToString(textSettings.TextStyle.TextColor);
            }
            else if (annotationCache.AnnotationSettings is ImageEditorShapeSettings)
            {
                var shapeSettings = (ImageEditorShapeSettings)annotationCache.AnnotationSettings;
                details.Color = ColorToString(shapeSettings.Color);
                details.IsFilled = shapeSettings.IsFilled;
                details.PolyShapePoints = annotationCache.PolyShapePoints;
                details.StrokeThickness = shapeSettings.StrokeThickness;
            }

            return details;
        }
        
        /// <summary>
        /// Scales each 0–1 channel to 0–255 by truncation, so an alpha of 0.5 gives 127. The output
        /// lists red, green, blue, then alpha, despite the argb prefix. A null color is first
        /// replaced by the default annotation color.
        /// </summary>
        internal static string ColorToString(Color color)
        {
            color ??= ImageHelper.GetAnnotationDefaultColor();
            var a = (int)(color.Alpha * 255);
            var r = (int)(color.Red * 255);
            var g = (int)(color.Green * 255);
            var b = (int)(color.Blue * 255);

            return $"argb({r},{g},{b},{a})";
        }

        /// <summary>
        /// Parses the string made by ColorToString. For example, "argb(255,0,0,128)" is stripped to
        /// "255,0,0,128", split, and read as red, green, blue and alpha, giving red at about half
        /// alpha. A null or empty string yields the default color. A part above 255 makes
        /// Convert.ToByte throw, and fewer than four parts causes an index error.
        /// </summary>
        internal static Color StringToColor(string colorString)
        {
            if (string.IsNullOrEmpty(colorString))
            {
                return ImageHelper.GetAnnotationDefaultColor();
            }

            colorString = Regex.Unescape(colorString);

            colorString = colorString.Replace("argb(", string.Empty).Replace(")", string.Empty);
            string[] values = colorString.Split(',');

            var returnColor = new Color(Convert.ToByte(GetIntValue(values[0])), Convert.ToByte(GetIntValue(values[1])), Convert.ToByte(GetIntValue(values[2])), Convert.ToByte(GetIntValue(values[3])));

            if (returnColor.Alpha == 0)
            {
                return Colors.Transparent;
            }

            return returnColor;
        }

        /// <summary>
        /// Drops every non-digit, so " 12" reads as 12 and a minus sign is lost. A part with no
        /// digits leaves an empty string, which Convert.ToInt32 rejects with a FormatException.
        /// </summary>
        internal static int GetIntValue(string str)
        {
            return Convert.ToInt32(Regex.Replace(str, "[^0-9]", string.Empty));
        }

        /// <summary>
        /// PathF.Count grows by one for MoveTo and LineTo and by two for QuadTo. With six points
        /// p0..p5, the loop moves to p0, draws a line to p1, then curves through (p2,p3) and
        /// (p4,p5), advancing lp an extra step for each pair.
        /// </summary>
        private static List<PathF> GetPathList(AnnotationDetails details)
        {
            List<PathF> pathList = new List<PathF>();

            foreach (IEnumerable<PointF> pathpoints in details.PathList)
            {
                // Null or empty strokes are skipped, so the result may hold fewer paths than the
                // record.
                if (pathpoints == null || pathpoints.Count() == 0)
                {
                    continue;
                }

                PathF penPath = new PathF();

                List<PointF> points = pathpoints.ToList();

                for (int lp = 0; lp < points.Count; lp++)
                {
                    if (penPath.Count == 0)
                    {
                        penPath.MoveTo(points[lp]);
                    }
                    else if (penPath.Count == 1)
                    {
                        penPath.LineTo(points[lp]);
                    }
                    else
                    {
                        penPath.QuadTo(points[lp], points[++lp]);
                    }
                }

                pathList.Add(penPath);
            }

            return pathList;
        }
    }
}
