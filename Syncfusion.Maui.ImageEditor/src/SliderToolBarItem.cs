/*
 * Hosts an SfSlider as the content of a toolbar item and, when horizontal, paints a text label
 * beside it on the item's own canvas. The constructor first binds the style properties to theme
 * resources, then records the orientation, creates the slider and styles its track, thumb, overlay
 * and tooltip from the current property values. Later changes to those properties reach the slider
 * through static change callbacks, which check for a null slider because they may fire before the
 * constructor has created it. In horizontal layout the left quarter of the width is kept free for
 * the label, and the slider fills the rest.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Graphics.Internals;
using Syncfusion.Maui.Sliders;
using Color = Microsoft.Maui.Graphics.Color;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Represents the item which contains the slider and label.
    /// </summary>
    internal class SliderToolBarItem : SfContentView
    {
        /// <summary>
        /// Backing field for slider label.
        /// </summary>
        private string text;

        /// <summary>
        /// Backing field for slider orientation.
        /// </summary>
        private bool isHorizontal;

        /// <summary>
        /// Backing field for slider label text color.
        /// </summary>
        private Color textColor;

        /// <summary>
        /// Backing field for IsRTL.
        /// </summary>
        private bool isRTL;

        /// <summary>
        /// Backing field for semantics nodes.
        /// </summary>
        private List<SemanticsNode>? semanticsNodes;

        /// <summary>
        /// The order of steps matters: resources are bound before the slider exists, and
        /// isHorizontal must be set before InitializeSliderSettings because that method branches on
        /// it.
        /// </summary>
        internal SliderToolBarItem(bool isHorizontal, ToolbarPosition position, Color textColor, bool isRTL)
        {
            this.SetDynamicResources();
            this.isHorizontal = isHorizontal;
            DrawingOrder = Core.DrawingOrder.AboveContentWithTouch;
            Slider = new SfSlider(true);
            this.InitializeSliderSettings(position);
            this.textColor = textColor;
            Content = Slider;
            this.isRTL = isRTL;
        }

        /// <summary>
        /// Gets or sets the slider.
        /// </summary>
        internal SfSlider Slider { get; set; }

        /// <summary>
        /// Gets or sets the slider label text.
        /// </summary>
        internal string Text
        {
            get
            {
                return text;
            }

            set
            {
                // Equal text is ignored, so setting the same label again does not cause a redraw.
                if (text == value)
                {
                    return;
                }

                text = value;
                // Redraws so that OnDraw paints the new label.
                this.InvalidateDrawable();
            }
        }

        /// <summary>
        /// Gets or sets the slider label text color.
        /// </summary>
        internal Color TextColor
        {
            get
            {
                return textColor;
            }

            set
            {
                // Equal colors are ignored to avoid a needless redraw.
                if (textColor == value)
                {
                    return;
                }

                textColor = value;
                this.InvalidateDrawable();
            }
        }

        /// <summary>
        /// Gets or sets the slider active track fill color.
        /// </summary>
        internal Color ActiveTrackFillColor
        {
            get => (Color)GetValue(ActiveTrackFillColorProperty);
            set
            {
                SetValue(ActiveTrackFillColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the slider thumb overlay color.
        /// </summary>
        internal Color ThumbOverlayColor
        {
            get => (Color)GetValue(ThumbOverlayColorProperty);
            set
            {
                SetValue(ThumbOverlayColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets slider active text size.
        /// </summary>
        internal double SliderTextSize
        {
            get => (double)GetValue(SliderTextSizeProperty);
            set
            {
                SetValue(SliderTextSizeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the slider tooltip fill color.
        /// </summary>
        internal Color TooltipFillColor
        {
            get => (Color)GetValue(TooltipFillColorProperty);
            set
            {
                SetValue(TooltipFillColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the slider tooltip text color.
        /// </summary>
        internal Color TooltipTextColor
        {
            get => (Color)GetValue(TooltipTextColorProperty);
            set
            {
                SetValue(TooltipTextColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the slider tooltip text size.
        /// </summary>
        internal double TooltipTextSize
        {
            get => (double)GetValue(TooltipTextSizeProperty);
            set
            {
                SetValue(TooltipTextSizeProperty, value);
            }
        }

        /// <summary>
        /// Backing field for ActiveTrackFillColor property.
        /// </summary>
        internal static readonly BindableProperty ActiveTrackFillColorProperty =
            BindableProperty.Create(
                nameof(ActiveTrackFillColor),
                typeof(Color),
                typeof(SliderToolBarItem),
                default(Color),
                BindingMode.TwoWay,
                propertyChanged: OnActiveTrackFillColorChanged,
                defaultValueCreator: (bindable) =>
                {
                    // Used until the theme resource bound in SetDynamicResources supplies a value;
                    // the same color also fills the thumb (see OnActiveTrackFillColorChanged).
                    return ToolbarHelper.GetSliderColor();
                });

        /// <summary>
        /// Backing field for ThumbOverlayColor property.
        /// </summary>
        internal static readonly BindableProperty ThumbOverlayColorProperty =
            BindableProperty.Create(
                nameof(ThumbOverlayColor),
                typeof(Color),
                typeof(SliderToolBarItem),
                default(Color),
                BindingMode.TwoWay,
                propertyChanged: OnThumbOverlayColorChanged,
                defaultValueCreator: (bindable) =>
                {
                    return ToolbarHelper.GetSliderThumbOverlayColor();
                });

        /// <summary>
        /// Backing field for SliderTextSize property.
        /// </summary>
        internal static readonly BindableProperty SliderTextSizeProperty =
            BindableProperty.Create(
                nameof(SliderTextSize),
                typeof(double),
                typeof(SliderToolBarItem),
                null,
                BindingMode.TwoWay,
                propertyChanged: OnSliderTextSizeChanged,
                defaultValueCreator: (bindable) =>
                {
                    // 12 is the label font size used by OnDraw when no theme resource provides
                    // one.
                    return 12d;
                });

        /// <summary>
        /// Backing field for TooltipFillColor property.
        /// </summary>
        internal static readonly BindableProperty TooltipFillColorProperty =
            BindableProperty.Create(
                nameof(TooltipFillColor),
                typeof(Color),
                typeof(SliderToolBarItem),
                default(Color),
                BindingMode.TwoWay,
                propertyChanged: OnSliderTooltipSettingsChanged,
                defaultValueCreator: (bindable) =>
                {
                    // The tooltip fill starts with the same helper color as the active track, so
                    // the two match by default.
                    return ToolbarHelper.GetSliderColor();
                });

        /// <summary>
        /// Backing field for TooltipTextColor property.
        /// </summary>
        internal static readonly BindableProperty TooltipTextColorProperty =
            BindableProperty.Create(
                nameof(TooltipTextColor),
                typeof(Color),
                typeof(SliderToolBarItem),
                default(Color),
                BindingMode.TwoWay,
                propertyChanged: OnSliderTooltipSettingsChanged,
                defaultValueCreator: (bindable) =>
                {
                    return Colors.White;
                });

        /// <summary>
        /// Backing field for TooltipTextSize property.
        /// </summary>
        internal static readonly BindableProperty TooltipTextSizeProperty =
            BindableProperty.Create(
                nameof(TooltipTextSize),
                typeof(double),
                typeof(SliderToolBarItem),
                null,
                BindingMode.TwoWay,
                propertyChanged: OnSliderTooltipSettingsChanged,
                defaultValueCreator: (bindable) =>
                {
                    return 12d;
                });

        /// <inheritdoc/>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            // A constraint of 55 or less is replaced by the requested width or height; larger
            // constraints pass through unchanged.
            widthConstraint = widthConstraint <= 55f ? WidthRequest : widthConstraint;
            heightConstraint = heightConstraint <= 55f ? HeightRequest : heightConstraint;
            foreach (var item in Children)
            {
                if (this.isHorizontal)
                {
                    // A horizontal slider gets three quarters of the width, and the remaining
                    // quarter holds the label drawn in OnDraw; for example, a 400-wide item
                    // measures the slider at 300.
                    item.Measure(widthConstraint * .75f, heightConstraint);
                }
                else
                {
                    item.Measure(widthConstraint, heightConstraint);
                }
            }

            // Reports the possibly substituted constraints as the item's size, not the child's
            // desired size.
            return new Size(widthConstraint, heightConstraint);
        }

        /// <inheritdoc/>
        protected override Size ArrangeContent(Rect bounds)
        {
            foreach (var item in Children)
            {
                if (this.isHorizontal)
                {
                    // Places the slider after the left quarter, matching the 75% measure: with
                    // width 400 it starts at x = 100, with its measured width and the full height.
                    item.Arrange(new Rect(bounds.Width * .25f, 0, item.DesiredSize.Width, bounds.Height));
                }
                else
                {
                    // A vertical slider spans the full width and is placed at the top with its
                    // measured height.
                    item.Arrange(new Rect(0, 0, bounds.Width, item.DesiredSize.Height));
                }
            }

            return bounds.Size;
        }

        /// <inheritdoc/>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            // The canvas state is saved and restored around the label, so the font color and size
            // set here do not carry over to other drawing on the same canvas.
            canvas.SaveState();
            // Only a horizontal item with non-empty text gets a label; a vertical item draws
            // nothing here.
            if (!string.IsNullOrEmpty(text) && this.isHorizontal)
            {
                canvas.FontColor = TextColor;
                canvas.FontSize = (float)SliderTextSize;
                float y = 0f;
                HorizontalAlignment alignment;
                double x = 0;
                const int space = 8;

                // In RTL the label sits to the right of the slider, 8 units past its width and
                // left-aligned. Otherwise it starts at x = 0 and is right-aligned, so the text
                // ends next to the slider.
                if (this.isRTL)
                {
                    alignment = HorizontalAlignment.Left;
                    x = Slider.Width + space;
                }
                else
                {
                    alignment = HorizontalAlignment.Right;
                    x = 0;
                }

                y = space;
                // The label box is a quarter of the dirty width and is shifted 8 units down. For a
                // 400×40 area without RTL it is (0, 8, 100, 40), and the text is centered
                // vertically in it.
                RectF canvasRect = new RectF((float)x, y, dirtyRect.Width / 4, dirtyRect.Height);

                canvas.DrawString(text, canvasRect, alignment, Microsoft.Maui.Graphics.VerticalAlignment.Center);
            }

            canvas.RestoreState();
        }

        /// <inheritdoc/>
        protected override List<SemanticsNode>? GetSemanticsNodesCore(double width, double height)
        {
            // The node list is built once and then reused on later calls. While the text is empty,
            // the current list is returned, which is null if it was never built.
            if (semanticsNodes?.Count > 0 || string.IsNullOrEmpty(text))
            {
                return semanticsNodes;
            }

            semanticsNodes = new List<SemanticsNode>(1);
            // One node covers the whole item and announces the localized label text followed by
            // the localized "Label" string, joined without a separator.
            var semanticsNode = new SemanticsNode()
            {
                Bounds = new Rect(0, 0, width, height),
                Text = ToolbarHelper.GetLocalizedText(text) + ToolbarHelper.GetLocalizedText("Label")
            };
            semanticsNodes.Add(semanticsNode);
            return semanticsNodes;
        }

        /// <summary>
        /// Handles the color changes.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private static void OnActiveTrackFillColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The null check covers callbacks that fire from SetDynamicResources before the
            // constructor assigns the slider; in that case InitializeSliderSettings later reads
            // the property value directly.
            if (bindable is SliderToolBarItem control && control.Slider != null)
            {
                // One color drives both the active track and the thumb fill, so the thumb matches
                // the filled part of the track.
                control.Slider.TrackStyle.ActiveFill = new SolidColorBrush(control.ActiveTrackFillColor);
                control.Slider.ThumbStyle.Fill = new SolidColorBrush(control.ActiveTrackFillColor);
                control.InvalidateDrawable();
            }
        }

        /// <summary>
        /// Handles the thumb overlay color changes.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private static void OnThumbOverlayColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SliderToolBarItem control && control.Slider != null)
            {
                // Only the overlay brush is replaced; the overlay radius set in
                // InitializeSliderSettings stays.
                control.Slider.ThumbOverlayStyle.Fill = new SolidColorBrush(control.ThumbOverlayColor);
                control.InvalidateDrawable();
            }
        }

        /// <summary>
        /// Handles the active text size changes.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private static void OnSliderTextSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The label size is read only in OnDraw, so a redraw is all that is needed and the
            // slider itself is left unchanged.
            if (bindable is SliderToolBarItem control && control.Slider != null)
            {
                control.InvalidateDrawable();
            }
        }

        /// <summary>
        /// Handles the tooltip setting changes.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private static void OnSliderTooltipSettingsChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            if (bindable is SliderToolBarItem control && control.Slider != null)
            {
                // A change to the tooltip fill, text color or text size rebuilds the whole tooltip
                // object rather than updating the existing one.
                control.InitializeSliderTooltip();
                control.InvalidateDrawable();
            }
        }

        /// <summary>
        /// Method to Initialize slider settings.
        /// </summary>
        private void InitializeSliderSettings(ToolbarPosition position)
        {
            // Reads the current property values, which are either the defaultValueCreator results
            // or resource values that arrived while the slider was still null and so could not be
            // applied by the callbacks.
            var color = ActiveTrackFillColor;
            // Both track parts are 4 units thick, the thumb radius is 6 and the overlay radius is
            // 10, so the overlay extends 4 units beyond the thumb.
            Slider.TrackStyle.ActiveSize = 4;
            Slider.TrackStyle.InactiveSize = 4;
            Slider.TrackStyle.ActiveFill = new SolidColorBrush(color);
            Slider.ThumbStyle.Fill = new SolidColorBrush(color);

            Slider.ThumbOverlayStyle.Fill = new SolidColorBrush(ThumbOverlayColor);

            Slider.ThumbStyle.Radius = 6;
            Slider.ThumbOverlayStyle.Radius = 10;
            // The tooltip must be created before the orientation branch, because
            // InitializeSliderTooltip replaces Slider.Tooltip and would discard the Left position
            // set below.
            this.InitializeSliderTooltip();

            if (isHorizontal)
            {
                // A horizontal slider gets horizontal padding and margin and is top-aligned within
                // the item.
                Slider.Padding = new Thickness(5, 0);
                Slider.Margin = new Thickness(10, 0);
                Slider.Orientation = SliderOrientation.Horizontal;
                Slider.VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Start;
            }
            else
            {
                Slider.Padding = new Thickness(0, 5);
                Slider.Margin = new Thickness(0, 10);
                Slider.VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Center;
                Slider.HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Start;
                Slider.Orientation = SliderOrientation.Vertical;

                // Only a vertical toolbar at the Start position moves the tooltip to the left;
                // every other case keeps the slider's default tooltip position.
                if (position == ToolbarPosition.Start)
                {
                    Slider.Tooltip.Position = SliderTooltipPosition.Left;
                }
            }
        }

        /// <summary>
        /// Method to initialize slider tooltip.
        /// </summary>
        private void InitializeSliderTooltip()
        {
            // Each call creates a new tooltip from the current property values, so any tooltip
            // setting made earlier on Slider.Tooltip is replaced.
            Slider.Tooltip = new SliderTooltip()
            {
                Fill = new SolidColorBrush(TooltipFillColor),
                TextColor = TooltipTextColor,
                FontSize = TooltipTextSize,
                Padding = new Thickness(3),
                NumberFormat = "0.#0",
            };
        }

        /// <summary>
        /// Added dynamic resource to the element.
        /// </summary>
        private void SetDynamicResources()
        {
            // Binds each style property to a theme resource key, so theme changes reach the slider
            // through the change callbacks; until a key resolves, the defaultValueCreator values
            // apply.
            this.SetDynamicResource(ActiveTrackFillColorProperty, "SfSliderNormalActiveTrackFillBrush");
            this.SetDynamicResource(ThumbOverlayColorProperty, "SfSliderThumbOverlayBrush");
            this.SetDynamicResource(TooltipFillColorProperty, "SfSliderNormalTooltipFillBrush");
            this.SetDynamicResource(TooltipTextColorProperty, "SfSliderNormalTooltipTextColor");
            this.SetDynamicResource(SliderTextSizeProperty, "SfSliderNormalActiveLabelFontSize");
            this.SetDynamicResource(TooltipTextSizeProperty, "SfSliderNormalTooltipFontSize");
        }
    }
}
