/*
 * Builds chart sizing and color values: a pixel height that grows with the row count, and brush
 * lists made from the color resources ColorChart1 to ColorChart14.
 * ResourceHelper.GetColorByResourceName looks those colors up in the application's first merged
 * resource dictionary, so those fourteen keys must exist there before any palette method runs.
 * Every call creates new SolidColorBrush objects, so each caller gets its own list to change.
 */
using Microsoft.Maui.Controls;

namespace Common.Maui.Helper;

public static class ChartHelper
{
    /// <summary>
    /// Minimum 100, sonst 35 je Zeile
    /// </summary>
    public static int GetChartHeight(int rows)
    {
        // Adds a fixed 100 to 35 per row, so 0 rows give 100 and 4 rows give 4 * 35 + 100 = 240; a
        // negative row count yields less than 100.
        return rows * 35 + 100;
    }

    /// <summary>
    /// Returns all fourteen chart colors in key order, so list position 0 holds ColorChart1 and
    /// position 13 holds ColorChart14.
    /// </summary>
    public static List<Brush> GetColorPalette()
    {
        List<Brush> brushes = new List<Brush>
        {
            new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart1")),
            new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart2")),
            new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart3")),
            new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart4")),
            new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart5")),
            new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart6")),
            new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart7")),
            new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart8")),
            new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart9")),
            new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart10")),
            new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart11")),
            new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart12")),
            new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart13")),
            new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart14"))
        };

        return brushes;
    }

    /// <summary>
    /// Returns a one-brush list for a single chart color, with index counted from 1 rather than 0,
    /// so index 3 yields ColorChart3, which sits at position 2 of the full palette.
    /// </summary>
    public static List<Brush> GetColorPalette(int index)
    {
        // Each case from 1 to 14 maps to the key of the same number, and the list always has
        // exactly one element.
        switch (index)
        {
            case 1:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart1"))
                };
            case 2:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart2"))
                };
            case 3:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart3"))
                };
            case 4:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart4"))
                };
            case 5:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart5"))
                };
            case 6:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart6"))
                };
            case 7:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart7"))
                };
            case 8:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart8"))
                };
            case 9:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart9"))
                };
            case 10:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart10"))
                };
            case 11:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart11"))
                };
            case 12:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart12"))
                };
            case 13:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart13"))
                };
            case 14:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart14"))
                };
            // Any index outside 1 to 14, including 0, negative values and 15, falls back to
            // ColorChart1 instead of throwing.
            default:
                return new List<Brush>
                {
                    new SolidColorBrush(ResourceHelper.GetColorByResourceName("ColorChart1"))
                };
        }
    }
}
