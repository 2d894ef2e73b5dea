/*
 * Date range whose end moves one day later, so an end at midnight becomes the next midnight.
 * DateTime.MaxValue is kept, since AddDays would throw on it.
 */
namespace Common.Maui.Filter
{
    public class DateRangeFilter(DateTime datumVon, DateTime datumBis)
    {
        public DateRangeFilter()
            : this(DateTime.MinValue, DateTime.MaxValue)
        {
        }

        public DateTime DatumVon { get; } = datumVon;

        public DateTime DatumBis { get; } = datumBis < DateTime.MaxValue ? datumBis.AddDays(1) : datumBis;
    }
}
