// Stand-in for Syncfusion.Maui.Core.ViewPosition: where SfTextInputLayout puts a leading or trailing view.
namespace Syncfusion.Maui.Core;

public enum ViewPosition
{
    Inside,
    Outside
}
