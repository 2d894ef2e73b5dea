using System.Collections.Generic;
using Android.Graphics;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// One step of the undo and redo stacks: the action and what it needs to be undone or redone.
    /// </summary>
    internal class EditorAction
    {
        /// <summary>Gets or sets the action.</summary>
        internal ToolbarAction Action { get; set; }

        /// <summary>Gets or sets the state of the annotation the action changed.</summary>
        internal AnnotationCache? AnnotationCache { get; set; }

        /// <summary>Gets or sets the annotations the action took away or added.</summary>
        internal List<AnnotationCache>? Annotations { get; set; }

        /// <summary>Gets or sets the picture on the other side of the action (before it when undoing, after it when redoing).</summary>
        internal Bitmap? CachedImage { get; set; }

        /// <summary>Gets or sets the rotation, in degrees, of a rotate action.</summary>
        internal double Rotation { get; set; }

        /// <summary>Gets or sets the direction of a flip action.</summary>
        internal ImageFlipDirection FlipDirection { get; set; }
    }
}
