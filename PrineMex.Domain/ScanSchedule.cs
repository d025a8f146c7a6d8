using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain {
    [ComVisible(false)]
    public class ScanSchedule {
        public int ScheduleId { get; set; }
        public bool Day1 { get; set; }
        public bool Day2 { get; set; }
        public bool Day3 { get; set; }
        public bool Day4 { get; set; }
        public bool Day5 { get; set; }
        public bool Day6 { get; set; }
        public bool Day7 { get; set; }

        public DateTime Day1Time { get; set; }
        public DateTime Day2Time { get; set; }
        public DateTime Day3Time { get; set; }
        public DateTime Day4Time { get; set; }
        public DateTime Day5Time { get; set; }
        public DateTime Day6Time { get; set; }
        public DateTime Day7Time { get; set; }

        public bool Recurring { get; set; }
        public int Waittime { get; set; }
        public bool Minutes { get; set; }

        public ScanSchedule Clone() => new ScanSchedule() {
            ScheduleId = ScheduleId,
            Day1 = Day1,
            Day2 = Day2,
            Day3 = Day3,
            Day4 = Day4,
            Day5 = Day5,
            Day6 = Day6,
            Day7 = Day7,

            Day1Time = Day1Time,
            Day2Time = Day2Time,
            Day3Time = Day3Time,
            Day4Time = Day4Time,
            Day5Time = Day5Time,
            Day6Time = Day6Time,
            Day7Time = Day7Time,

            Recurring = Recurring,
            Waittime = Waittime,
            Minutes = Minutes
        };

        /// <summary>
        /// A null lastscanned makes the recurring comparison false, yet in day mode it lets the
        /// scan run once the set time has passed.
        /// </summary>
        public bool IsScheduledNow(DateTime? lastscanned) {

            // Local time is used, so the day and time-of-day checks follow the machine's clock and
            // time zone.
            var now = DateTime.Now;
            if (Recurring && Waittime > 0) {
                // Waittime is in minutes when Minutes is set and in hours otherwise, e.g. 2 with
                // Minutes false gives 7200 seconds.
                var recurrenceExpanse = new TimeSpan(0, 0, Waittime * 60 * (Minutes ? 1 : 60));
                if (lastscanned + recurrenceExpanse <= now) return true;
            } else {
                // DayOfWeek is 0 for Sunday to 6 for Saturday, so Sunday is mapped to "Day7".
                var dayNumber = now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek;
                var day = GetType().GetProperty("Day" + dayNumber)?.GetValue(this);
                var scheduleDay = day != null && bool.Parse(day.ToString());
                if (scheduleDay) {
                    // Time of day value (set by user)
                    var timeOfDay = GetType().GetProperty("Day" + dayNumber + "Time")?.GetValue(this);
                    // Set time of day value larger than current time of day to prevent false positives on first startup
                    if (timeOfDay != null && ((DateTime)timeOfDay).TimeOfDay < now.TimeOfDay) {

                        // Due when the last scan was before today, or earlier in the day than the
                        // set time, so one day fires at most once per set time.
                        if (lastscanned == null || lastscanned < now.Date || lastscanned?.TimeOfDay < ((DateTime)timeOfDay).TimeOfDay) {
                            //check if we havent actually already scanned this day at this time. a potential problem is when the agent crashes duing the scan
                            return true;
                        }
                    }
                }
            }


            return false;
        }
    }


}
