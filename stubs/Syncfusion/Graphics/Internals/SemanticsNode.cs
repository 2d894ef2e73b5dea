// Stand-in for Syncfusion.Maui.Graphics(.Internals), a namespace the Syncfusion controls import; the data
// form names Syncfusion.Maui.Graphics in its usings and takes nothing from it. Headless no semantics tree
// is built, so the node carries nothing; it is what makes the namespace exist.
namespace Syncfusion.Maui.Graphics.Internals;

public class SemanticsNode
{
}
