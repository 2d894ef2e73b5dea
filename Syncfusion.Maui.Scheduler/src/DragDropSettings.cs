namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The options of appointment drag and drop.
/// </summary>
public class DragDropSettings : Element
{
}
