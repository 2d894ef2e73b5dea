// Stand-in for Syncfusion.Maui.Graphics(.Internals), a namespace the Syncfusion controls import; the data
// form names Syncfusion.Maui.Graphics in its usings and takes nothing from it. Headless no semantics tree
// is built; a node a control makes for a part of it keeps the part's bounds and its text.
namespace Syncfusion.Maui.Graphics.Internals;

public class SemanticsNode
{
    public Rect Bounds { get; set; }

    public string? Text { get; set; }
}
