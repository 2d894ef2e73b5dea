// Stand-in for Syncfusion.Maui.Core.Internals.PointerActions: the phases of a pointer.
namespace Syncfusion.Maui.Core.Internals;

public enum PointerActions
{
    Pressed,
    Moved,
    Released,
    Cancelled,
    Entered,
    Exited,
}
