/*
 * Holds a named schedule: start time, interval, weekday and month-day values as ints, and an
 * execution mode string.
 */
namespace LS.Models
{
    public class Schedule
    {
        public int ScheduleID { get; set; }
        public string ScheduleName { get; set; }
        public System.DateTime StartTime { get; set; }
        public double Interval { get; set; }
        public int WeekDays { get; set; }
        public int MonthDays { get; set; }
        public string ExecutionMode { get; set; }
    }
}
