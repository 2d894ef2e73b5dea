using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The previous and next arrows of the header. A button is enabled while the view can move that way (the
/// minimum and maximum dates); the header's layout and drawing of the arrows are part 2's work.
/// </summary>
internal class SchedulerHeaderArrow : HorizontalStackLayout
{
    private readonly IHeader headerInfo;
    private SfIconButton? previousButton;
    private SfIconButton? nextButton;

    /// <summary>
    /// Initializes a new instance of the <see cref="SchedulerHeaderArrow"/> class.
    /// </summary>
    internal SchedulerHeaderArrow(IHeader headerInfo)
    {
        this.headerInfo = headerInfo;
        // The buttons are made in the constructor, so their state reflects the header's dates from
        // the start.
        this.UpdateHeaderArrow();
    }

    /// <summary>
    /// Makes the arrow buttons (again) and sets their state.
    /// </summary>
    internal void UpdateHeaderArrow()
    {
        // Clearing first keeps repeated calls from adding more buttons; the layout holds only
        // these two.
        this.ClearHeaderArrows();
        this.previousButton = new SfIconButton(new Label() { Text = "<" });
        this.nextButton = new SfIconButton(new Label() { Text = ">" });
        this.Add(this.previousButton);
        this.Add(this.nextButton);
        // The state is set only after both fields hold buttons.
        this.UpdateNavigationButtonState();
    }

    /// <summary>
    /// Removes the arrow buttons.
    /// </summary>
    internal void ClearHeaderArrows()
    {
        this.Clear();
        this.previousButton = null;
        this.nextButton = null;
    }

    /// <summary>
    /// Enables each arrow while the view can move that way.
    /// </summary>
    internal void UpdateNavigationButtonState()
    {
        var dates = this.headerInfo.VisibleDates;
        // The fields are null after ClearHeaderArrows or Dispose, and then nothing is updated.
        if (this.previousButton != null)
        {
            this.previousButton.IsEnabled = SchedulerViewHelper.IsValidPreviousDatesNavigation(dates, this.headerInfo.View, this.headerInfo.NumberOfVisibleWeeks, this.headerInfo.MinimumDateTime);
        }

        if (this.nextButton != null)
        {
            this.nextButton.IsEnabled = SchedulerViewHelper.IsValidNextDatesNavigation(dates, this.headerInfo.View, this.headerInfo.NumberOfVisibleWeeks, this.headerInfo.MaximumDateTime);
        }
    }

    /// <summary>
    /// Takes the header's text style for the arrows.
    /// </summary>
    internal void UpdateStyle()
    {
        // New buttons from UpdateHeaderArrow keep their default label color until this runs again.
        foreach (var label in this.Children.OfType<SfIconButton>().Select(button => button.Content).OfType<Label>())
        {
            label.TextColor = this.headerInfo.HeaderView.TextStyle.TextColor;
        }
    }

    /// <summary>
    /// Disables the arrows while the scheduler is busy.
    /// </summary>
    internal void UpdateHeaderArrowInteraction(bool showBusyIndicator)
    {
        // Disabling the whole layout leaves each button's minimum and maximum state in place for
        // when the scheduler is no longer busy.
        this.IsEnabled = !showBusyIndicator;
    }

    /// <summary>
    /// Gets the arrow button after (or before) the button in keyboard focus order.
    /// </summary>
    internal SfIconButton? GetNextFocusableButton(SfIconButton currentButton, bool isPrevious)
    {
        // Disabled and missing buttons are left out of the focus order.
        var buttons = new[] { this.previousButton, this.nextButton }.Where(button => button != null && button.IsEnabled).ToList();
        var index = buttons.IndexOf(currentButton);
        if (index < 0)
        {
            // When the current button is not in the list, moving backward enters at the last
            // button and forward at the first. This is null when no button is enabled.
            return isPrevious ? buttons.LastOrDefault() : buttons.FirstOrDefault();
        }

        index += isPrevious ? -1 : 1;
        // This is null past either end, so focus leaves the arrows.
        return index >= 0 && index < buttons.Count ? buttons[index] : null;
    }

    /// <summary>
    /// Lets go of the buttons.
    /// </summary>
    internal void Dispose()
    {
        this.ClearHeaderArrows();
    }
}
