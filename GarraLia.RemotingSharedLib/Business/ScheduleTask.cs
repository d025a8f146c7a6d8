using System;

namespace GarraLia.RemotingSharedLib.Business
{
    /// <summary>
    /// One schedule of a backup set: its frequency, the span ("H,n" every n hours, "1,7" weekdays,
    /// "D,1,15" month days), the time of day and the number of snapshots kept.
    /// </summary>
    public interface IScheduleTask
    {
        long Id { get; set; }
        int Order { get; set; }
        TaskFrequency Frequency { get; set; }
        string ScheduleSpan { get; set; }
        TimeSpan ScheduleTime { get; set; }
        int MaxSnapshot { get; set; }
    }

    public class ScheduleTask : IScheduleTask
    {
        public long Id { get; set; }
        public int Order { get; set; }
        public TaskFrequency Frequency { get; set; }
        public string ScheduleSpan { get; set; }
        public TimeSpan ScheduleTime { get; set; }
        public int MaxSnapshot { get; set; }
    }
}
