// Stand-in for Syncfusion.Maui.Inputs.NumericEntryValueChangedEventArgs: the new and old value of a SfNumericEntry.
namespace Syncfusion.Maui.Inputs;

public class NumericEntryValueChangedEventArgs(double? newValue, double? oldValue) : EventArgs
{
    public double? NewValue { get; } = newValue;

    public double? OldValue { get; } = oldValue;
}
