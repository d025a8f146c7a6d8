using System;

namespace LS.Models
{
    /// <summary>A time window of the day, as the server options show a scan server's auto-update maintenance hours
    /// (the service's AvailableUpdateInstallationTimeFrameStart/End: only the time of day counts; no end is one hour).</summary>
    public class DateRange
    {
        public DateRange(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }
        public DateTime End { get; }

        /// <summary>How long the window lasts (an end before the start is on the next day).</summary>
        public TimeSpan RangeDiff => End.TimeOfDay >= Start.TimeOfDay ? End.TimeOfDay - Start.TimeOfDay : End.TimeOfDay.Add(TimeSpan.FromDays(1)) - Start.TimeOfDay;

        public string StartToString => Start.ToString("HH:mm");
        public string EndToString => End.ToString("HH:mm");

        public override string ToString()
        {
            return StartToString + " - " + EndToString;
        }
    }
}
