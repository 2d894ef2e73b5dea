// Stand-in for Microsoft.Maui.Controls.Shapes, a namespace the Syncfusion controls import; the data form
// names it in its usings and takes nothing from it. Shape, the base of the drawn shapes, makes it exist.
namespace Microsoft.Maui.Controls.Shapes;

public abstract class Shape : View
{
}
