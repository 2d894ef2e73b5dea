/*
 * Looks up the image editor's display text by key. It first asks the shared localization resource
 * manager for the current UI culture. When that gives nothing, it falls back to a built-in English
 * table. Keys the table lacks resolve to an empty string, so callers always get a string and never
 * null.
 */
using System;
using System.Globalization;
using Syncfusion.Maui.Core.Localization;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Provides the localized texts used by the image editor.
    /// </summary>
    public class SfImageEditorResources : LocalizationResourceAccessor
    {
        /// <summary>
        /// Reads the current UI culture on each access rather than storing it.
        /// </summary>
        internal static CultureInfo CultureInfo => CultureInfo.CurrentUICulture;

        /// <summary>
        /// Hides the base accessor's method. The resource manager is consulted only when one is
        /// set, and a missing or empty entry falls through to the default table.
        /// </summary>
        internal new static string GetLocalizedString(string text)
        {
            var actualText = string.Empty;
            if (LocalizationResourceAccessor.ResourceManager != null)
            {
                // The culture is set on the shared static accessor right before the lookup, so
                // each call follows whatever UI culture is in effect at that moment.
                LocalizationResourceAccessor.Culture = CultureInfo.CurrentUICulture;
                actualText = LocalizationResourceAccessor.GetString(text);
            }

            if (string.IsNullOrEmpty(actualText))
            {
                actualText = GetDefaultString(text);
            }

            return actualText;
        }

        /// <summary>
        /// Method used for get the text if the resource file does not have an entry for this text.
        /// </summary>
        /// <param name="text">String is the summary text.</param>
        /// <returns>Summarytext</returns>
        private static string GetDefaultString(string text)
        {
            // Each known key maps to itself, so the fallback text is the key. Matching is exact
            // and case-sensitive, which is why "circle" and "Circle" are separate entries.
            switch (text)
            {
                case "Undo":
                    return "Undo";

                case "Redo":
                    return "Redo";

                case "Zoom in":
                    return "Zoom in";

                case "Zoom out":
                    return "Zoom out";

                case "Reset":
                    return "Reset";

                case "Save":
                    return "Save";

                case "Save edit":
                    return "Save edit";

                case "Crop":
                    return "Crop";

                case "Shape":
                    return "Shape";

                case "Text":
                    return "Text";

                case "Pen":
                    return "Pen";

                // Effect names such as Blur and Hue; like every entry here, the fallback repeats
                // the key unchanged.
                case "Effects":
                    return "Effects";

                case "Back":
                    return "Back";

                case "Blur":
                    return "Blur";

                case "Contrast":
                    return "Contrast";

                case "Sharpen":
                    return "Sharpen";

                case "Brightness":
                    return "Brightness";

                case "Saturation":
                    return "Saturation";

                case "Hue":
                    return "Hue";

                case "Opacity":
                    return "Opacity";

                case "Exposure":
                    return "Exposure";

                case "Rotate":
                    return "Rotate";

                case "Flip horizontal":
                    return "Flip horizontal";

                case "Flip vertical":
                    return "Flip vertical";

                case "Stroke thickness":
                    return "Stroke thickness";

                case "Color":
                    return "Color";

                case "Delete":
                    return "Delete";

                case "Fill":
                    return "Fill";

                case "Stroke":
                    return "Stroke";

                case "Font family":
                    return "Font family";

                case "Font size":
                    return "Font size";

                case "Text color":
                    return "Text color";

                case "Text alignment":
                    return "Text alignment";

                case "Font attributes":
                    return "Font attributes";

                case "Add text":
                    return "Add text";

                case "Browse":
                    return "Browse";

                case "Please select an image":
                    return "Please select an image";

                case "Image saved successfully":
                    return "Image saved successfully";
                
                // Aspect-ratio keys are returned verbatim, colon included.
                case "3:1":
                    return "3:1";

                case "3:2":
                    return "3:2";

                case "4:3":
                    return "4:3";

                case "5:4":
                    return "5:4";

                case "7:5":
                    return "7:5";

                case "16:9":
                    return "16:9";
                
                // These lower-case keys match only their exact lower-case form; they never match a
                // capitalized entry of the same word.
                case "custom":
                    return "custom";

                case "original":
                    return "original";

                case "circle":
                    return "circle";
                
                case "ellipse":
                    return "ellipse";

                case "square":
                    return "square";

                case "Button":
                    return "Button";

                case "Label":
                    return "Label";

                // Shape kind names; compound names such as DottedDoubleArrow stay unspaced because
                // each key is returned as is.
                case "Rectangle":
                    return "Rectangle";

                case "Circle":
                    return "Circle";

                case "Line":
                    return "Line";

                case "Arrow":
                    return "Arrow";

                case "DoubleArrow":
                    return "DoubleArrow";

                case "Dotted":
                    return "Dotted";

                case "DottedArrow":
                    return "DottedArrow";

                case "DottedDoubleArrow":
                    return "DottedDoubleArrow";

                // A caller must pass this key character for character, or the lookup ends in an
                // empty string.
                case "Double tab to activate":
                    return "Double tab to activate";

                // Font family names; multi-word names keep their inner space.
                case "Boogaloo":
                    return "Boogaloo";

                case "Handlee":
                    return "Handlee";

                case "DefaultText":
                    return "DefaultText";

                case "Kaushan Script":
                    return "Kaushan Script";

                case "Pinyon Script":
                    return "Pinyon Script";

                case "Bold":
                    return "Bold";

                case "Italic":
                    return "Italic";

                case "Start":
                    return "Start";

                case "Center":
                    return "Center";

                case "End":
                    return "End";

                case "TextColor":
                    return "TextColor";

                case "Background":
                    return "Background";

                // Poly-shape kind names, returned unchanged like the shape names above.
                case "Polygon":
                    return "Polygon";

                case "Polyline":
                    return "Polyline";
            }

            // Any unlisted key, including a null key, reaches here and yields an empty string,
            // which GetLocalizedString returns as is.
            return string.Empty;
        }
    }
}
