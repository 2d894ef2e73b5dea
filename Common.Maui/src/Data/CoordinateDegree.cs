/*
 * Converts one geographic coordinate between decimal degrees and a degrees, minutes, seconds and
 * compass-letter form. Each constructor stores one form and computes the other at once. After
 * construction every property is filled, and the private setters keep it unchanged.
 */
namespace Common.Maui.Data
{
    public class CoordinateDegree
    {
        public CoordinateDegree(double decimalValue, bool isLat)
        {
            DecimalValue = decimalValue;
            IsLat = isLat;
            CalculateDegreeValue();
        }

        public CoordinateDegree(int degrees, int minutes, double seconds, string direction)
        {
            Degrees = degrees;
            Minutes = minutes;
            Seconds = seconds;
            Direction = direction;
            CalculateDecimalValue();
        }

        public double DecimalValue { get; private set; }

        public bool IsLat { get; private set; }

        public int Degrees { get; private set; }

        public int Minutes { get; private set; }

        public double Seconds { get; private set; }

        public string Direction { get; private set; }

        private string LatLonString => IsLat ? "Lat" : "Lon";

        public string DecimalString => $"{LatLonString}: {DecimalValue:n6}";

        public string DegreeString => $"{Degrees}° {Minutes}' {Seconds:n4} {Direction}";

        private void CalculateDecimalValue()
        {
            // Example: 48° 51' 23.76 N gives 23.76/60 = 0.396, plus 51 is 51.396, divided by 60 is
            // 0.8566, plus 48 is 48.8566. Only S or W makes the result negative, so the parts are
            // expected to be non-negative.
            var x = (((Seconds / 60) + Minutes) / 60) + Degrees;
            if (Direction.Equals("S") || Direction.Equals("W"))
            {
                x = -x;
            }

            // The comparisons are exact and case-sensitive: a null Direction throws at the first
            // Equals above, and any letter other than N or S, lowercase n included, counts as
            // longitude.
            IsLat = Direction.Equals("N") || Direction.Equals("S");
            DecimalValue = x;
        }

        private void CalculateDegreeValue()
        {
            // Example: -2.3522 as longitude gives 2 degrees, then 0.3522*60 = 21.132 gives 21
            // minutes, then 0.132*60 = 7.92 seconds, with W. Taking absolute values keeps every
            // part non-negative.
            Degrees = (int)System.Math.Abs(DecimalValue);
            Minutes = (int)((System.Math.Abs(DecimalValue) - Degrees) * 60);
            Seconds = (((System.Math.Abs(DecimalValue) - Degrees) * 60) - Minutes) * 60;
            if (IsLat)
            {
                Direction = DecimalValue < 0 ? "S" : "N";
            }
            else
            {
                Direction = DecimalValue < 0 ? "W" : "E";
            }
        }
    }
}
