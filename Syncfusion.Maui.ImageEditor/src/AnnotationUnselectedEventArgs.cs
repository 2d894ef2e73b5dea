using System;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Provides data for the event that is raised when an annotation is unselected in the image editor.
    /// </summary>
    public class AnnotationUnselectedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the settings of the unselected <see cref="ImageEditorAnnotationSettings"/>.
        /// </summary>
        public ImageEditorAnnotationSettings AnnotationSettings
        {
            // No initializer, so this stays null until whoever raises the event assigns it.
            get;
            set;
        }
    }
}
