// Stand-in for Syncfusion.Maui.Graphics(.Internals), a namespace the Syncfusion controls import; the data
// form names Syncfusion.Maui.Graphics in its usings and takes nothing from it. The node is one entry of a
// control's accessibility tree (the scheduler's week number, cells and appointments): its text and bounds.
namespace Syncfusion.Maui.Graphics.Internals;

public class SemanticsNode
{
    /// <summary>The node's number among the control's nodes.</summary>
    public int Id { get; set; }

    /// <summary>What a screen reader says for the node.</summary>
    public string Text { get; set; } = string.Empty;

    /// <summary>Whether a touch on the node is handed to the control.</summary>
    public bool IsTouchEnabled { get; set; } = true;

    /// <summary>Where the node sits in the control.</summary>
    public Rect Bounds { get; set; }
}
