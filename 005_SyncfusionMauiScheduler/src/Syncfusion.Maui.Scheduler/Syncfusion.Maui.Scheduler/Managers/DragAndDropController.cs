namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// Follows an appointment drag (drag and drop itself is part 2's work): whether an appointment is being dragged.
/// </summary>
internal class DragAndDropController
{
    private readonly IDragAndDropInfo dragAndDropInfo;

    /// <summary>
    /// Initializes a new instance of the <see cref="DragAndDropController"/> class.
    /// </summary>
    internal DragAndDropController(IDragAndDropInfo dragAndDropInfo)
    {
        this.dragAndDropInfo = dragAndDropInfo;
    }

    /// <summary>
    /// Gets a value indicating whether an appointment is being dragged.
    /// </summary>
    internal bool IsAppointmentDragging { get; private set; }
}
