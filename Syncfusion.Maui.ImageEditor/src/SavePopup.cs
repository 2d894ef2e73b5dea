/*
 * Shows a bottom-centered toast: a rounded border holding a localized success label and a close
 * icon button, laid out in an 80/20 star grid. ShowPopup fades it in over 250 ms, then a
 * background timer waits 3 seconds and fades it out, hiding it once that animation finishes;
 * clicking the close icon runs the same fade-out early. Background and text colors are bindable,
 * seeded from theme dynamic resources with fallback defaults, and their change handlers copy the
 * new colors onto the border, label and icon.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Color = Microsoft.Maui.Graphics.Color;
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.ImageEditor
{
    internal class SavePopup : Border
    {
        #region Fields & Properties

        /// <summary>
        /// Two-column row: label in column 0, close button in column 1; it becomes the border's
        /// Content in SetPopupProperties.
        /// </summary>
        private Grid savePopupLayout;
        private Label? saveLabel;
        private SfIconView? cancelIconView;

        /// <summary>
        /// defaultValueCreator supplies the color used until a dynamic resource provides one.
        /// </summary>
        internal static readonly BindableProperty PopupBackgroundProperty =
            BindableProperty.Create(
                nameof(PopupBackground),
                typeof(Color),
                typeof(SavePopup),
                default(Color?),
                propertyChanged: OnBackgroundChanged,
                defaultValueCreator: bindable => Color.FromRgba("#313033"));

        internal static readonly BindableProperty PopupTextColorProperty =
            BindableProperty.Create(
                nameof(PopupTextColor),
                typeof(Color),
                typeof(SavePopup),
                default(Color?),
                propertyChanged: OnTextColorChanged,
                defaultValueCreator: bindable => Color.FromRgba("#F4EFF4"));

        internal Color PopupBackground
        {
            get => (Color)GetValue(PopupBackgroundProperty);
            set => SetValue(PopupBackgroundProperty, value);
        }

        internal Color PopupTextColor
        {
            get => (Color)GetValue(PopupTextColorProperty);
            set => SetValue(PopupTextColorProperty, value);
        }

        #endregion

        #region Constructor

        public SavePopup()
        {
            savePopupLayout = new Grid();
            // Runs before the label and icon exist, so any color change it triggers finds them
            // null and is skipped; the initializers then read the current colors directly.
            this.SetDynamicResources();
            this.InitializePopupLayout();
            this.InitializeSaveLabel();
            this.InitializeCancelIcon();
            // Must run last: it assigns the filled grid as Content and leaves the popup hidden.
            this.SetPopupProperties();
        }

        #endregion

        #region Internal Methods

        internal void ShowPopup()
        {
            // Opacity is zeroed before the popup becomes visible so it does not flash at full
            // opacity before the fade starts.
            this.Opacity = 0;
            this.IsVisible = true;
            // Steps opacity from 0 to 1 every 16 ms over 250 ms; on finish, AbortAnimation clears
            // any ShowPopup or CancelPopup animation still running.
            this.Animate("ShowPopup", (value) => this.UpdateOpacity(value), 0, 1, 16, 250, Easing.Linear, this.AbortAnimation);
            // Not awaited: ShowPopup returns at once while the 3-second hide timer runs.
            this.HidePopupAsync();
        }

        #endregion

        #region Private Methods

        private static void OnBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SavePopup popup)
            {
                // Border.Background is a Brush, so the Color converts implicitly.
                popup.Background = popup.PopupBackground;
            }
        }

        private static void OnTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SavePopup popup && popup.saveLabel != null && popup.cancelIconView != null)
            {
                popup.saveLabel.TextColor = popup.PopupTextColor;
                popup.cancelIconView.BorderColor = popup.PopupTextColor;
                popup.cancelIconView.HighlightColor = popup.PopupTextColor;
                // TextStyle can be null, so the glyph color is set only when one exists.
                if (popup.cancelIconView.TextStyle != null)
                    popup.cancelIconView.TextStyle.TextColor = popup.PopupTextColor;
            }
        }

        private void InitializePopupLayout()
        {
            // Star weights 80 and 20 split the width 4:1, e.g. 240 and 60 units of a 300-unit row.
            savePopupLayout.ColumnDefinitions = new ColumnDefinitionCollection()
            {
                new ColumnDefinition() { Width = new GridLength(80, GridUnitType.Star) },
                new ColumnDefinition() { Width = new GridLength(20, GridUnitType.Star) }
            };
            savePopupLayout.VerticalOptions = LayoutOptions.End;
            savePopupLayout.HorizontalOptions = LayoutOptions.Center;
        }

        private void InitializeSaveLabel()
        {
            saveLabel = new Label();
            saveLabel.Text = SfImageEditorResources.GetLocalizedString("Image saved successfully");
            saveLabel.FontSize = 16;
            saveLabel.VerticalOptions = LayoutOptions.Center;
            saveLabel.TextColor = this.PopupTextColor;
            saveLabel.Padding = new Thickness(10, 0);
            saveLabel.HorizontalOptions = LayoutOptions.Start;
            savePopupLayout.Add(saveLabel, 0);
        }

        private void InitializeCancelIcon()
        {
            TextStyle textStyle = new ()
            {
                TextColor = this.PopupTextColor
            };
            cancelIconView = new (SfIcon.Close, textStyle: textStyle, backgroundColor: PopupTextColor, borderColor: PopupTextColor, addDefaultSemantics: false);
            SfIconButton cancelIcon = new (cancelIconView, true, true, true);
            cancelIcon.WidthRequest = 40;
            cancelIcon.HeightRequest = 40;
            cancelIcon.Clicked += this.OnCancelIconClicked;
            savePopupLayout.Add(cancelIcon, 1);
        }

        private void SetPopupProperties()
        {
            this.StrokeShape = new RoundRectangle
            {
                CornerRadius = new CornerRadius(4, 4, 4, 4)
            };
            // Starts hidden until ShowPopup makes it visible.
            this.IsVisible = false;
            Content = savePopupLayout;
            this.Background = this.PopupBackground;
            // A 10-unit bottom margin keeps the popup off the bottom edge.
            this.Margin = new Thickness(0d, 0, 0, 10);
            this.HorizontalOptions = LayoutOptions.Center;
            this.VerticalOptions = LayoutOptions.End;
            this.MaximumWidthRequest = 300;
        }

        /// <summary>
        /// The clicked string argument is ignored; the button just starts the fade-out.
        /// </summary>
        private void OnCancelIconClicked(string obj)
        {
            this.HidePopup();
        }

        private async void HidePopupAsync()
        {
            // Counted from the start of the fade-in, so the popup stays fully opaque for about
            // 2.75 seconds.
            await Task.Delay(3000);
            this.HidePopup();
        }

        private void HidePopup()
        {
            // IsVisible is cleared in the finished callback, once the fade has run, so the popup
            // stays drawn while it fades.
            this.Animate("CancelPopup", (value) => this.UpdateOpacity(value), 1, 0, 16, 250, Easing.Linear, (value, isCompleted) =>
            {
                this.IsVisible = false;
                AbortAnimation(value, isCompleted);
            });
        }

        private void UpdateOpacity(double value)
        {
            this.Opacity = value;
        }

        /// <summary>
        /// Finished callback for both animations: aborts whichever named animation is still
        /// registered as running.
        /// </summary>
        private void AbortAnimation(double value, bool isCompleted)
        {
            if (this.AnimationIsRunning("ShowPopup"))
            {
                this.AbortAnimation("ShowPopup");
            }

            if (this.AnimationIsRunning("CancelPopup"))
            {
                this.AbortAnimation("CancelPopup");
            }
        }

        private void SetDynamicResources()
        {
            // Theme resource keys; if a key is absent, the bindable default color stays in effect.
            this.SetDynamicResource(PopupBackgroundProperty, "SfImageEditorNormalSavePopupBackground");
            this.SetDynamicResource(PopupTextColorProperty, "SfImageEditorNormalSavePopupTextColor");
        }

        #endregion
    }
}
