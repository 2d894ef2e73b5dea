using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// The base of the image editor's layouts: a layout that measures and arranges its children itself.
    /// </summary>
    internal abstract class ImageEditorLayoutBase : Layout
    {
        /// <summary>Measures the children in the size and returns the size the layout takes.</summary>
        internal abstract Size LayoutMeasure(double widthConstraint, double heightConstraint);

        /// <summary>Arranges the children in the bounds.</summary>
        internal abstract Size LayoutArrangeChildren(Rect bounds);

        /// <inheritdoc/>
        protected override ILayoutManager CreateLayoutManager()
        {
            // MAUI asks the layout for its manager. This one hands both passes back to the layout,
            // so subclasses implement LayoutMeasure and LayoutArrangeChildren instead of writing a
            // separate manager.
            return new ImageEditorLayoutManager(this);
        }
    }

    /// <summary>
    /// Hands the layout pass of an image editor layout to the layout.
    /// </summary>
    internal class ImageEditorLayoutManager : ILayoutManager
    {
        /// <summary>
        /// Set once at construction, so a manager always serves the same layout.
        /// </summary>
        private readonly ImageEditorLayoutBase layout;

        internal ImageEditorLayoutManager(ImageEditorLayoutBase layout)
        {
            this.layout = layout;
        }

        /// <inheritdoc/>
        public Size Measure(double widthConstraint, double heightConstraint)
        {
            return this.layout.LayoutMeasure(widthConstraint, heightConstraint);
        }

        /// <inheritdoc/>
        public Size ArrangeChildren(Rect bounds)
        {
            return this.layout.LayoutArrangeChildren(bounds);
        }
    }
}
