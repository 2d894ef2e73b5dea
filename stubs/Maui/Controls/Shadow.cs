// Stand-in for Microsoft.Maui.Controls.Shadow, which the data form names in a using alias; nothing is drawn,
// so no shadow is ever given and the type carries nothing.
namespace Microsoft.Maui.Controls;

public class Shadow : Element
{
}
