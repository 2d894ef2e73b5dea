/*
 * Builds and lays out the scheduler's header bar: either a single user-supplied template view, or
 * a built-in row of navigation arrows, a header text (plain label or date-picker pop-up), an
 * optional week-number chip and a responsive allowed-views area. All state comes from the shared
 * IHeader object, which supplies visible dates, view type and styles, and receives tap, double-tap
 * and long-press callbacks and header display-date updates. Update methods swap child views in and
 * out as settings change and then re-run MeasureContent and ArrangeContent directly via
 * InvalidateMeasureContent. Layout uses fixed 35-unit slots for arrows and the views button, and a
 * reserved maximum text width so the allowed-views area does not shift as the header text changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Text;
using Syncfusion.Maui.Calendar;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Graphics.Internals;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Header bar view that listens for its own taps, double taps, long presses and touches and
    /// reports them to the scheduler through the IHeader callbacks.
    /// </summary>
    internal class HeaderLayout : SfView, ITapGestureListener, IGestureListener, IDoubleTapGestureListener, ILongPressGestureListener, ITouchListener
    {
        /// <summary>
        /// Plain header text; created only in non-template mode, but shown in the text layout only
        /// when the date-picker pop-up is not.
        /// </summary>
        private Label? headerTextLabel;
        /// <summary>
        /// Horizontal row holding the header text (label or pop-up) at index 0 and, when shown, the
        /// week-number border after it.
        /// </summary>
        private StackLayout? headerTextLayout;
        private SchedulerHeaderArrow? navigationArrows;
        /// <summary>
        /// Shared scheduler state this view reads from and reports interactions to; set once in the
        /// constructor.
        /// </summary>
        private IHeader headerInfo;
        /// <summary>
        /// Rounded container around the week-number view; null whenever the week number is hidden,
        /// which other members use as the "week number shown" test.
        /// </summary>
        private Border? weekNumberBorder;
        private SfIconView? weekNumberView;
        /// <summary>
        /// Widest header text over the twelve months of the current year, plus the drop-arrow
        /// padding when the picker is shown; used to place the allowed-views area.
        /// </summary>
        private double maximumHeaderTextWidth;
        /// <summary>
        /// Views the user may switch between; a non-empty list reserves one 35-unit slot in measure
        /// and arrange.
        /// </summary>
        private List<SchedulerViews> allowedViews = new List<SchedulerViews>();
        private HeaderAllowedViews? headerAllowedResponsiveView;
        private HeaderPopUpView? headerPopUpView;

        /// <summary>
        /// In template mode only the template view is added; otherwise children are added to this
        /// view in the order arrows, text layout, allowed views, which is the order ArrangeContent
        /// iterates over.
        /// </summary>
        internal HeaderLayout(IHeader headerInfo)
        {
            this.headerInfo = headerInfo;
            this.DrawingOrder = Core.DrawingOrder.BelowContent;
            if (this.headerInfo.HeaderView.HeaderTemplate != null)
            {
                CreateHeaderTemplateView();
            }
            else
            {
                this.Margin = new Thickness(0);
                this.Padding = new Thickness(0);
                // Computed once here; later changes to the allowed views go through
                // UpdateAllowedViews on the responsive view, not this list.
                allowedViews = SchedulerViewHelper.GetAllowedViewCollection(this.headerInfo.AllowedViews);
                this.Background = this.headerInfo.HeaderView.Background;
                headerTextLayout = new StackLayout() { Orientation = StackOrientation.Horizontal, FlowDirection = this.headerInfo.IsRTLLayout ? FlowDirection.RightToLeft : FlowDirection.LeftToRight, HorizontalOptions = LayoutOptions.Fill };
                // Arrows are never created for the agenda view, per ShowNavigationArrows.
                if (ShowNavigationArrows)
                {
                    navigationArrows = new SchedulerHeaderArrow(this.headerInfo);
                    this.Add(navigationArrows);
                }

                // The label is always created so UpdateHeaderPopUpView can swap it back in when
                // the picker is turned off.
                headerTextLabel = new Label
                {
                    Margin = new Thickness(0),
                    TextColor = headerInfo.HeaderView.TextStyle.TextColor,
                    FontSize = headerInfo.HeaderView.TextStyle.FontSize,
                    FontAttributes = headerInfo.HeaderView.TextStyle.FontAttributes,
                    FontFamily = headerInfo.HeaderView.TextStyle.FontFamily,
                    VerticalTextAlignment = TextAlignment.Center,
                    Padding = new Thickness(5, 5, 5, 5),
                    Text = GetHeaderText(),
                    MaxLines = 1,
                };

                if (CanShowDatePickerButton())
                {
                    headerPopUpView = new HeaderPopUpView(this.headerInfo);
                    this.headerTextLayout.Add(headerPopUpView);
                }
                else
                {
                    this.headerTextLayout.Add(headerTextLabel);
                }

                // Added after the label or pop-up, so the week number sits after the text in the
                // row.
                if (CanShowWeekNumber())
                {
                    AddWeekNumberViews();
                }

                this.Add(headerTextLayout);
                AddResponsiveUI();
                // Must run after headerTextLayout and the pop-up decision, because the reserved
                // width includes the drop-arrow padding only when the picker is shown.
                UpdateMaximumHeaderTextWidth();
            }

            // Listeners are registered in both modes so template headers still raise tap and
            // long-press callbacks.
            this.AddTouchListener(this);
            this.AddGestureListener(this);
        }

        bool IGestureListener.IsRequiredSingleTapGestureRecognizerToFail => false;

        /// <summary>
        /// True only when arrows are enabled and the current view is not Agenda; measure, arrange
        /// and width calculations all branch on this.
        /// </summary>
        private bool ShowNavigationArrows
        {
            get
            {
                return this.headerInfo.ShowNavigationArrows
                    && this.headerInfo.View != SchedulerView.Agenda;
            }
        }

        /// <summary>
        /// Single and multiple taps go through HandleTapEvent, which decides whether the tap hit
        /// the week-number chip from its current bounds.
        /// </summary>
        void ITapGestureListener.OnTap(TapEventArgs e)
        {
            var weekWidth = this.weekNumberBorder?.Bounds.Width ?? 0;
            var weekHeight = this.weekNumberBorder?.Bounds.Height ?? 0;
            var totalWidth = CalculateTotalWidth();
            HandleTapEvent(e, totalWidth, weekWidth, weekHeight);
        }

        void IDoubleTapGestureListener.OnDoubleTap(TapEventArgs e)
        {
            var weekWidth = this.weekNumberBorder?.Width ?? 0;
            var weekHeight = this.weekNumberBorder?.Height ?? 0;
            var totalWidth = CalculateTotalWidth();
            HandleTapEvent(e, totalWidth, weekWidth, weekHeight);
        }

        /// <summary>
        /// A long press is reported as a week-number long press only when the press point falls
        /// inside the chip's computed rectangle; otherwise it is reported on the header. Tap count
        /// 0 is passed because the long-press branch of OnInteractionEvent ignores it.
        /// </summary>
        void ILongPressGestureListener.OnLongPress(LongPressEventArgs e)
        {
            var weekWidth = this.weekNumberBorder?.Width ?? 0;
            var weekHeight = this.weekNumberBorder?.Height ?? 0;
            var totalWidth = CalculateTotalWidth();
            if (IsTapWithinWeekNumber(e.TouchPoint.X, e.TouchPoint.Y, totalWidth, weekWidth, weekHeight))
            {
                var date = SchedulerDateTimeHelper.GetWeekStartDate(this.headerInfo.VisibleDates);
                var weeknumber = SchedulerViewHelper.GetWeekNumber(this.headerInfo.CalendarType, date, this.headerInfo.FirstDayOfWeek);
                OnInteractionEvent(false, true, 0, weeknumber);
            }
            else
            {
                OnInteractionEvent(false, false, 0);
            }
        }

        void ITouchListener.OnTouch(PointerEventArgs e)
        {
        }

        /// <summary>
        /// Called when the visible dates change: refreshes the template binding or the header text,
        /// picker display date, arrow enabled state and week-number drawing, then re-lays out the
        /// bar.
        /// </summary>
        internal void UpdateVisibleDates()
        {
            if (this.headerInfo.HeaderView.HeaderTemplate != null)
            {
                UpdateHeaderTemplateView();
            }
            else
            {
                if (this.headerTextLabel != null)
                {
                    this.headerTextLabel.Text = GetHeaderText();
                }

                if (this.headerPopUpView != null)
                {
                    this.headerPopUpView.UpdateHeaderText(GetHeaderText());
                    this.headerInfo.UpdateHeaderDisplayDate(GetHeaderDisplayDateTime());
                }

                this.navigationArrows?.UpdateNavigationButtonState();
                if (this.weekNumberView != null)
                {
                    this.weekNumberView.InvalidateDrawable();
                }
            }

            // Before the first size allocation there is nothing to measure against, so the
            // relayout is skipped.
            if (this.Width <= 0 || this.Height <= 0)
            {
                return;
            }

            this.InvalidateMeasureContent();
        }

        /// <summary>
        /// Refreshes text only; used by setting changes that can alter the chosen date format, such
        /// as timeline views whose short format depends on the arrows, week number and today
        /// button.
        /// </summary>
        internal void UpdateHeaderText()
        {
            if (this.headerTextLabel != null)
            {
                this.headerTextLabel.Text = GetHeaderText();
            }

            if (this.headerPopUpView != null)
            {
                this.headerPopUpView.UpdateHeaderText(GetHeaderText());
                this.headerInfo.UpdateHeaderDisplayDate(GetHeaderDisplayDateTime());
            }

            if (this.Width <= 0 || this.Height <= 0)
            {
                return;
            }

            this.InvalidateMeasureContent();
        }

        /// <summary>
        /// Has no effect in template mode, where headerTextLayout is never created.
        /// </summary>
        internal void UpdateHeaderLayoutFlowDirection()
        {
            if (this.headerTextLayout == null)
            {
                return;
            }

            this.headerTextLayout.FlowDirection = this.headerInfo.IsRTLLayout ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            UpdateHeaderText();
        }

        /// <summary>
        /// Creates or removes the arrows to match ShowNavigationArrows; removal also clears the
        /// arrows and disconnects their platform handler so the native view is released.
        /// </summary>
        internal void UpdateNavigationArrow()
        {
            if (this.headerInfo.HeaderView.HeaderTemplate != null)
            {
                return;
            }

            if (ShowNavigationArrows)
            {
                if (this.navigationArrows == null)
                {
                    this.navigationArrows = new SchedulerHeaderArrow(this.headerInfo);
                    this.Add(this.navigationArrows);
                }

                this.navigationArrows.UpdateHeaderArrow();
            }
            else
            {
                if (this.navigationArrows != null)
                {
                    this.Remove(this.navigationArrows);
                    this.navigationArrows.ClearHeaderArrows();

                    if (this.navigationArrows.Handler != null && this.navigationArrows.Handler.PlatformView != null)
                    {
                        this.navigationArrows.Handler.DisconnectHandler();
                    }

                    this.navigationArrows = null;
                }
            }

            // Timeline week text can switch between "d MMM" and "%d" on phones depending on which
            // controls are shown, so it is rebuilt here.
            if (headerInfo.View == SchedulerView.TimelineWeek || headerInfo.View == SchedulerView.TimelineWorkWeek)
            {
                UpdateHeaderText();
            }

            this.InvalidateMeasureContent();
        }

        internal void UpdateTodayButton()
        {
            if (this.headerInfo.HeaderView.HeaderTemplate != null)
            {
                return;
            }

            if (this.headerInfo.ShowTodayButton)
            {
                headerAllowedResponsiveView?.UpdateTodayButton();
            }
            else
            {
                headerAllowedResponsiveView?.RemoveTodayIconButton();
            }

            if (headerInfo.View == SchedulerView.TimelineWeek || headerInfo.View == SchedulerView.TimelineWorkWeek)
            {
                UpdateHeaderText();
            }

            this.InvalidateMeasureContent();
        }

        /// <summary>
        /// Toggles between the plain label and the date-picker pop-up, inserting the new one at
        /// index 0 so it stays before the week-number border.
        /// </summary>
        internal void UpdateHeaderPopUpView()
        {
            if (this.headerInfo.HeaderView.HeaderTemplate != null)
            {
                return;
            }

            if (CanShowDatePickerButton())
            {
                if (this.headerPopUpView == null && this.headerTextLayout != null)
                {
                    headerPopUpView = new HeaderPopUpView(this.headerInfo);
                    this.headerTextLayout.Remove(headerTextLabel);
                    this.headerTextLayout.Insert(0, headerPopUpView);
                    // The reserved maximum text width includes the drop-arrow padding only with
                    // the pop-up, so it is recomputed on each swap.
                    UpdateMaximumHeaderTextWidth();
                }
            }
            else
            {
                if (this.headerPopUpView != null && this.headerTextLayout != null)
                {
                    this.headerTextLayout.Remove(headerPopUpView);
                    headerPopUpView.ClearHeaderPopUpView();

                    if (this.headerPopUpView.Handler != null && this.headerPopUpView.Handler.PlatformView != null)
                    {
                        this.headerPopUpView.Handler.DisconnectHandler();
                    }

                    headerPopUpView = null;
                    this.headerTextLayout.Insert(0, headerTextLabel);
                    UpdateMaximumHeaderTextWidth();
                }
            }

            if (headerInfo.View == SchedulerView.TimelineWeek || headerInfo.View == SchedulerView.TimelineWorkWeek)
            {
                UpdateHeaderText();
            }

            this.InvalidateMeasureContent();
        }

        /// <summary>
        /// Three cases: add the chip when it is newly needed, tear it down when it is no longer
        /// allowed, or otherwise only restyle the existing one.
        /// </summary>
        internal void UpdateWeekNumberView()
        {
            if (this.weekNumberBorder == null && CanShowWeekNumber())
            {
                AddWeekNumberViews();
            }
            else if (this.weekNumberBorder != null && !CanShowWeekNumber())
            {
                if (this.headerTextLayout != null)
                {
                    this.headerTextLayout.Remove(this.weekNumberBorder);
                }

                if (this.weekNumberBorder.Handler != null && this.weekNumberBorder.Handler.PlatformView != null)
                {
                    this.weekNumberBorder.Handler.DisconnectHandler();
                }

                // Content and both fields are cleared so later code treats the week number as
                // absent.
                this.weekNumberBorder.Content = null;
                this.weekNumberView = null;
                this.weekNumberBorder = null;
            }
            else
            {
                UpdateWeekNumberStyle();
            }

            // Multi-day timeline headers use a range format whose short form depends on
            // ShowWeekNumber, so their text is rebuilt.
            if ((headerInfo.TimelineViewNumberOfVisibleDays > 1 && headerInfo.View == SchedulerView.TimelineDay) || headerInfo.View == SchedulerView.TimelineWeek
                || headerInfo.View == SchedulerView.TimelineWorkWeek)
            {
                UpdateHeaderText();
            }

            this.InvalidateMeasureContent();
        }

        /// <summary>
        /// Returns 0 in template mode, where the label and responsive view are never created.
        /// Otherwise sums the arrow block (two 35-unit buttons plus the leading padding), the text
        /// width and the week-number width, e.g. 70 + padding + 150 + 40 for a 150-wide label and a
        /// 40-wide chip.
        /// </summary>
        internal double GetHeaderLayoutWidth()
        {
            if (this.headerAllowedResponsiveView == null || this.headerTextLabel == null)
            {
                return 0;
            }

            var weekNumberWidth = weekNumberView == null ? 0 : weekNumberView.DesiredSize.Width;
            var navigationArrowWidth = ShowNavigationArrows ? 70 + SchedulerViewHelper.GetHeaderArrowBeforePadding() : 0;
            var headerLabelViewWidth = CanShowDatePickerButton() && headerPopUpView != null ? headerPopUpView.HeaderLabelViewWidth() : headerTextLabel.DesiredSize.Width;
            return navigationArrowWidth + headerLabelViewWidth + weekNumberWidth;
        }

        /// <summary>
        /// For Month the middle visible date picks the year, because the first visible date may
        /// belong to the previous year.
        /// </summary>
        internal void UpdateMaximumHeaderTextWidth()
        {
            var dateTime = headerInfo.VisibleDates[0];
            if (headerInfo.View == SchedulerView.Month)
            {
                dateTime = headerInfo.VisibleDates[headerInfo.VisibleDates.Count / 2];
            }

            // Day 15 keeps every month inside the same year while AddMonths steps through all
            // twelve months; each month's text is measured with the header font and the widest is
            // kept.
            DateTime minValueDate = new DateTime(dateTime.Year, 1, 15);
            ObservableCollection<double> textWidthValues = new ObservableCollection<double>();
            for (var i = 1; i <= 12; i++)
            {
                var headerText = GetTextFormat(minValueDate, minValueDate);
                minValueDate = minValueDate.AddMonths(1);
                var textWidth = headerText.Measure(
                   (float)headerInfo.HeaderView.TextStyle.FontSize,
                   headerInfo.HeaderView.TextStyle.FontAttributes,
                   headerInfo.HeaderView.TextStyle.FontFamily);
                textWidthValues.Add(textWidth.Width);
            }

            if (CanShowDatePickerButton())
            {
                this.maximumHeaderTextWidth = textWidthValues.Max() + SchedulerViewHelper.GetHeaderTextAndDropArrowPadding();
            }
            else
            {
                this.maximumHeaderTextWidth = textWidthValues.Max();
            }
        }

        /// <summary>
        /// The methods below forward to the child views and do nothing when those children were
        /// never created (template mode or hidden).
        /// </summary>
        internal void UpdateAllowedViews()
        {
            headerAllowedResponsiveView?.UpdateAllowedViews();
        }

        internal void UpdateResponsiveView()
        {
            headerAllowedResponsiveView?.UpdateResponsiveView();
        }

        internal void InvalidateHeaderAllowedViews()
        {
            headerAllowedResponsiveView?.InvalidateHeaderAllowedViews();
        }

        internal void UpdateDropDownButtonBackground(Color backgroundColor)
        {
            headerAllowedResponsiveView?.UpdateDropDownButtonBackground(backgroundColor);
        }

        internal void UpdatePopUpArrowBackground(Color backgroundColor)
        {
            headerPopUpView?.UpdatePopUpViewBackground(backgroundColor);
        }

        internal void UpdateComboBox()
        {
            headerAllowedResponsiveView?.UpdateComboBox();
        }

        internal void UpdatePopUpView()
        {
            headerPopUpView?.UpdatePopUpView();
        }

        internal void UpdateHeaderTextStyle()
        {
            if (this.headerTextLabel != null)
            {
                this.headerTextLabel.TextColor = this.headerInfo.HeaderView.TextStyle.TextColor;
                this.headerTextLabel.FontSize = this.headerInfo.HeaderView.TextStyle.FontSize;
                this.headerTextLabel.FontAttributes = this.headerInfo.HeaderView.TextStyle.FontAttributes;
                this.headerTextLabel.FontFamily = this.headerInfo.HeaderView.TextStyle.FontFamily;
            }

            if (this.headerPopUpView != null)
            {
                this.headerPopUpView.UpdateStyle();
            }

            if (this.navigationArrows != null)
            {
                this.navigationArrows.UpdateStyle();
                this.navigationArrows?.UpdateNavigationButtonState();
            }

            if (this.headerAllowedResponsiveView != null)
            {
                this.headerAllowedResponsiveView.UpdateStyle();
            }
        }

        /// <summary>
        /// Removes the arrows and their native handler and drops the today button; the other
        /// children stay.
        /// </summary>
        internal void RemoveHandler()
        {
            if (this.navigationArrows != null)
            {
                this.Remove(this.navigationArrows);
                this.navigationArrows.ClearHeaderArrows();

                if (this.navigationArrows.Handler != null && this.navigationArrows.Handler.PlatformView != null)
                {
                    this.navigationArrows.Handler.DisconnectHandler();
                }

                this.navigationArrows = null;
            }

            headerAllowedResponsiveView?.RemoveTodayIconButton();
        }

        /// <summary>
        /// While the busy indicator shows, the whole bar is disabled and each child is told to
        /// disable its own interaction.
        /// </summary>
        internal void UpdateHeaderLayoutInteraction(bool showBusyIndicator)
        {
            this.IsEnabled = !showBusyIndicator;
            this.navigationArrows?.UpdateHeaderArrowInteraction(showBusyIndicator);
            this.headerPopUpView?.UpdateHeaderPopUpViewInteraction(showBusyIndicator);
            this.headerAllowedResponsiveView?.UpdateAllowedViewLayoutInteraction(showBusyIndicator);
        }

        /// <summary>
        /// Moving forward, focus goes arrows, then pop-up, then allowed-views buttons; moving
        /// backward uses the reverse order. Each child returns null when the current button is its
        /// last, passing focus to the next group.
        /// </summary>
        internal SfIconButton? GetNextFocusableButton(SfIconButton currentButton, bool isPrevious)
        {
            SfIconButton? nextFocusableButton = null;

            if (!isPrevious)
            {
                nextFocusableButton = navigationArrows?.GetNextFocusableButton(currentButton, isPrevious);
                if (nextFocusableButton == null)
                {
                    nextFocusableButton = headerPopUpView?.GetNextFocusableButton(currentButton, isPrevious);
                    if (nextFocusableButton == null && headerAllowedResponsiveView != null)
                    {
                        nextFocusableButton = headerAllowedResponsiveView.GetNextFocusableButton(currentButton, isPrevious);
                    }
                }
            }
            else
            {
                nextFocusableButton = headerAllowedResponsiveView?.GetNextFocusableButton(currentButton, isPrevious);
                if (nextFocusableButton == null)
                {
                    nextFocusableButton = headerPopUpView?.GetNextFocusableButton(currentButton, isPrevious);
                    if (nextFocusableButton == null && navigationArrows != null)
                    {
                        nextFocusableButton = navigationArrows.GetNextFocusableButton(currentButton, isPrevious);
                    }
                }
            }

            return nextFocusableButton;
        }

        /// <summary>
        /// Releases the arrows and pop-up with their native handlers; the fields are left set.
        /// </summary>
        internal void Dispose()
        {
            if (allowedViews != null)
            {
                allowedViews.Clear();
            }

            if (this.navigationArrows != null)
            {
                this.Remove(this.navigationArrows);
                if (this.navigationArrows.Handler != null && this.navigationArrows.Handler.PlatformView != null)
                {
                    this.navigationArrows.Handler.DisconnectHandler();
                }

                this.navigationArrows.Dispose();
            }

            if (this.headerPopUpView != null)
            {
                this.Remove(headerPopUpView);
                if (this.headerPopUpView.Handler != null && this.headerPopUpView.Handler.PlatformView != null)
                {
                    this.headerPopUpView.Handler.DisconnectHandler();
                }

                this.headerPopUpView.Dispose();
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Lays out the built-in bar left to right (mirrored in RTL): arrows at the start after a
        /// leading padding, then the text layout, then the allowed-views area filling the rest.
        /// Example with width 400, arrows and allowed views shown and padding p: text layout width
        /// = 400 - 70 - 35 - p - 35 = 260 - p.
        /// </summary>
        protected override Size ArrangeContent(Rect bounds)
        {
            var headerTextLayoutWidth = bounds.Width;
            var fixedViewWdith = 35.0;
            double navigationArrowWidth = 0.0;
            double headerArrowBeforePadding = 0.0;
            if (this.ShowNavigationArrows)
            {
                // The arrow block is two 35-unit buttons; a further 35 is reserved in the text
                // width when arrows are shown.
                navigationArrowWidth = 2 * fixedViewWdith;
                headerTextLayoutWidth -= navigationArrowWidth;
                headerTextLayoutWidth -= fixedViewWdith;
                headerArrowBeforePadding = SchedulerViewHelper.GetHeaderArrowBeforePadding();
                headerTextLayoutWidth -= headerArrowBeforePadding;
            }

            if (allowedViews != null && allowedViews.Count > 0)
            {
                headerTextLayoutWidth -= fixedViewWdith;
            }

            var isRTL = this.headerInfo.IsRTLLayout;
            double x;
            double verticalPadding = GetVerticalPadding();
            // Arrows and allowed views are vertically inset by half of the extra header height
            // each side; the text layout keeps the full height.
            double height = bounds.Height - verticalPadding;
            verticalPadding = verticalPadding / 2;
            foreach (var header in this.Children)
            {
                // In template mode the single template view gets the whole bounds.
                if (this.headerInfo.HeaderView.HeaderTemplate != null)
                {
                    header.Arrange(new Rect(bounds.Left, bounds.Top, bounds.Width, bounds.Height));
                    continue;
                }

                if (header == navigationArrows && this.ShowNavigationArrows)
                {
                    // In RTL the arrows sit at the right edge, inset by the leading padding; in
                    // LTR they start at that padding.
                    x = isRTL ? bounds.Width - navigationArrowWidth - headerArrowBeforePadding : headerArrowBeforePadding;
                    header.Arrange(new Rect(x, verticalPadding, navigationArrowWidth, height));
                }
                else if (header == headerTextLayout)
                {
                    x = isRTL ? bounds.Width - navigationArrowWidth - headerTextLayoutWidth - headerArrowBeforePadding : navigationArrowWidth + headerArrowBeforePadding;
                    header.Arrange(new Rect(x, 0, headerTextLayoutWidth, bounds.Height));
                }
                else if (header == headerAllowedResponsiveView)
                {
                    // The allowed-views area starts after the reserved maximum text width rather
                    // than the actual text width, so it does not move as the header text changes
                    // from month to month.
                    double weekNumberWidth = weekNumberView == null ? 0 : GetMaximumWeekNumberWidth(headerTextLayoutWidth);
                    x = isRTL ? 0 : navigationArrowWidth + maximumHeaderTextWidth + weekNumberWidth + headerArrowBeforePadding;
                    // The 28-high views button is centered within the inset height, and its width
                    // is whatever remains of the bar after the arrows, reserved text and week
                    // number.
                    header.Arrange(new Rect(x, verticalPadding + (height - GetAllowedViewsButtonHeight()) / 2, bounds.Width - (navigationArrowWidth + maximumHeaderTextWidth + weekNumberWidth + headerArrowBeforePadding), GetAllowedViewsButtonHeight()));
                }
            }

            return bounds.Size;
        }

        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            base.OnDraw(canvas, dirtyRect);
            canvas.SaveState();
            canvas.StrokeSize = 1;
            canvas.StrokeColor = SchedulerViewHelper.BrushToColorConverter(this.headerInfo.CellBorderBrush);
            // Draws a 1-unit separator along the bottom edge in the cell border color.
            canvas.DrawLine(dirtyRect.X, dirtyRect.Height - 1, dirtyRect.Width, dirtyRect.Height - 1);
        }

        /// <summary>
        /// Non-finite constraints are treated as 0, and the returned size is always the constraint
        /// size, so the parent must give the header a definite size.
        /// </summary>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            var constraintWidth = double.IsFinite(widthConstraint) ? widthConstraint : 0;
            var constraintHeight = double.IsFinite(heightConstraint) ? heightConstraint : 0;

            var width = constraintWidth;
            var height = constraintHeight;

            double verticalPadding = GetVerticalPadding();
            double remainingHeight = height - verticalPadding;
            var fixedViewWdith = 35.0;
            if (headerInfo.HeaderView.HeaderTemplate != null)
            {
                if (this.Children.Count > 0)
                {
                    ((View)this.Children[0]).Measure(constraintWidth, constraintHeight);
                }
            }
            else
            {
                double headerArrowBeforePadding = 0.0;
                // Widths taken off here mirror those in ArrangeContent so the text and week number
                // are measured against the same space they are later arranged into.
                if (this.ShowNavigationArrows)
                {
                    if (this.navigationArrows != null)
                    {
                        double arrowsWidth = 2 * fixedViewWdith;
                        width -= arrowsWidth;
                        navigationArrows.Measure(arrowsWidth, remainingHeight);
                    }

                    headerArrowBeforePadding = SchedulerViewHelper.GetHeaderArrowBeforePadding();
                    width -= headerArrowBeforePadding;
                    width -= fixedViewWdith;
                }

                // Only measure subtracts the drop-arrow padding; the arranged text layout is not
                // reduced by it.
                if (CanShowDatePickerButton())
                {
                    width -= SchedulerViewHelper.GetHeaderTextAndDropArrowPadding();
                }

                if (allowedViews != null && allowedViews.Count > 0)
                {
                    width -= fixedViewWdith;
                }

                MeasureHeaderTextLayout(width, height);
                // The allowed-views area is measured with the width left after arrows, reserved
                // text width and the capped week number, and a fixed height of 28.
                var weekNumberWidth = weekNumberView == null ? 0 : GetMaximumWeekNumberWidth(width);
                var navigationArrowWidth = ShowNavigationArrows ? 2 * fixedViewWdith : 0;
                headerAllowedResponsiveView?.Measure(constraintWidth - (navigationArrowWidth + maximumHeaderTextWidth + weekNumberWidth + headerArrowBeforePadding), GetAllowedViewsButtonHeight());
            }

            return new Size(constraintWidth, constraintHeight);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Any size change closes the open calendar pop-up.
            this.headerInfo.CloseCalendarView();
        }

        /// <summary>
        /// The week number appears only when enabled and the view shows a single day span (per the
        /// helper) or is a timeline view other than TimelineMonth.
        /// </summary>
        private bool CanShowWeekNumber()
        {
            return headerInfo.ShowWeekNumber && (SchedulerViewHelper.IsSingleNumberOfDay(headerInfo.View, headerInfo.DaysViewNumberOfVisibleDays)
                                               || (SchedulerViewHelper.IsTimelineView(headerInfo.View) && headerInfo.View != SchedulerView.TimelineMonth));
        }

        /// <summary>
        /// The picker is offered only when enabled and the scheduler's calendar type name parses as
        /// a CalendarIdentifier member; other calendar types fall back to the plain label.
        /// </summary>
        private bool CanShowDatePickerButton()
        {
            return headerInfo.ShowDatePickerButton && Enum.TryParse(this.headerInfo.CalendarType.ToString(), out CalendarIdentifier calendarType);
        }

        /// <summary>
        /// A six-week month grid begins in the previous month, so the middle visible date (index 21
        /// of 42) is used to name the month shown; the last visible date feeds range formats.
        /// </summary>
        private string GetHeaderText()
        {
            var dateTime = headerInfo.VisibleDates[0];
            if (headerInfo.View == SchedulerView.Month && headerInfo.NumberOfVisibleWeeks == 6)
            {
                dateTime = headerInfo.VisibleDates[headerInfo.VisibleDates.Count / 2];
            }

            var endDate = headerInfo.VisibleDates[headerInfo.VisibleDates.Count - 1];
            return GetTextFormat(dateTime, endDate);
        }

        /// <summary>
        /// Uses the same date choice as GetHeaderText so the picker opens on the month the header
        /// names.
        /// </summary>
        private DateTime GetHeaderDisplayDateTime()
        {
            var dateTime = headerInfo.VisibleDates[0];
            if (headerInfo.View == SchedulerView.Month && headerInfo.NumberOfVisibleWeeks == 6)
            {
                dateTime = headerInfo.VisibleDates[headerInfo.VisibleDates.Count / 2];
            }

            return dateTime;
        }

        /// <summary>
        /// A non-empty custom TextFormat replaces every default format, including both ends of a
        /// range. Month: six weeks or a single month show the start month and year; a span across
        /// two months shows the start as abbreviated month, then " - ", then the end as abbreviated
        /// month and year. Timeline single-date views and TimelineMonth show month and year;
        /// multi-day timelines show a start-to-end range. All other views show month and year of
        /// the start date.
        /// </summary>
        private string GetTextFormat(DateTime startdate, DateTime endDate)
        {
            var view = headerInfo.View;
            var viewDateFormat = headerInfo.HeaderView.TextFormat;
            var isEmptyFormat = string.IsNullOrEmpty(viewDateFormat);
            var uiCultureInfo = SchedulerViewHelper.GetCurrentUICultureInfo(headerInfo.CalendarType);
            var numberOfWeeks = headerInfo.NumberOfVisibleWeeks;
            if (view == SchedulerView.Month)
            {
                var dateFormat = isEmptyFormat ? "MMMM yyyy" : viewDateFormat;
                if (numberOfWeeks == 6)
                {
                    return startdate.ToString(dateFormat, uiCultureInfo);
                }
                else if (numberOfWeeks != 6)
                {
                    if (startdate.Month == endDate.Month)
                    {
                        return startdate.ToString(dateFormat, uiCultureInfo);
                    }
                    else
                    {
                        dateFormat = isEmptyFormat ? "MMM" : viewDateFormat;
                        var endDateFormat = isEmptyFormat ? "MMM yyyy" : viewDateFormat;
                        return startdate.ToString(dateFormat, uiCultureInfo) + " - " + endDate.ToString(endDateFormat, uiCultureInfo);
                    }
                }
            }

            if (SchedulerViewHelper.IsTimelineView(view))
            {
                var dateFormat = string.Empty;
                if (view == SchedulerView.TimelineDay && headerInfo.TimelineViewNumberOfVisibleDays <= 1
                    || view == SchedulerView.TimelineMonth
                    || (view == SchedulerView.TimelineWeek || view == SchedulerView.TimelineWorkWeek) && headerInfo.TimelineViewNumberOfVisibleDays == 1)
                {
                    dateFormat = isEmptyFormat ? "MMMM yyyy" : viewDateFormat;
                    return startdate.ToString(dateFormat, uiCultureInfo);
                }
                else
                {
                    var headerFormat = string.Empty;
                    // On desktop and tablet, range starts always include day and month.
                    if (DeviceInfo.Idiom == DeviceIdiom.Desktop || DeviceInfo.Idiom == DeviceIdiom.Tablet)
                    {
                        headerFormat = "d MMM";
                    }
                    else
                    {
                        // On phones the start shrinks to the day alone when week number, arrows
                        // and today button all compete for space, or for a non-default calendar;
                        // "%d" is the custom day-of-month specifier rather than the standard
                        // short-date pattern.
                        if (headerInfo.ShowWeekNumber && ShowNavigationArrows && headerInfo.ShowTodayButton || !SchedulerViewHelper.IsDefaultCalendar(headerInfo.CalendarType))
                        {
                            headerFormat = "%d";
                        }
                        else
                        {
                            headerFormat = "d MMM";
                        }
                    }

                    dateFormat = isEmptyFormat ? headerFormat : viewDateFormat;
                    // On iOS and Android, with all three controls shown and a custom format, only
                    // the start date is shown to save space.
                    if (DeviceInfo.Platform == DevicePlatform.iOS || DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        if (headerInfo.ShowWeekNumber && ShowNavigationArrows && headerInfo.ShowTodayButton && !isEmptyFormat)
                        {
                            return startdate.ToString(dateFormat, uiCultureInfo);
                        }
                    }

                    var endDateFormat = isEmptyFormat ? "d MMM yyyy" : viewDateFormat;
                    return startdate.ToString(dateFormat, uiCultureInfo) + " - " + endDate.ToString(endDateFormat, uiCultureInfo);
                }
            }

            string longDateFormat = isEmptyFormat ? "MMMM yyyy" : viewDateFormat;
            return startdate.ToString(longDateFormat, uiCultureInfo);
        }

        /// <summary>
        /// Extra header height beyond the title height, which is font size plus 16 capped at the
        /// header height. Example: font 16, height 50 gives title 32 and padding 18; height 20
        /// gives padding 0.
        /// </summary>
        private double GetVerticalPadding()
        {
            double titleHeight = this.headerInfo.HeaderView.TextStyle.FontSize + 16;
            titleHeight = this.headerInfo.HeaderView.Height > titleHeight ? titleHeight : this.headerInfo.HeaderView.Height;
            return this.headerInfo.HeaderView.Height - titleHeight;
        }

        private int GetAllowedViewsButtonHeight()
        {
            return 28;
        }

        /// <summary>
        /// A quarter of the available width, capped at 75: 200 gives 50, 400 gives 75.
        /// </summary>
        private double GetMaximumWeekNumberWidth(double headerTextLayoutWidth)
        {
            return headerTextLayoutWidth / 4 < 75 ? headerTextLayoutWidth / 4 : 75;
        }

        /// <summary>
        /// The chip is a transparent-stroke rounded border filled with the view's week-number
        /// background; its inner icon view draws the week text and trims it through
        /// TrimWeekNumberText when space is short.
        /// </summary>
        private void AddWeekNumberViews()
        {
            this.weekNumberBorder = new Border();
            this.weekNumberBorder.Stroke = Brush.Transparent;
            this.weekNumberBorder.StrokeThickness = 1;
            this.weekNumberBorder.Background = SchedulerViewHelper.GetWeekNumberBackground(this.headerInfo.View, this.headerInfo.WeekNumberStyle);
            this.weekNumberBorder.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle() { CornerRadius = 4 };
            this.weekNumberBorder.HorizontalOptions = LayoutOptions.Center;
            this.weekNumberBorder.VerticalOptions = LayoutOptions.Fill;
            this.weekNumberBorder.Margin = new Thickness(5, 15);
            var borderColor = SchedulerViewHelper.BrushToColorConverter(this.headerInfo.CellBorderBrush);
            var todayHighlightColor = SchedulerViewHelper.BrushToColorConverter(this.headerInfo.TodayHighlightBrush);
            var weekNumberTextStyle = new SchedulerTextStyle
            {
                TextColor = this.headerInfo.WeekNumberStyle.TextStyle.TextColor,
                FontSize = SchedulerViewHelper.GetWeekNumberFontSize(
                           this.headerInfo.WeekNumberStyle,
                           this.headerInfo.View,
                           this.headerInfo.DaysViewNumberOfVisibleDays),
                FontAttributes = this.headerInfo.WeekNumberStyle.TextStyle.FontAttributes,
                FontFamily = this.headerInfo.WeekNumberStyle.TextStyle.FontFamily
            };
            var weekText = SchedulerViewHelper.GetHeaderWeekNumberText(this.headerInfo);
            // The semantics node carries the week text for accessibility and is not itself
            // touchable; SetWeekNumberViewSize keeps it in step with the text.
            SemanticsNode node = new SemanticsNode { Id = 0, Text = weekText, IsTouchEnabled = false };
            this.weekNumberView = new SfIconView(
                SfIcon.WeekNumber,
                weekNumberTextStyle,
                weekText,
                borderColor,
                todayHighlightColor,
                false,
                headerInfo.IsRTLLayout,
                TrimWeekNumberText,
                false,
                node);
            weekNumberBorder.Content = weekNumberView;
            if (this.headerTextLayout != null)
            {
                this.headerTextLayout.Add(weekNumberBorder);
            }
        }

        private string TrimWeekNumberText(double weekNumberViewWidth, string text)
        {
            return SchedulerViewHelper.TrimWeekNumberText(weekNumberViewWidth, text, headerInfo);
        }

        private void AddResponsiveUI()
        {
            headerAllowedResponsiveView = new HeaderAllowedViews(this.headerInfo);
            this.Add(headerAllowedResponsiveView);
        }

        /// <summary>
        /// Computes where the leading content ends (arrows, text and the week-number chip with its
        /// end margin) from the last laid-out sizes; IsTapWithinWeekNumber treats this as the
        /// chip's trailing edge.
        /// </summary>
        private double CalculateTotalWidth()
        {
            double width = 0;
            double headerArrowBeforePadding = SchedulerViewHelper.GetHeaderArrowBeforePadding();
            double totalWidth = 0;

            if (this.weekNumberBorder != null)
            {
                // In RTL the chip's left margin lies toward the outer end, in LTR its right margin
                // does.
                double margin = this.headerInfo.IsRTLLayout ? this.weekNumberBorder.Margin.Left : this.weekNumberBorder.Margin.Right;
                width = this.weekNumberBorder.Bounds.Width;
                totalWidth += width + margin;
            }

            if (this.ShowNavigationArrows)
            {
                totalWidth += this.navigationArrows.Width + headerArrowBeforePadding;
            }

            if (!CanShowDatePickerButton())
            {
                if (this.headerTextLabel != null)
                {
                    totalWidth += this.headerTextLabel.Width;
                }
            }
            else
            {
                if (this.headerPopUpView != null)
                {
                    totalWidth += this.headerPopUpView.HeaderLabelViewWidth();
                }
            }

            return totalWidth;
        }

        /// <summary>
        /// The chip is assumed to end at totalWidth from the start edge and to be vertically
        /// centered. Example LTR: totalWidth 250 and weekWidth 40 give x from 210 to 250; in RTL x
        /// starts at Width minus totalWidth.
        /// </summary>
        private bool IsTapWithinWeekNumber(double tapX, double tapY, double totalWidth, double weekWidth, double weekHeight)
        {
            var isRTL = headerInfo.IsRTLLayout;
            double x;
            var y = (this.Height - weekHeight) / 2;

            if (isRTL)
            {
                x = this.Width - totalWidth;
            }
            else
            {
                x = totalWidth - weekWidth;
            }

            return tapX >= x && tapX <= x + weekWidth && tapY >= y && tapY <= weekHeight + y;
        }

        private void HandleTapEvent(TapEventArgs e, double totalWidth, double weekWidth, double weekHeight)
        {
            // A zero header height skips the week-number hit test so every tap is reported on the
            // header.
            if (CanShowWeekNumber() && this.headerInfo.HeaderView.Height > 0 && IsTapWithinWeekNumber(e.TapPoint.X, e.TapPoint.Y, totalWidth, weekWidth, weekHeight))
            {
                var date = SchedulerDateTimeHelper.GetWeekStartDate(headerInfo.VisibleDates);
                var weeknumber = SchedulerViewHelper.GetWeekNumber(this.headerInfo.CalendarType, date, this.headerInfo.FirstDayOfWeek);
                OnInteractionEvent(true, true, e.TapCount, weeknumber);
            }
            else
            {
                OnInteractionEvent(true, false, e.TapCount);
            }
        }

        /// <summary>
        /// Refreshes background and text style of the existing chip; its text and size are
        /// refreshed in SetWeekNumberViewSize during measure.
        /// </summary>
        private void UpdateWeekNumberStyle()
        {
            if (this.weekNumberBorder != null)
            {
                this.weekNumberBorder.Background = SchedulerViewHelper.GetWeekNumberBackground(this.headerInfo.View, this.headerInfo.WeekNumberStyle);
            }

            if (this.weekNumberView != null)
            {
                var styling = new SchedulerTextStyle
                {
                    TextColor = this.headerInfo.WeekNumberStyle.TextStyle.TextColor,
                    FontSize = SchedulerViewHelper.GetWeekNumberFontSize(
                           this.headerInfo.WeekNumberStyle,
                           this.headerInfo.View,
                           this.headerInfo.DaysViewNumberOfVisibleDays),
                    FontAttributes = this.headerInfo.WeekNumberStyle.TextStyle.FontAttributes,
                    FontFamily = this.headerInfo.WeekNumberStyle.TextStyle.FontFamily
                };
                this.weekNumberView.UpdateStyle(styling);
            }
        }

        /// <summary>
        /// Skipped when there is no positive space; otherwise the week number is measured first at
        /// its capped width, and the text gets what remains.
        /// </summary>
        private void MeasureHeaderTextLayout(double headerTextLayoutWidth, double headerTextHeight)
        {
            if (headerTextLayoutWidth <= 0 || headerTextHeight <= 0)
            {
                return;
            }

            var width = headerTextLayoutWidth;
            if (this.weekNumberBorder != null)
            {
                double maximumWeekNumberWidth = GetMaximumWeekNumberWidth(headerTextLayoutWidth);
                this.headerTextLayout?.Children.FirstOrDefault(c => c == this.weekNumberBorder)?.Measure(maximumWeekNumberWidth, headerTextHeight);
                SetWeekNumberViewSize(maximumWeekNumberWidth);
                width -= maximumWeekNumberWidth;
            }

            if (this.headerTextLayout != null)
            {
                if (this.headerPopUpView != null)
                {
                    // The pop-up and its inner label are measured separately so
                    // HeaderLabelViewWidth reflects the current text.
                    this.headerPopUpView.Measure(width, headerTextHeight, MeasureFlags.None);
                    this.headerPopUpView.MeasureHeaderTextLabel(width, headerTextHeight);
                }
                else if (this.headerTextLabel != null)
                {
                    this.headerTextLabel.Measure(width, headerTextHeight, MeasureFlags.None);
                }

                this.headerTextLayout.Measure(headerTextLayoutWidth, headerTextHeight, MeasureFlags.None);
            }
        }

        /// <summary>
        /// Trims the week text to fit the given width minus 12 units of horizontal padding, then
        /// sizes the view to the measured text plus 12 wide and plus 6 high.
        /// </summary>
        private void SetWeekNumberViewSize(double weekNumberWidth)
        {
            if (this.weekNumberView == null)
            {
                return;
            }

            var padding = 12;
            var weekNumberText = SchedulerViewHelper.GetHeaderWeekNumberText(this.headerInfo);
            weekNumberText = SchedulerViewHelper.TrimWeekNumberText(weekNumberWidth - padding, weekNumberText, this.headerInfo);
            var weekNumberFontSize = SchedulerViewHelper.GetWeekNumberFontSize(
                                       this.headerInfo.WeekNumberStyle,
                                       this.headerInfo.View,
                                       this.headerInfo.DaysViewNumberOfVisibleDays);
            var textSize = weekNumberText.Measure(
                                    weekNumberFontSize,
                                    headerInfo.WeekNumberStyle.TextStyle.FontAttributes,
                                    headerInfo.WeekNumberStyle.TextStyle.FontFamily);

            weekNumberView.Text = weekNumberText;
            weekNumberView.UpdateSemantics(weekNumberText);
            weekNumberView.WidthRequest = textSize.Width + padding;
            weekNumberView.HeightRequest = textSize.Height + 6;
        }

        /// <summary>
        /// For a six-week month the reported date is the first of the month named in the header. A
        /// tap count of 1 raises the tapped callback, 2 the double-tapped callback, and any other
        /// count raises nothing; non-tap calls raise the long-pressed callback. weeknumber stays -1
        /// unless the chip was hit.
        /// </summary>
        private void OnInteractionEvent(bool isTapped, bool isWeekNumber, int tapCount = 1, int weeknumber = -1)
        {
            var date = this.headerInfo.VisibleDates[0];
            if (headerInfo.View == SchedulerView.Month && headerInfo.NumberOfVisibleWeeks == 6)
            {
                date = headerInfo.VisibleDates[headerInfo.VisibleDates.Count / 2];
                date = new DateTime(date.Year, date.Month, 1);
            }

            if (isTapped)
            {
                if (tapCount == 1)
                {
                    headerInfo.OnTappedCallBack(
                        new SchedulerTappedEventArgs()
                        {
                            Date = date,
                            Element = isWeekNumber ? SchedulerElement.WeekNumber : SchedulerElement.Header,
                            WeekNumber = weeknumber
                        }, false);
                }
                else if (tapCount == 2)
                {
                    headerInfo.OnDoubleTappedCallBack(
                        new SchedulerDoubleTappedEventArgs()
                        {
                            Date = date,
                            Element = isWeekNumber ? SchedulerElement.WeekNumber : SchedulerElement.Header,
                            WeekNumber = weeknumber
                        });
                }
            }
            else
            {
                headerInfo.OnLongPressedCallBack(
                    new SchedulerLongPressedEventArgs()
                    {
                        Date = date,
                        Element = isWeekNumber ? SchedulerElement.WeekNumber : SchedulerElement.Header,
                        WeekNumber = weeknumber
                    });
            }
        }

        /// <summary>
        /// A DataTemplateSelector is resolved against the current header details, so the chosen
        /// template can depend on dates, view and week number.
        /// </summary>
        private void CreateHeaderTemplateView()
        {
            var dataTemplate = headerInfo.HeaderView.HeaderTemplate;
            var bindingContext = GetHeaderDetails();
            if (dataTemplate is DataTemplateSelector selector)
            {
                dataTemplate = selector.SelectTemplate(bindingContext, headerInfo.HeaderView);
            }

            var templateView = SchedulerViewHelper.CreateTemplateView(dataTemplate, bindingContext, headerInfo.IsRTLLayout);
            this.Add(templateView);
        }

        /// <summary>
        /// With a selector the template view is rebuilt because the selected template may change
        /// with the new dates; a plain template only gets a new binding context.
        /// </summary>
        private void UpdateHeaderTemplateView()
        {
            if (this.Children.Count == 0 || headerInfo.VisibleDates.Count == 0)
            {
                return;
            }

            if (headerInfo.HeaderView.HeaderTemplate is DataTemplateSelector)
            {
                this.Children.Clear();
                CreateHeaderTemplateView();
            }
            else
            {
                ((View)this.Children[0]).BindingContext = GetHeaderDetails();
            }
        }

        /// <summary>
        /// For Month the start and end come from the dates of the current month only, leaving out
        /// leading and trailing days of adjacent months; other views use the first and last visible
        /// dates.
        /// </summary>
        private SchedulerHeaderDetails GetHeaderDetails()
        {
            var visibleDates = this.headerInfo.VisibleDates;
            var weekStartDate = SchedulerDateTimeHelper.GetWeekStartDate(visibleDates);
            var weekNumber = SchedulerViewHelper.GetWeekNumber(headerInfo.CalendarType, weekStartDate, headerInfo.FirstDayOfWeek);
            var headerDetails = new SchedulerHeaderDetails();
            if (headerInfo.View == SchedulerView.Month)
            {
                var dates = SchedulerDateTimeHelper.GetCurrentMonthDates(visibleDates);
                headerDetails.StartDate = dates[0];
                headerDetails.EndDate = dates[dates.Count - 1];
            }
            else
            {
                headerDetails.StartDate = visibleDates[0];
                headerDetails.EndDate = visibleDates[visibleDates.Count - 1];
            }

            headerDetails.Text = GetHeaderText();
            headerDetails.WeekNumber = weekNumber;
            headerDetails.AllowedViews = this.headerInfo.AllowedViews;
            return headerDetails;
        }

        /// <summary>
        /// Runs measure and arrange on this view directly with its current size instead of waiting
        /// for a parent layout pass, so child positions update immediately.
        /// </summary>
        private void InvalidateMeasureContent()
        {
            this.MeasureContent(this.Width, this.Height);
            this.ArrangeContent(new Rect(0, 0, this.Width, this.Height));
        }
    }
}
