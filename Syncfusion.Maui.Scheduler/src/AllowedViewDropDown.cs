namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The view picker pop-up of the header (part 2's work; the scheduler does not make it yet).
/// </summary>
internal class AllowedViewDropDown : ContentView
{
    /// <summary>
    /// Takes the header's style.
    /// </summary>
    internal void UpdateStyle()
    {
        // Only a new measure pass is requested here.
        this.InvalidateMeasure();
    }
}
