// Stand-in for Syncfusion.Maui.Core.Internals.ITouchListener: told of each pointer action (down, move, up).
namespace Syncfusion.Maui.Core.Internals;

public interface ITouchListener
{
    void OnTouch(PointerEventArgs e);
}
