/*
 * A named schedule with a start time, an optional interval, weekday and month-day values, and an
 * execution mode string.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
  [ComVisible(false)]
  public class SystemSchedule
  {
    public int ScheduleId { get; set; }
    public string ScheduleName { get; set; }
    public DateTime StartTime { get; set; }
    public long? Interval { get; set; }
    public byte? WeekDays { get; set; }
    public int? MonthDays { get; set; }
    public string ExecutionMode { get; set; }
  }
}
