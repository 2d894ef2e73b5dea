// Stand-in for Syncfusion.Maui.Inputs.NumericEntryUpDownPlacementMode: where SfNumericEntry shows its up and down buttons.
namespace Syncfusion.Maui.Inputs;

public enum NumericEntryUpDownPlacementMode
{
    Hidden,
    Inline
}
