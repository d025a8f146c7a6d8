using System;
using System.Data;
using PrineMex.Utilities.Logging;

namespace PrineMex.Utilities.Caching
{
    public abstract class CachedSchedule
    {
        /// <summary>
        /// Indexed by DayOfWeek (Sunday = 0); null means no scan that day.
        /// </summary>
        private readonly TimeSpan?[] _schedules;
        public DateTime? LastScan { get; protected set; }
        public bool ScanNow { get; }
        protected abstract string EnabledColumnNamePrefix { get; }
        protected abstract string EnabledColumnNameSuffix { get; }
        protected abstract string ScheduleColumnNamePrefix { get; }
        protected abstract string ScheduleColumnNameSuffix { get; }

        public TimeSpan? GetSchedule(DayOfWeek day)
        {
            return _schedules[(int) day];
        }

        /// <summary>
        /// True when a forced scan is pending, or today's scheduled time has passed and no scan has
        /// been done since that time today.
        /// </summary>
        public bool IsScheduledNow(DateTime now)
        {
            if (ScanNow) return true;
            var schedule = GetSchedule(now.DayOfWeek);
            // The scan for no_scan on this day is off
            if (schedule == null || schedule > now.TimeOfDay) return false;
            // Example: schedule 08:00, now 09:30, last scan today at 07:00, so it is due; a last
            // scan at 08:15 means it is not.
            return !LastScan.HasValue || LastScan.Value.Date < now.Date || (LastScan.Value.Date == now.Date && LastScan.Value.TimeOfDay < schedule);
        }

        /// <summary>
        /// Constructs a cached schedule object
        /// </summary>
        /// <param name="row">
        /// A data row obtained from the "opscan" view.
        /// The Column names start with the specified prefixes (followed by either of day 1, ..., 7, starting with Monday).
        /// Similarly the columns do end with the specified suffixes. Active scans have the Optional_scan suffix.
        /// passive and snmp scans do not have a suffix.
        /// 
        /// No_scan schedule columns have only a prefix and no suffix.
        /// </param>
        /// <param name="lastScan"></param>
        protected CachedSchedule(DataRow row, DateTime? lastScan, bool scanNow)
        {
            bool day1Scan = Utils.FixDbNull<bool>(row[EnabledColumnNamePrefix + 1 + EnabledColumnNameSuffix]);
            bool day2Scan = Utils.FixDbNull<bool>(row[EnabledColumnNamePrefix + 2 + EnabledColumnNameSuffix]);
            bool day3Scan = Utils.FixDbNull<bool>(row[EnabledColumnNamePrefix + 3 + EnabledColumnNameSuffix]);
            bool day4Scan = Utils.FixDbNull<bool>(row[EnabledColumnNamePrefix + 4 + EnabledColumnNameSuffix]);
            bool day5Scan = Utils.FixDbNull<bool>(row[EnabledColumnNamePrefix + 5 + EnabledColumnNameSuffix]);
            bool day6Scan = Utils.FixDbNull<bool>(row[EnabledColumnNamePrefix + 6 + EnabledColumnNameSuffix]);
            bool day7Scan = Utils.FixDbNull<bool>(row[EnabledColumnNamePrefix + 7 + EnabledColumnNameSuffix]);

            _schedules = new TimeSpan?[7];

            if (day1Scan)
                _schedules[(int)DayOfWeek.Monday] = Utils.FixDbNull<DateTime>(row[ScheduleColumnNamePrefix + 1 + ScheduleColumnNameSuffix]).TimeOfDay;
            if (day2Scan)
                _schedules[(int)DayOfWeek.Tuesday] = Utils.FixDbNull<DateTime>(row[ScheduleColumnNamePrefix + 2 + ScheduleColumnNameSuffix]).TimeOfDay;
            if (day3Scan)
                _schedules[(int)DayOfWeek.Wednesday] = Utils.FixDbNull<DateTime>(row[ScheduleColumnNamePrefix + 3 + ScheduleColumnNameSuffix]).TimeOfDay;
            if (day4Scan)
                _schedules[(int)DayOfWeek.Thursday] = Utils.FixDbNull<DateTime>(row[ScheduleColumnNamePrefix + 4 + ScheduleColumnNameSuffix]).TimeOfDay;
            if (day5Scan)
                _schedules[(int)DayOfWeek.Friday] = Utils.FixDbNull<DateTime>(row[ScheduleColumnNamePrefix + 5 + ScheduleColumnNameSuffix]).TimeOfDay;
            if (day6Scan)
                _schedules[(int)DayOfWeek.Saturday] = Utils.FixDbNull<DateTime>(row[ScheduleColumnNamePrefix + 6 + ScheduleColumnNameSuffix]).TimeOfDay;
            if (day7Scan)
                _schedules[(int)DayOfWeek.Sunday] = Utils.FixDbNull<DateTime>(row[ScheduleColumnNamePrefix + 7 + ScheduleColumnNameSuffix]).TimeOfDay;

            LastScan = lastScan;
            ScanNow = scanNow;
        }

        /// <summary>
        /// A schedule scanned from calculateDateTime on; a disabled one has no scan on any day.
        /// </summary>
        protected CachedSchedule(DataRow row, DateTime? calculateDateTime, bool enabled, bool scanNow = false) : this(row, calculateDateTime, scanNow)
        {
            if (!enabled)
                Array.Clear(_schedules);
        }
    }
}
