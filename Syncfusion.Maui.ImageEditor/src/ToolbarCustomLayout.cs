/*
 * Lays out toolbar children in a single row or column. One lead child is measured with the full
 * constraint, and each remaining child gets whatever space is left along the main axis.
 * MeasureContent stores the total main-axis extent in contentSize, which ArrangeContent then uses
 * to center a horizontal row; a vertical column is stacked from the top. Children are arranged in
 * index order, even though they are measured in a different order.
 */
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Represents the custom layout for toolbar grid layout.
    /// </summary>
    internal class ToolbarCustomLayout : SfView
    {
        /// <summary>
        /// Backing field for content size.
        /// </summary>
        private double contentSize = 0;

        /// <summary>
        /// Backing field for IsHorizontal.
        /// </summary>
        private bool isHorizontal;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolbarCustomLayout"/> class.
        /// </summary>
        /// <param name="isHorizontal">Is horizontal.</param>
        public ToolbarCustomLayout(bool isHorizontal)
        {
            this.isHorizontal = isHorizontal;
        }

        /// <inheritdoc/>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            contentSize = 0;
            double x = widthConstraint;
            double y = heightConstraint;
            Size size;
            int endIndex;
            int startIndex;
            // With exactly two children, where the first is a toolbar holding more than two items,
            // the second child is measured first and the toolbar gets what remains. Otherwise the
            // first child goes first, and the rest are measured from the last index down to 1.
            if (Children.Count == 2 && Children[0] is Syncfusion.Maui.Core.Internals.SfToolbar toolbar && toolbar.Items?.Count > 2)
            {
                size = Children[1].Measure(widthConstraint, heightConstraint);
                startIndex = 0;
                endIndex = 0;
            }
            else
            {
                size = Children[0].Measure(widthConstraint, heightConstraint);
                startIndex = 1;
                endIndex = Children.Count - 1;
            }

            if (isHorizontal)
            {
                contentSize += size.Width;
                // The remaining space shrinks by each measured size and is clamped at zero. For
                // example, width 500 and a first child of 100 leave 400 for the next child; if
                // that child takes 150, 250 remain.
                x = Math.Max(0, x - size.Width);
            }
            else
            {
                contentSize += size.Height;
                y = Math.Max(0, y - size.Height);
            }

            for (int i = endIndex; i >= startIndex; i--)
            {
                IView child = Children[i];
                // A hidden child is skipped and adds nothing to contentSize; the lead child
                // measured above is not checked for visibility.
                if (child == null || !((VisualElement)child).IsVisible)
                {
                    continue;
                }

                if (isHorizontal)
                {
                    size = child.Measure(x, heightConstraint);
                    contentSize += size.Width;
                    x = Math.Max(0, x - size.Width);
                }
                else
                {
                    size = child.Measure(widthConstraint, y);
                    contentSize += size.Height;
                    y = Math.Max(0, y - size.Height);
                }
            }

            // Returns the full constraints regardless of how much space the children used.
            return new Size(widthConstraint, heightConstraint);
        }

        /// <inheritdoc/>
        protected override Size ArrangeContent(Rect bounds)
        {
            if (this.isHorizontal)
            {
                double x = 0;
                // A row narrower than the bounds is centered: bounds 600 wide at X 0 with a
                // contentSize of 400 start at x = 100. Otherwise the row starts at 0.
                if (bounds.Width > contentSize)
                {
                    x = bounds.Center.X - contentSize / 2;
                }

                foreach (var child in Children)
                {
                    child.Arrange(new Rect(x, bounds.Y, child.DesiredSize.Width, child.DesiredSize.Height));
                    x += child.DesiredSize.Width;
                }
            }
            else
            {
                double y = 0;
                // Vertical layout is not centered; children stack from y = 0 using their desired
                // heights.
                foreach (var child in Children)
                {
                    child.Arrange(new Rect(bounds.X, y, child.DesiredSize.Width, child.DesiredSize.Height));
                    y += child.DesiredSize.Height;
                }
            }

            return bounds.Size;
        }
    }
}
