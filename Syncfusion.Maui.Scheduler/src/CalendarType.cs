namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Defines the set of kinds of culture calendar(May include solar/lunar).
    /// </summary>
    public enum CalendarType
    {
        /// <summary>
        /// Represents the western gregorian culture calendar type.
        /// </summary>
        Gregorian,

        /// <summary>
        /// Represents the culture calendar type of the Hebrew culture. This type uses the Hebrew lunisolar calendar.
        /// </summary>
        Hebrew,

        /// <summary>
        /// Represents the culture calendar type of the Islamic culture. This type uses the Hijri calendar, which is based upon the lunar cycle.
        /// </summary>
        Hijri,

        /// <summary>
        /// Represents the calendar type of the Korean culture.
        /// </summary>
        Korean,

        /// <summary>
        /// Represents the Persian (or Farsi) calendar type. It is used in Iran and other parts of Western Asia.
        /// </summary>
        Persian,

        /// <summary>
        /// Represents the calendar type of the Taiwanese based on the republic of China calendar. The calendar begins in 1912, with the founding of the republic.
        /// </summary>
        Taiwan,

        /// <summary>
        /// Represents the culture calendar type of the Thai culture. This type uses the Thai Buddhist calendar.
        /// </summary>
        ThaiBuddhist,

        /// <summary>
        /// Represents the culture calendar type of the Japanese culture. It works like the gregorian calendar, except that the year and era are different.
        /// </summary>
        Japanese,

        /// <summary>
        /// Represents the culture calendar type of the Umm Al Qura calendar, the calendar used in Saudi Arabia.
        /// </summary>
        UmAlQura,
    }
}
