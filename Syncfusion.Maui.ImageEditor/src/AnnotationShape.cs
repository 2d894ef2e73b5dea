using System;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Specifies the types of annotation shapes available in the image editor.
    /// </summary>
    /// <remarks>
    /// This enumeration defines the types of annotation shapes that can be used in the image editor. 
    /// It includes various shapes such as Rectangle, Circle, Line, Arrow, and more.
    /// </remarks>
    /// <example>
    /// The following example demonstrates how to set the shape type.
    /// <code>
    /// [XAML]
    /// &lt;editor:SfImageEditor x:Name="editor"/&gt;
    /// </code>
    /// <code>
    /// [C#]
    /// editor.AddShape(AnnotationShape.Rectangle);
    /// </code>
    /// </example>
    [Flags]
    public enum AnnotationShape
    {
        /// <summary>
        /// Represents a rectangular shape for annotations in the image editor.
        /// </summary>
        Rectangle = 1,
        /// <summary>
        /// Represents a circular shape for annotations in the image editor.
        /// </summary>
        Circle = 2,
        /// <summary>
        /// Represents a line shape for annotations in the image editor.
        /// </summary>
        Line = 4,
        /// <summary>
        /// Represents an arrow shape for annotations in the image editor.
        /// </summary>
        Arrow = 8,
        /// <summary>
        /// Represents a double-headed arrow shape for annotations in the image editor.
        /// </summary>
        DoubleArrow = 16,
        /// <summary>
        /// Represents a dotted line shape for annotations in the image editor.
        /// </summary>
        Dotted = 32,
        /// <summary>
        /// Represents an dotted arrow shape for annotations in the image editor.
        /// </summary>
        DottedArrow = 64,
        /// <summary>
        /// Represents an dotted double arrow shape for annotations in the image editor.
        /// </summary>
        DottedDoubleArrow = 128,
        /// <summary>
        /// Represents a polygon shape for annotations in the image editor.
        /// </summary>
        Polygon = 256,
        /// <summary>
        /// Represents a polyline shape for annotations in the image editor.
        /// </summary>
        Polyline = 512,
        /// <summary>
        /// Represents a pen shape for annotations in the image editor.
        /// </summary>
        Pen = 1024,
        /// <summary>
        /// Text takes the next single bit after Pen. Each kind is its own bit because the enum is
        /// marked Flags. AnnotationView checks shapes with == and "is" against single values,
        /// though, so a combined value such as Rectangle | Circle falls through to the line drawing
        /// and line bounds. Any new kind must also be added to those checks.
        /// </summary>
        Text = 2048
    }
}
