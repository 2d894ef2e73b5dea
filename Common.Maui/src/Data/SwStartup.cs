/*
 * Startup record derived from DataBase. It captures device, app, version, user, database host and
 * name, a time stamp and two named counters. Every property except the inherited Id is get-only,
 * so values come only through the full constructor; the parameterless one leaves them at defaults.
 */
namespace Common.Maui.Data
{
    public class SwStartup : DataBase
    {
        public SwStartup()
        { }

        public SwStartup(int id, string deviceType, int appId, string version, int userId, string dbHost, string dbName,
            DateTime startupDateTime, string item1Name, int item1Count, string item2Name, int item2Count)
        {
            Id = id;
            DeviceType = deviceType;
            AppId = appId;
            Version = version;
            UserId = userId;
            DbHost = dbHost;
            DbName = dbName;
            StartupDateTime = startupDateTime;
            Item1Name = item1Name;
            Item1Count = item1Count;
            Item2Name = item2Name;
            Item2Count = item2Count;
        }

        public string DeviceType { get; }

        public int AppId { get; }

        public string Version { get; }

        public int UserId { get; }

        public string DbHost { get; }

        public string DbName { get; }

        public DateTime StartupDateTime { get; }

        public string Item1Name { get; }

        public int Item1Count { get; }

        public string Item2Name { get; }

        public int Item2Count { get; }

        /// <summary>
        /// Shows Id, AppId, Version and the time as two-digit day and month, four-digit year and
        /// 24-hour hours and minutes. User, database and counters are left out.
        /// </summary>
        public override string ToString()
        {
            return $"[{Id}, {AppId}, {Version}, {StartupDateTime:dd.MM.yyyy HH:mm}]";
        }
    }
}
