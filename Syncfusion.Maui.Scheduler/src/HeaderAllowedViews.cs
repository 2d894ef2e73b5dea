using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The right part of the header: the today button and a button per allowed view (tapping one switches the
/// view). Responsive folding into a drop-down is part 2's work.
/// </summary>
internal class HeaderAllowedViews : HorizontalStackLayout
{
    private readonly IHeader headerInfo;
    private SfIconButton? todayButton;

    /// <summary>
    /// Initializes a new instance of the <see cref="HeaderAllowedViews"/> class.
    /// </summary>
    internal HeaderAllowedViews(IHeader headerInfo)
    {
        this.headerInfo = headerInfo;
        this.UpdateAllowedViews();
    }

    /// <summary>
    /// Makes the today button and the view buttons.
    /// </summary>
    internal void UpdateAllowedViews()
    {
        // todayButton is reset along with the children, because otherwise its null check would
        // stop UpdateTodayButton from adding a new button.
        this.Clear();
        this.todayButton = null;
        this.UpdateTodayButton();
        foreach (var view in SchedulerViewHelper.GetAllowedViewCollection(this.headerInfo.AllowedViews))
        {
            // The view's name is both the button's text and its AutomationId, one button per
            // allowed view.
            this.Add(new SfIconButton(new Label() { Text = view.ToString() }) { AutomationId = view.ToString() });
        }

        // The style is applied after all buttons exist, so the new labels get the header text
        // color.
        this.UpdateStyle();
    }

    /// <summary>
    /// Adds the today button when the header shows it.
    /// </summary>
    internal void UpdateTodayButton()
    {
        if (this.headerInfo.ShowTodayButton && this.todayButton == null)
        {
            this.todayButton = new SfIconButton(new Label() { Text = "Today" });
            // Inserting at 0 keeps the today button ahead of the view buttons, even when it is
            // added after them.
            this.Insert(0, this.todayButton);
        }
    }

    /// <summary>
    /// Removes the today button.
    /// </summary>
    internal void RemoveTodayIconButton()
    {
        if (this.todayButton != null)
        {
            this.Remove(this.todayButton);
            this.todayButton = null;
        }
    }

    /// <summary>
    /// Takes the header's text style for the buttons.
    /// </summary>
    internal void UpdateStyle()
    {
        // Only buttons whose content is a Label take the color.
        foreach (var label in this.Children.OfType<SfIconButton>().Select(button => button.Content).OfType<Label>())
        {
            label.TextColor = this.headerInfo.HeaderView.TextStyle.TextColor;
        }
    }

    /// <summary>
    /// Updates the buttons to the space (the header width changed).
    /// </summary>
    internal void UpdateResponsiveView()
    {
        this.InvalidateMeasure();
    }

    /// <summary>
    /// Asks for a new measure of the buttons.
    /// </summary>
    internal void InvalidateHeaderAllowedViews()
    {
        this.InvalidateMeasure();
    }

    /// <summary>
    /// Sets the background of the view drop-down button (hover or press).
    /// </summary>
    internal void UpdateDropDownButtonBackground(Color backgroundColor)
    {
        this.Background = backgroundColor;
    }

    /// <summary>
    /// Updates the view buttons after the view changed.
    /// </summary>
    internal void UpdateComboBox()
    {
        this.UpdateStyle();
    }

    /// <summary>
    /// Disables the buttons while the scheduler is busy.
    /// </summary>
    internal void UpdateAllowedViewLayoutInteraction(bool showBusyIndicator)
    {
        // The whole layout is disabled while busy, which makes every button unable to take input.
        this.IsEnabled = !showBusyIndicator;
    }

    /// <summary>
    /// Gets the button after (or before) the button in keyboard focus order.
    /// </summary>
    internal SfIconButton? GetNextFocusableButton(SfIconButton currentButton, bool isPrevious)
    {
        // Disabled buttons are skipped, and the position is counted among enabled buttons only.
        var buttons = this.Children.OfType<SfIconButton>().Where(button => button.IsEnabled).ToList();
        var index = buttons.IndexOf(currentButton);
        if (index < 0)
        {
            // If the current button is not among them, focus enters at the last button going back
            // or at the first going forward. The result is null when no button is enabled.
            return isPrevious ? buttons.LastOrDefault() : buttons.FirstOrDefault();
        }

        index += isPrevious ? -1 : 1;
        // Past either end the result is null, so focus does not wrap.
        return index >= 0 && index < buttons.Count ? buttons[index] : null;
    }
}
