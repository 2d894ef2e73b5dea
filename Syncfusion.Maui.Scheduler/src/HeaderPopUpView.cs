using Syncfusion.Maui.Core;
using Syncfusion.Maui.Graphics.Internals;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The header text with the date picker button. The picker (a calendar pop-up) is part 2's work; here the
/// view holds the header text, its style and width.
/// </summary>
internal class HeaderPopUpView : ContentView
{
    private readonly IHeader headerInfo;
    private Label? headerLabel;

    /// <summary>
    /// Initializes a new instance of the <see cref="HeaderPopUpView"/> class.
    /// </summary>
    internal HeaderPopUpView(IHeader headerInfo)
    {
        this.headerInfo = headerInfo;
        // The label sits inside the icon button, so the whole header text is the button's hover,
        // press and focus target.
        this.headerLabel = new Label() { VerticalTextAlignment = TextAlignment.Center, MaxLines = 1 };
        this.Content = new SfIconButton(this.headerLabel);
        // The header text style is applied now so the label never shows default fonts before the
        // first setting change.
        this.UpdateStyle();
    }

    /// <summary>
    /// Shows the header text.
    /// </summary>
    internal void UpdateHeaderText(string text)
    {
        // The label is null after ClearHeaderPopUpView; text set after that is dropped.
        if (this.headerLabel != null)
        {
            this.headerLabel.Text = text;
        }
    }

    /// <summary>
    /// Gets the width the header text takes.
    /// </summary>
    internal double HeaderLabelViewWidth()
    {
        var style = this.headerInfo.HeaderView.TextStyle;
        // This measures with the header text style, not the label's own font. After a clear it
        // measures the empty string.
        return (this.headerLabel?.Text ?? string.Empty).Measure((float)style.FontSize, style.FontAttributes, style.FontFamily).Width;
    }

    /// <summary>
    /// Measures the header text in the space.
    /// </summary>
    internal void MeasureHeaderTextLabel(double width, double height)
    {
        this.headerLabel?.Measure(width, height);
    }

    /// <summary>
    /// Takes the header's text style.
    /// </summary>
    internal void UpdateStyle()
    {
        if (this.headerLabel == null)
        {
            return;
        }

        var style = this.headerInfo.HeaderView.TextStyle;
        this.headerLabel.TextColor = style.TextColor;
        this.headerLabel.FontSize = style.FontSize;
        this.headerLabel.FontAttributes = style.FontAttributes;
        this.headerLabel.FontFamily = style.FontFamily;
    }

    /// <summary>
    /// Sets the background of the button (hover or press).
    /// </summary>
    internal void UpdatePopUpViewBackground(Color backgroundColor)
    {
        this.Background = backgroundColor;
    }

    /// <summary>
    /// Updates the pop-up after a setting change.
    /// </summary>
    internal void UpdatePopUpView()
    {
        this.UpdateStyle();
    }

    /// <summary>
    /// Disables the button while the scheduler is busy.
    /// </summary>
    internal void UpdateHeaderPopUpViewInteraction(bool showBusyIndicator)
    {
        // While the busy indicator shows, the button is disabled. GetNextFocusableButton then
        // skips it.
        this.IsEnabled = !showBusyIndicator;
    }

    /// <summary>
    /// Gets the next focusable button: the date picker button when focus comes from elsewhere.
    /// </summary>
    internal SfIconButton? GetNextFocusableButton(SfIconButton currentButton, bool isPrevious)
    {
        // The view holds one button, so the direction does not change the result. It returns null
        // when that button already has focus or is disabled.
        return this.Content is SfIconButton button && button != currentButton && button.IsEnabled ? button : null;
    }

    /// <summary>
    /// Removes the header text.
    /// </summary>
    internal void ClearHeaderPopUpView()
    {
        // After this, text, style and measure calls do nothing. The view is not rebuilt.
        this.Content = null;
        this.headerLabel = null;
    }

    /// <summary>
    /// Lets go of the views.
    /// </summary>
    internal void Dispose()
    {
        this.ClearHeaderPopUpView();
    }
}
