using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Graphics.Internals;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Helpers of the image editor: colours, text styles, file extensions, flow direction and the saved event.
    /// </summary>
    internal static class ImageHelper
    {
        /// <summary>The font size of a text annotation whose style sets none.</summary>
        private const double DefaultTextFontSize = 14;

        /// <summary>
        /// Gets the colour an annotation takes when none is set.
        /// </summary>
        internal static Color GetAnnotationDefaultColor()
        {
            // This is also the fallback used by GetColorWithAlpha when the colour passed in is
            // null.
            return Colors.Black;
        }

        /// <summary>
        /// Gets the file extension (and MIME subtype) of the file type.
        /// </summary>
        internal static string GetImageExtension(ImageFileType fileType)
        {
            // Any file type other than Jpeg and Bmp, including values added to the enum later,
            // maps to "png".
            return fileType switch
            {
                ImageFileType.Jpeg => "jpeg",
                ImageFileType.Bmp => "bmp",
                _ => "png",
            };
        }

        /// <summary>
        /// Gets the colour with its alpha set to the opacity.
        /// </summary>
        internal static Color GetColorWithAlpha(Color color, double opacity)
        {
            // A null colour becomes black first. Opacity is taken as an alpha from 0 to 1, so
            // (null, 0.5) gives half-transparent black.
            return (color ?? GetAnnotationDefaultColor()).WithAlpha((float)opacity);
        }

        /// <summary>
        /// Gets the colour of a solid brush; transparent for no brush.
        /// </summary>
        internal static Color BrushToColorConverter(Brush brush)
        {
            // A gradient brush, a null brush, or a solid brush with no colour all give
            // Transparent.
            return brush is SolidColorBrush solidBrush && solidBrush.Color != null ? solidBrush.Color : Colors.Transparent;
        }

        /// <summary>
        /// Gets the font size of a text: the size set, or the default when none is set.
        /// </summary>
        /// <param name="fontSize">The size set (-1 when none).</param>
        /// <param name="isDefault">Whether the default is taken when no size is set.</param>
        internal static double GetTextFontSize(double fontSize, bool isDefault)
        {
            // Examples: (-1, true) gives 14, (-1, false) gives -1 unchanged, and (20, true) gives
            // 20.
            return fontSize > 0 || !isDefault ? fontSize : DefaultTextFontSize;
        }

        /// <summary>
        /// Gets a copy of the text style with the font size.
        /// </summary>
        internal static ITextElement GetTextStyle(ImageEditorTextStyle textStyle, float fontSize)
        {
            // Only these five members are copied into a new style; any other setting on the source
            // style is left at its default.
            return new ImageEditorTextStyle
            {
                TextColor = textStyle.TextColor,
                FontFamily = textStyle.FontFamily,
                FontAttributes = textStyle.FontAttributes,
                FontAutoScalingEnabled = textStyle.FontAutoScalingEnabled,
                FontSize = fontSize,
            };
        }

        /// <summary>
        /// Gets the flow direction the element takes: its own, or the first one set on its parents.
        /// </summary>
        internal static FlowDirection GetEffectiveFlowDirection(VisualElement element)
        {
            // This walks from the element up through its parents. MatchParent means "inherit", so
            // it is skipped and the first explicit direction wins.
            for (Element? e = element; e != null; e = e.Parent)
            {
                if (e is VisualElement visual && visual.FlowDirection != FlowDirection.MatchParent)
                {
                    return visual.FlowDirection;
                }
            }

            // If neither the element nor any parent sets a direction, left-to-right is used.
            return FlowDirection.LeftToRight;
        }

        /// <summary>
        /// Raises the image saved event with the place of the saved file.
        /// </summary>
        internal static void RaiseImageSavedEvent(string location, IImageEditor imageEditor)
        {
            imageEditor.RaiseImageSaved(new ImageSavedEventArgs { Location = location });
        }
    }
}
