// Stand-in for Microsoft.Maui.Controls.ScrolledEventArgs: the scroll position a ScrollView reports.
namespace Microsoft.Maui.Controls;

public class ScrolledEventArgs(double x, double y) : EventArgs
{
    public double ScrollX { get; } = x;

    public double ScrollY { get; } = y;
}
