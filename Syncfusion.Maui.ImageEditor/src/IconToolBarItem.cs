/*
 * A toolbar button view that draws one of four things: a vector path icon, a filled color swatch
 * circle, a checkerboard circle for a transparent color, or a vertical separator line, with an
 * optional localized caption below. Every state setter and every theme-bound property invalidates
 * the drawing. OnDraw then paints the selection, hover and keyboard-focus backgrounds, but only
 * while no ripple is active. It then calls DrawIcon, whose output Y offset positions the caption
 * in DrawText. Touches reach the view through ApplyEffect, which drives a ripple on an embedded
 * SfEffectsView; the animation-completed handler clears the running flag so the backgrounds can
 * return. Accessibility exposes a single cached semantics node.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Graphics.Internals;
using Syncfusion.Maui.Themes;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace Syncfusion.Maui.ImageEditor
{
    internal class IconToolBarItem : SfView
    {
        /// <summary>
        /// Vector icon geometry. When it is null, DrawIcon draws a swatch circle in IconColor
        /// instead, or a checkerboard circle when IconColor is transparent.
        /// </summary>
        private PathF? pathF;

        /// <summary>
        /// Caption text, replaced in the constructor by its localized string when one exists. Null
        /// or empty means a font size of 0, no caption and a circular ripple clip.
        /// </summary>
        private string text;

        private bool isSelected;

        private Color iconColor;

        private bool isHovered;

        private bool isKeyboardPressed;

        private SfEffectsView? effectsView;

        /// <summary>
        /// True from a Pressed action until RemoveEffect runs; while it is set, OnDraw skips all
        /// background painting.
        /// </summary>
        private bool isEffectApplied;

        /// <summary>
        /// Set on press and cleared only when the ripple animation completes, so backgrounds stay
        /// hidden until the ripple finishes even after release.
        /// </summary>
        private bool isRippleAnimationRunning;

        private Color textColor;

        /// <summary>
        /// Color of the small bar drawn under the TextColor and TextBackground icons. A transparent
        /// or zero-alpha value draws a checkerboard bar instead of a solid one.
        /// </summary>
        private Color textIconRectColor = Colors.Transparent;

        /// <summary>
        /// The default value creators supply fallback colors and sizes. SetDynamicResources later
        /// binds these properties to theme keys, and any change goes through OnIconPropertyChanged
        /// to trigger a redraw.
        /// </summary>
        internal static readonly BindableProperty IconHoverBackgroundProperty =
            BindableProperty.Create(nameof(IconHoverBackground), typeof(Color), typeof(IconToolBarItem), null, BindingMode.OneWay, null, OnIconPropertyChanged, null, null, bindable => Color.FromArgb("#1449454f"));

        internal static readonly BindableProperty IconSelectionBackgroundProperty =
            BindableProperty.Create(nameof(IconSelectionBackground), typeof(Color), typeof(IconToolBarItem), null, BindingMode.OneWay, null, OnIconPropertyChanged, null, null, bindable => Color.FromArgb("#e2dde5"));

        internal static readonly BindableProperty IconTextSizeProperty =
            BindableProperty.Create(nameof(IconTextSize), typeof(double), typeof(IconToolBarItem), null, BindingMode.OneWay, null, OnIconPropertyChanged, null, null, bindable => 12d);

        internal static readonly BindableProperty ColorPaletteSelectionColorProperty =
            BindableProperty.Create(nameof(ColorPaletteSelectionColor), typeof(Color), typeof(IconToolBarItem), null, BindingMode.OneWay, null, OnIconPropertyChanged, null, null, bindable => Color.FromArgb("#6750A4"));

        private string name;

        /// <summary>
        /// Built lazily on the first accessibility query and then returned unchanged on later
        /// queries.
        /// </summary>
        private List<SemanticsNode>? semanticsNodes;

        private ImageEditorTextStyle? textStyle;

        /// <summary>
        /// Theme resources are initialized before the dynamic resource bindings are set. The
        /// effects view ignores touches, so presses arrive through ApplyEffect. With BelowContent
        /// ordering, OnDraw paints beneath the child effects view, so the ripple appears on top of
        /// the icon and backgrounds.
        /// </summary>
        internal IconToolBarItem(PathF path, Color iconColor, Color textColor, string name, ImageEditorTextStyle textStyle, string? text = null)
        {
            ThemeElement.InitializeThemeResources(this, "SfImageEditorTheme");
            SetDynamicResources();
            this.pathF = path;
            this.textColor = textColor;
            this.text = text!;
            this.iconColor = iconColor;
            this.isSelected = false;
            this.isHovered = false;
            this.name = name;
            this.textStyle = textStyle;
            this.Scale = 0.85;
            this.DrawingOrder = DrawingOrder.BelowContent;
            effectsView = new SfEffectsView();
            effectsView.ShouldIgnoreTouches = true;
            effectsView.AnimationCompleted += OnEffectsViewAnimationCompleted;
            effectsView.ClipToBounds = true;
            this.Add(effectsView);

            // A non-empty caption is looked up as a resource key; when the lookup returns nothing,
            // the raw text is shown as is.
            if (!string.IsNullOrEmpty(this.text))
            {
                var localText = SfImageEditorResources.GetLocalizedString(this.text);
                this.text = string.IsNullOrEmpty(localText) ? this.text : localText;
            }
        }

        internal Color IconHoverBackground
        {
            get => (Color)GetValue(IconHoverBackgroundProperty);
            set => SetValue(IconHoverBackgroundProperty, value);
        }

        internal Color IconSelectionBackground
        {
            get => (Color)GetValue(IconSelectionBackgroundProperty);
            set => SetValue(IconSelectionBackgroundProperty, value);
        }

        internal double IconTextSize
        {
            get => (double)GetValue(IconTextSizeProperty);
            set => SetValue(IconTextSizeProperty, value);
        }

        internal Color ColorPaletteSelectionColor
        {
            get => (Color)GetValue(ColorPaletteSelectionColorProperty);
            set => SetValue(ColorPaletteSelectionColorProperty, value);
        }

        /// <summary>
        /// Like the other state setters, this skips the redraw when the value is unchanged.
        /// </summary>
        internal bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected == value)
                {
                    return;
                }

                isSelected = value;
                InvalidateDrawable();
            }
        }

        /// <summary>
        /// Marks palette swatch items. OnDraw does not paint the selection background for them,
        /// because DrawIcon draws a selection ring instead.
        /// </summary>
        internal bool IsColorIcon { get; set; }

        /// <summary>
        /// When set, the path is stroked with width 4 rather than filled.
        /// </summary>
        internal bool IsShapeStroke { get; set; }

        /// <summary>
        /// A separator draws only a vertical line in IconColor and gets no semantics node.
        /// </summary>
        internal bool IsSeparator { get; set; }

        internal Color TextColor
        {
            get => textColor;
            set
            {
                if (textColor == value)
                {
                    return;
                }

                textColor = value;
                InvalidateDrawable();
            }
        }

        internal ImageEditorTextStyle TextStyle
        {
            get => this.textStyle!;
            set
            {
                if (this.textStyle == value)
                {
                    return;
                }

                this.textStyle = value;
                InvalidateDrawable();
            }
        }

        internal Color IconColor
        {
            get => iconColor;
            set
            {
                if (iconColor == value)
                {
                    return;
                }

                iconColor = value;
                InvalidateDrawable();
            }
        }

        internal bool IsHovered
        {
            get => isHovered;
            set
            {
                if (isHovered == value)
                {
                    return;
                }

                isHovered = value;
                InvalidateDrawable();
            }
        }

        internal bool IsKeyboardPressed
        {
            get => this.isKeyboardPressed;
            set
            {
                if (this.isKeyboardPressed == value)
                {
                    return;
                }

                this.isKeyboardPressed = value;
                InvalidateDrawable();
            }
        }

        /// <summary>
        /// Returns the item that now holds the ripple, or null. A Released action while the effect
        /// is applied removes it and returns null. A Pressed action starts a ripple at the touch
        /// point and returns this item. A Moved action leaves the state unchanged and returns this
        /// item only if the effect is still applied. Any other action calls RemoveEffect, which
        /// does nothing when no effect is applied, and returns null.
        /// </summary>
        internal IconToolBarItem? ApplyEffect(ToolbarTouchEventArgs e)
        {
            if (isEffectApplied && e.PointerAction == PointerActions.Released)
            {
                RemoveEffect();
                return null;
            }

            if (e.PointerAction == PointerActions.Pressed)
            {
                isEffectApplied = true;
                isRippleAnimationRunning = true;
                effectsView?.ApplyEffects(SfEffects.Ripple, RippleStartPosition.Touch);
                return this;
            }

            if (e.PointerAction != PointerActions.Moved)
            {
                RemoveEffect();
            }

            return isEffectApplied ? this : null;
        }

        /// <summary>
        /// Does nothing when no effect is applied. Otherwise it resets the effects view and
        /// redraws, but leaves isRippleAnimationRunning for the completion handler to clear.
        /// </summary>
        internal void RemoveEffect()
        {
            if (!isEffectApplied)
            {
                return;
            }

            isEffectApplied = false;
            effectsView?.Reset();
            InvalidateDrawable();
        }

        /// <summary>
        /// Updates the color bar under text color icons, redrawing only when the color actually
        /// changes.
        /// </summary>
        internal void SetSelectedColor(Color textIconRectColor)
        {
            if (this.textIconRectColor == textIconRectColor)
            {
                return;
            }

            this.textIconRectColor = textIconRectColor;
            this.InvalidateDrawable();
        }

        /// <inheritdoc/>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            // A zero or negative size leaves nothing to paint.
            if (dirtyRect.Width <= 0 || dirtyRect.Height <= 0)
            {
                return;
            }

            // The backgrounds are layered in order: selection, then hover, then keyboard focus.
            if (!isEffectApplied && !isRippleAnimationRunning)
            {
                var hasText = !string.IsNullOrEmpty(text);
                if (IsSelected && !IsColorIcon)
                {
                    ToolbarHelper.DrawSelection(canvas, dirtyRect, hasText, IconSelectionBackground);
                }

                if (IsHovered)
                {
                    ToolbarHelper.DrawHover(canvas, dirtyRect, hasText, IconHoverBackground);
                }

                if (IsKeyboardPressed)
                {
                    ToolbarHelper.DrawKeyboardFocus(canvas, dirtyRect, hasText, IconHoverBackground, ColorPaletteSelectionColor);
                }
            }

            // A caption-less item gets a font size of 0, which keeps DrawIcon's vertical centering
            // based on the path height alone.
            float fontSize = string.IsNullOrEmpty(text) ? 0 : (float)ImageHelper.GetTextFontSize(TextStyle.FontSize!, true);

            DrawIcon(canvas, dirtyRect, fontSize, out float iconStartY);

            if (!string.IsNullOrEmpty(this.text))
            {
                DrawText(canvas, dirtyRect, fontSize, iconStartY);
            }
        }

        /// <inheritdoc/>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            // Sets the ripple clip once, for caption-less items, when a positive size constraint
            // is known. The clip is a circle whose radius is half the width constraint, centered
            // at (r, r): a width of 40 gives radius 20 at (20, 20). Items with a caption keep the
            // unclipped ripple, and an existing clip is never recomputed.
            if (effectsView?.Clip == null && string.IsNullOrEmpty(text) && widthConstraint > 0 && heightConstraint > 0)
            {
                var radiusX = widthConstraint / 2;
                effectsView!.Clip = new Microsoft.Maui.Controls.Shapes.EllipseGeometry
                {
                    Center = new Point(radiusX, radiusX),
                    RadiusX = radiusX,
                    RadiusY = radiusX
                };
            }

            return base.MeasureContent(widthConstraint, heightConstraint);
        }

        protected override List<SemanticsNode>? GetSemanticsNodesCore(double width, double height)
        {
            // Once built, the cached list is reused. For separators the field is never filled, so
            // they return null.
            if (semanticsNodes?.Count > 0 || this.IsSeparator)
            {
                return semanticsNodes;
            }

            semanticsNodes = new List<SemanticsNode>(1);
            // The spoken text joins the localized name, the localized word for button and the
            // localized activation hint, separated by spaces.
            var localizedText = ToolbarHelper.GetLocalizedText(name);
            SemanticsNode labelNode = new SemanticsNode()
            {
                Bounds = new Rect(0, 0, width, height),
                Text = localizedText + " " + ToolbarHelper.GetLocalizedText("Button") + " " + ToolbarHelper.GetLocalizedText("Double tab to activate"),
            };
            semanticsNodes.Add(labelNode);
            return semanticsNodes;
        }

        private static void OnIconPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is IconToolBarItem item)
            {
                item.InvalidateDrawable();
            }
        }

        /// <summary>
        /// Method used to draw the icon of the SfView.
        /// </summary>
        /// <param name="canvas">To Draw the contents.</param>
        /// <param name="dirtyRect">Rectangular region with size.</param>
        /// <param name="fontSize">Represents icon font size</param>
        /// <param name="iconStartY">Returns the icon's starting Y position.</param>
        private void DrawIcon(ICanvas canvas, RectF dirtyRect, float fontSize, out float iconStartY)
        {
            // The color bar is drawn first, under its own saved state, so the icon path paints
            // over it.
            if ((name == "TextColor" || name == "TextBackground") && textIconRectColor != null)
            {
                this.DrawColorRect(canvas, dirtyRect);
            }

            canvas.SaveState();
            iconStartY = 0;
            canvas.FillColor = IconColor;

            if (IsSeparator)
            {
                canvas.StrokeColor = IconColor;
                canvas.StrokeSize = 1f;
                // Draws the line at half the width, running from the rect's Y to its bottom.
                canvas.DrawLine(dirtyRect.Width / 2f, dirtyRect.Y, dirtyRect.Width / 2f, dirtyRect.Bottom);
                canvas.RestoreState();
                return;
            }

            if (pathF != null)
            {
                // A caption adds 4 units of spacing to the height used for centering. For example,
                // a font size of 12 becomes 16.
                fontSize = fontSize > 0.0f ? fontSize + 4 : 0;
                // Centers the icon and caption as one block, clamped at 0. For a 40x60 rect with
                // path bounds centered at X 10, height 20 and a font size of 16: startX = 20 - 10
                // = 10, and iconStartY = 30 - (20 + 16) / 2 = 12.
                float startX = Math.Max(0, dirtyRect.Left + dirtyRect.Center.X - pathF.Bounds.Center.X);
                iconStartY = Math.Max(0, dirtyRect.Top + dirtyRect.Center.Y - (pathF.Bounds.Height + fontSize) / 2.0f);
                canvas.Translate(startX, iconStartY);

                if (IsShapeStroke)
                {
                    canvas.StrokeSize = 4;
                    canvas.StrokeColor = IconColor;
                    canvas.DrawPath(pathF);
                }
                else
                {
                    canvas.FillPath(pathF);
                }
            }
            else
            {
                if (IconColor == Colors.Transparent)
                {
                    this.DrawOpacityIcon(canvas, dirtyRect);
                }
                else
                {
                    // A selected swatch gets a ring of stroke width 5 at radius width/2 - 8 in the
                    // palette selection color, around a fill at radius width/2 - 15. For a width
                    // of 40, that is a ring at 12 and a fill at 5. Unselected swatches fill at
                    // width/2 - 10. Math.Max keeps every radius at least 1 for narrow items.
                    if (IsSelected)
                    {
                        canvas.StrokeSize = 5f;
                        canvas.StrokeColor = ColorPaletteSelectionColor;
                        canvas.DrawCircle(dirtyRect.Center, Math.Max(1f, (dirtyRect.Width / 2f) - 8f));
                        canvas.FillCircle(dirtyRect.Center, Math.Max(1f, (dirtyRect.Width / 2f) - 15f));
                    }
                    else
                    {
                        canvas.FillCircle(dirtyRect.Center, Math.Max(1f, (dirtyRect.Width / 2f) - 10f));
                    }
                }
            }

            canvas.RestoreState();
        }

        /// <summary>
        /// Method used to draw the color icon with shadow effect.
        /// </summary>
        /// <param name="canvas">To Draw the contents.</param>
        /// <param name="dirtyRect">Rectangular region with size.</param>
        private void DrawColorRect(ICanvas canvas, RectF dirtyRect)
        {
            canvas.SaveState();
            // The bar is 20 by 4, centered horizontally and shifted 15 below the vertical center.
            var iconWidth = 20;
            var iconHeight = 4;
            var x = (dirtyRect.Left + dirtyRect.Right - iconWidth) / 2;
            var y = (dirtyRect.Top + dirtyRect.Bottom - iconHeight) / 2 + 15f;
            if (textIconRectColor == Colors.Transparent || (textIconRectColor != null && textIconRectColor.Alpha == 0))
            {
                // A transparent bar is drawn as a checkerboard 5 high with cells of 2.5. That
                // gives 20 / 2.5 = 8 columns and 5 / 2.5 = 2 rows, and filling the cells where row
                // + column is even draws 8 cells.
                var scale = 2.5;
                iconHeight = 5;
                var columnCount = (int)(iconWidth / scale);
                var rowCount = (int)(iconHeight / scale);
                var path = new PathF();
                canvas.StrokeColor = ToolbarHelper.GetOpacityIconColor();
                for (var curYCount = 0; curYCount < rowCount; curYCount++)
                {
                    for (var curXCount = 0; curXCount < columnCount; curXCount++)
                    {
                        if (((curYCount + curXCount) % 2) == 0)
                        {
                            canvas.FillColor = ToolbarHelper.GetOpacityIconColor();
                            var rectx = (float)(x + (curXCount * scale));
                            var recty = (float)(y + (curYCount * scale));
                            var rect = new Rect(rectx, recty, scale, scale);
                            path.AppendRectangle(rect);
                        }
                    }
                }

                canvas.FillPath(path);
            }
            else
            {
                canvas.FillColor = textIconRectColor;
                canvas.FillRectangle(new RectF(x, y, iconWidth, iconHeight));
            }

            canvas.RestoreState();
        }

        /// <summary>
        /// Method used to draw the opacity icon with shadow effect.
        /// </summary>
        /// <param name="canvas">To Draw the contents.</param>
        /// <param name="dirtyRect">Rectangular region with size.</param>
        private void DrawOpacityIcon(ICanvas canvas, RectF dirtyRect)
        {
            float radius;
            int scaling = 6;
            if (IsSelected)
            {
                canvas.StrokeSize = 5f;
                canvas.StrokeColor = ColorPaletteSelectionColor;
                canvas.DrawCircle(dirtyRect.Center, Math.Max(1f, (dirtyRect.Width / 2f) - 8f));
                // Selection shrinks the inner radius and uses finer cells of 4, so the
                // checkerboard fits inside the ring.
                radius = Math.Max(1f, (dirtyRect.Width / 2f) - 15f);
                scaling = 4;
            }
            else
            {
                radius = Math.Max(1f, (dirtyRect.Width / 2f) - 10f);
            }

            float xcenter = dirtyRect.Center.X;
            // For an unselected item 40 wide, the radius is 10 and the cell size is 6, giving 20 /
            // 6 = 3 cells per side. That fills 5 of the 9 cells and covers 18 of the 20 units,
            // with the clip trimming the corners.
            var xCount = (int)((radius * 2) / scaling);
            var yCount = (int)((radius * 2) / scaling);
            var path = new PathF();

            // The horizontal center is used for both coordinates, so the circle sits at (cx, cx).
            path.AppendCircle(xcenter, xcenter, radius);
            canvas.ClipPath(path);

            var squarePath = new PathF();
            canvas.FillColor = ToolbarHelper.GetOpacityIconColor();
            for (var curYCount = 0; curYCount < yCount; curYCount++)
            {
                for (var curXCount = 0; curXCount < xCount; curXCount++)
                {
                    // Only cells where row + column is even are filled; the others show whatever
                    // lies behind.
                    if (((curYCount + curXCount) % 2) != 0)
                    {
                        continue;
                    }

                    var rectx = xcenter - radius + (curXCount * scaling);
                    var recty = xcenter - radius + (curYCount * scaling);
                    var rect = new Rect(rectx, recty, scaling, scaling);
                    squarePath.AppendRectangle(rect);
                }
            }

            canvas.FillPath(squarePath);
        }

        private void DrawText(ICanvas canvas, RectF dirtyRect, float fontSize, float iconStartY)
        {
            if (text == null)
            {
                return;
            }

            canvas.SaveState();
            canvas.FontColor = TextColor;
            canvas.FontSize = fontSize;
            // Without a path, the icon height and start offset are both 0, so the caption centers
            // over the full height. With iconStartY 12 and a path height of 20, the text rect
            // starts at 32 and is 60 - 32 = 28 high in a 60-high view.
            var iconHeightSpace = pathF?.Bounds.Height ?? 0;
            iconStartY = iconHeightSpace > 0 ? iconStartY : 0;
            var rect = new RectF(0, iconStartY + iconHeightSpace, dirtyRect.Width, dirtyRect.Height - (iconStartY + iconHeightSpace));
            // Builds the drawing style from TextStyle at the computed font size, so both the font
            // and its size follow this item's style.
            var textStyle = ImageHelper.GetTextStyle(TextStyle, fontSize);

            canvas.DrawText(
                 this.text,
                    rect,
                    HorizontalAlignment.Center,
                    VerticalAlignment.Center,
                textStyle);
            canvas.RestoreState();
        }

        /// <summary>
        /// Clears the running flag so OnDraw paints backgrounds again. It redraws only for selected
        /// or hovered items, whose backgrounds were hidden during the ripple.
        /// </summary>
        private void OnEffectsViewAnimationCompleted(object? sender, EventArgs e)
        {
            isRippleAnimationRunning = false;
            if (IsSelected || IsHovered)
            {
                InvalidateDrawable();
            }
        }

        /// <summary>
        /// Binds each theme-driven property to its theme key, so theme values override the
        /// registered defaults and update when the theme changes.
        /// </summary>
        private void SetDynamicResources()
        {
            this.SetDynamicResource(IconHoverBackgroundProperty, "SfImageEditorHoverToolbarIconBackground");
            this.SetDynamicResource(IconSelectionBackgroundProperty, "SfImageEditorPressedToolbarIconBackground");
            this.SetDynamicResource(IconTextSizeProperty, "SfImageEditorNormalToolbarTextFontSize");
            this.SetDynamicResource(ColorPaletteSelectionColorProperty, "SfImageEditorFocusedColorPaletteColor");
        }
    }

}
