// Stand-in for Syncfusion.Maui.Core.TooltipPosition: on which side of its target a tooltip shows.
namespace Syncfusion.Maui.Core;

public enum TooltipPosition
{
    Top,
    Bottom,
    Left,
    Right,
}
