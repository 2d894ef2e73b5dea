/*
 * Plain settable row for chart data: a name, three numeric values, two texts, and a percentage
 * kept as a string.
 */
namespace Common.Maui.Data
{
    public class ChartData
    {
        public string Name { get; set; }

        public double Value1 { get; set; }

        public int Value2 { get; set; }

        public double Value3 { get; set; }

        public string Text1 { get; set; }

        public string Text2 { get; set; }

        public string Percentage { get; set; }
    }
}
