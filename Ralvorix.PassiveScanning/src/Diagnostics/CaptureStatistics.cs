/*
 * Aggregates per-frame handler timings, recorded concurrently, into interval reports, and turns
 * cumulative interface capture counters into per-interval increases. RecordFrame updates three
 * interlocked counters: frame count, tick sum and running maximum. TakeReport swaps each counter
 * back to zero and measures the interval since the previous report or reset. It then converts
 * ticks to microseconds using the tick rate fixed at construction. The last interface counters are
 * kept by name, case-insensitively, so each report can compute deltas against the previous one;
 * Reset discards them along with the frame counters. CaptureStatisticsReport, InterfaceCounters
 * and InterfaceDelta carry these values in readonly fields, and the report formats itself as one
 * invariant-culture line.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
namespace Ralvorix.PassiveScanning.Diagnostics
{
    /// <summary>
    /// Tracks the number of packets and the processing time of packet handling per measurement interval.
    /// Callbacks are recorded from multiple threads (capture threads, thread pool).
    /// Interface counters to detect capture drops are also part of the reporting.
    /// </summary>
    public sealed class CaptureStatistics
    {
        /// <summary>
        /// Stopwatch ticks per second, used to convert tick values into microseconds; the
        /// constructor rejects zero or negative values, so the division in ToMicroseconds never
        /// divides by zero.
        /// </summary>
        private readonly long m_ticksPerSecond;

        /// <summary>
        /// Frames recorded since the last report or reset, changed only through Interlocked so
        /// concurrent RecordFrame calls do not lose increments.
        /// </summary>
        private long m_frameCount;
        /// <summary>
        /// Sum of handler ticks for the current interval; divided by the frame count to get the
        /// average.
        /// </summary>
        private long m_totalTicks;
        /// <summary>
        /// Largest single handler time in the interval, raised by the compare-exchange loop in
        /// RecordFrame and zeroed when a report is taken or the counters are reset.
        /// </summary>
        private long m_maxTicks;
        /// <summary>
        /// Start of the current interval; TakeReport subtracts it from the supplied time and then
        /// moves it forward to that time.
        /// </summary>
        private System.DateTime m_resetTime;
        /// <summary>
        /// Last counters seen for each interface name, compared case-insensitively; replaced as a
        /// whole on every report, so interfaces missing from the latest list are forgotten.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, InterfaceCounters> m_lastInterfaceCounters = new System.Collections.Generic.Dictionary<string, InterfaceCounters>((System.Collections.Generic.IEqualityComparer<string>)System.StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Uses the Stopwatch frequency as the tick rate, so elapsed values taken from Stopwatch
        /// convert directly; the interval starts at the current UTC time.
        /// </summary>
        public CaptureStatistics()
         : this(System.Diagnostics.Stopwatch.Frequency, new System.Nullable<System.DateTime>(System.DateTime.UtcNow))
        {
        }

        /// <summary>
        /// Accepts any positive tick rate and start time; with ticksPerSecond 1,000,000 one tick
        /// equals one microsecond. A null startedAt falls back to the current UTC time.
        /// </summary>
        public CaptureStatistics(long ticksPerSecond, System.Nullable<System.DateTime> startedAt = default(System.Nullable<global::System.DateTime>))
        {
            if (ticksPerSecond <= 0L)
            {
                throw new System.ArgumentOutOfRangeException("ticksPerSecond");
            }
            this.m_ticksPerSecond = ticksPerSecond;
            this.m_resetTime = startedAt.HasValue ? startedAt.GetValueOrDefault() : System.DateTime.UtcNow;
        }

        /// <summary>
        /// Records one processed frame with the time (in stopwatch ticks) spent in the packet handler.
        /// </summary>
        public void RecordFrame(long elapsedTicks)
        {
            // A negative elapsed time is clamped to zero, so it can neither lower the tick sum nor
            // compete for the maximum.
            if (elapsedTicks < 0L)
            {
                elapsedTicks = 0L;
            }

            // Each counter is updated atomically, so RecordFrame can be called from several
            // threads without a lock.
            System.Threading.Interlocked.Increment(ref this.m_frameCount);
            System.Threading.Interlocked.Add(ref this.m_totalTicks, elapsedTicks);

            // Lock-free maximum: the loop tries to store elapsedTicks for as long as it exceeds
            // the last observed maximum. Example: the stored value is 500, this call has 800, and
            // another thread stores 900 first. The exchange then returns 900, and the loop ends
            // without overwriting it.
            long previousMax = System.Threading.Volatile.Read(ref this.m_maxTicks);
            while (elapsedTicks > previousMax)
            {
                long observedMax = System.Threading.Interlocked.CompareExchange(ref this.m_maxTicks, elapsedTicks, previousMax);
                // The exchange took effect only if the value it found equals the one the loop
                // compared against.
                if (observedMax == previousMax)
                {
                    break;
                }

                // Retry against the value another thread stored; the while condition decides
                // whether this call is still larger.
                previousMax = observedMax;
            }
        }

        /// <summary>
        /// Takes a snapshot of the statistics of the current interval and resets the counters.
        /// </summary>
        /// <param name="now">The current system time in UTC (explicit for testability).</param>
        /// <param name="interfaces">The current interface counters, or empty if interface counters are unavailable.</param>
        public CaptureStatisticsReport TakeReport(System.DateTime now, System.Collections.Generic.IReadOnlyList<InterfaceCounters> interfaces)
        {
            // Each counter is read and zeroed in one atomic step, so frames recorded after the
            // exchange count toward the next interval.
            long frameCount = System.Threading.Interlocked.Exchange(ref this.m_frameCount, 0L);
            long totalTicks = System.Threading.Interlocked.Exchange(ref this.m_totalTicks, 0L);
            long maxTicks = System.Threading.Interlocked.Exchange(ref this.m_maxTicks, 0L);

            // The interval runs from the previous report, reset or construction up to now, and the
            // next interval starts exactly at now.
            System.TimeSpan interval = now - this.m_resetTime;
            this.m_resetTime = now;

            // A null interface list is handled like an empty one: no deltas are produced, and the
            // stored baseline is cleared.
            List<InterfaceDelta> deltas = new System.Collections.Generic.List<InterfaceDelta>(interfaces != null ? interfaces.Count : 0);
            Dictionary<string, InterfaceCounters> newLastCounters = new System.Collections.Generic.Dictionary<string, InterfaceCounters>((System.Collections.Generic.IEqualityComparer<string>)System.StringComparer.OrdinalIgnoreCase);
            if (interfaces != null)
            {
                foreach (InterfaceCounters counters in interfaces)
                {
                    // For a name seen for the first time, previous is null, so each ToDelta call
                    // receives null and reports the full total as the increase.
                    this.m_lastInterfaceCounters.TryGetValue(counters.Name, out InterfaceCounters previous);
                    deltas.Add(new InterfaceDelta(counters.Name, counters.Received, CaptureStatistics.ToDelta(counters.Received, previous?.Received), counters.Dropped, CaptureStatistics.ToDelta(counters.Dropped, previous?.Dropped), counters.InterfaceDropped, CaptureStatistics.ToDelta(counters.InterfaceDropped, previous?.InterfaceDropped)));
                    // Assigning through the indexer means a duplicate name in the list keeps the
                    // later entry as the next baseline, while both entries still produce a delta.
                    newLastCounters[counters.Name] = counters;
                }
            }
            // Replacing the dictionary drops interfaces that disappeared, so one that returns
            // later is treated as new.
            this.m_lastInterfaceCounters = newLastCounters;

            double intervalSeconds = interval.TotalSeconds;
            // A zero or negative interval yields 0 frames per second instead of a division by
            // zero. Example: 3000 frames over 60 s give 50.0.
            double framesPerSecond = intervalSeconds > 0.0 ? frameCount / intervalSeconds : 0.0;
            // Example: 2,000,000 ticks at 10,000,000 ticks per second are 200,000 µs, which over
            // 1000 frames gives 200 µs; with no frames the average is 0.
            double averageMicroseconds = frameCount > 0L ? this.ToMicroseconds(totalTicks) / frameCount : 0.0;
            // The maximum is converted without dividing by the frame count and is 0 when no frame
            // was recorded.
            double maxMicroseconds = this.ToMicroseconds(maxTicks);

            return new CaptureStatisticsReport(interval, frameCount, framesPerSecond, averageMicroseconds, maxMicroseconds, deltas);
        }

        /// <summary>
        /// Resets all counters and starts a new measurement interval.
        /// </summary>
        public void Reset(System.Nullable<System.DateTime> now = default(System.Nullable<global::System.DateTime>))
        {
            // Same atomic swaps as in TakeReport, but the old values are discarded.
            System.Threading.Interlocked.Exchange(ref this.m_frameCount, 0L);
            System.Threading.Interlocked.Exchange(ref this.m_totalTicks, 0L);
            System.Threading.Interlocked.Exchange(ref this.m_maxTicks, 0L);

            // Clearing the baseline makes the next report's deltas equal to the full cumulative
            // totals.
            this.m_lastInterfaceCounters = new System.Collections.Generic.Dictionary<string, InterfaceCounters>((System.Collections.Generic.IEqualityComparer<string>)System.StringComparer.OrdinalIgnoreCase);
            this.m_resetTime = now.HasValue ? now.GetValueOrDefault() : System.DateTime.UtcNow;
        }

        /// <summary>
        /// Computes a monotonic delta, resetting the baseline when a counter went backwards (e.g. counter re-creation).
        /// </summary>
        private static long ToDelta(long current, System.Nullable<long> previous)
        {
            // A missing baseline, or a counter lower than before, returns current as the whole
            // delta. Example: previous 1000 and current 1500 give 500; previous 1000 and current
            // 200 give 200.
            if (!previous.HasValue || current < previous.Value)
            {
                return current;
            }

            return current - previous.Value;
        }

        private double ToMicroseconds(long ticks)
        {
            // Computed in double arithmetic, multiplying before dividing; at 10,000,000 ticks per
            // second, 25 ticks give 2.5 µs.
            return ticks * 1000000.0 / this.m_ticksPerSecond;
        }
    }

    /// <summary>
    /// Values of one measurement interval as produced by CaptureStatistics.TakeReport; the
    /// interface list is stored as passed in.
    /// </summary>
    public sealed class CaptureStatisticsReport
    {
        private readonly System.TimeSpan m_interval;
        private readonly long m_framesHandled;
        private readonly double m_framesPerSecond;
        private readonly double m_averageMicroseconds;
        private readonly double m_maxMicroseconds;
        private readonly System.Collections.Generic.IReadOnlyList<InterfaceDelta> m_interfaces;

        public CaptureStatisticsReport(System.TimeSpan interval, long framesHandled, double framesPerSecond, double averageMicroseconds, double maxMicroseconds, System.Collections.Generic.IReadOnlyList<InterfaceDelta> interfaces)
        {
            this.m_interval = interval;
            this.m_framesHandled = framesHandled;
            this.m_framesPerSecond = framesPerSecond;
            this.m_averageMicroseconds = averageMicroseconds;
            this.m_maxMicroseconds = maxMicroseconds;
            this.m_interfaces = interfaces;
        }

        public System.TimeSpan Interval { get { return this.m_interval; } }

        public long FramesHandled { get { return this.m_framesHandled; } }

        public double FramesPerSecond { get { return this.m_framesPerSecond; } }

        public double AverageMicroseconds { get { return this.m_averageMicroseconds; } }

        public double MaxMicroseconds { get { return this.m_maxMicroseconds; } }

        public System.Collections.Generic.IReadOnlyList<InterfaceDelta> Interfaces { get { return this.m_interfaces; } }

        public override string ToString()
        {
            StringBuilder sb = new System.Text.StringBuilder();
            // Uses the invariant culture, so decimal separators do not depend on the machine's
            // locale; the interval is shown in whole seconds and the timings to two decimals.
            sb.Append(System.FormattableString.Invariant(System.Runtime.CompilerServices.FormattableStringFactory.Create("Interval: {0:F0}s, Frames: {1}, Frames/s: {2:F1}, Avg µs: {3:F2}, Max µs: {4:F2}", this.Interval.TotalSeconds, this.FramesHandled, this.FramesPerSecond, this.AverageMicroseconds, this.MaxMicroseconds)));
            // Each interface is appended to the same line after a comma, with its total followed
            // by the interval increase in parentheses.
            foreach (InterfaceDelta delta in this.Interfaces)
            {
                sb.Append(System.FormattableString.Invariant(System.Runtime.CompilerServices.FormattableStringFactory.Create(", Interface {0}: Received {1} (+{2}), Dropped {3} (+{4}), InterfaceDropped {5} (+{6})", delta.Name, delta.ReceivedTotal, delta.ReceivedDelta, delta.DroppedTotal, delta.DroppedDelta, delta.InterfaceDroppedTotal, delta.InterfaceDroppedDelta)));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Cumulative capture counters of one interface, as passed to CaptureStatistics.TakeReport.
    /// </summary>
    public sealed class InterfaceCounters
    {
        private readonly string m_name;
        private readonly long m_received;
        private readonly long m_dropped;
        private readonly long m_interfaceDropped;

        /// <param name="name">The interface name (used as identifier).</param>
        /// <param name="received">Cumulative number of successfully captured frames.</param>
        /// <param name="dropped">Cumulative number of frames dropped by the driver.</param>
        /// <param name="interfaceDropped">Cumulative number of frames dropped by the network interface.</param>
        public InterfaceCounters(string name, long received, long dropped, long interfaceDropped)
        {
            // A null name is replaced so the value can serve as a dictionary key in TakeReport.
            this.m_name = name ?? string.Empty;
            this.m_received = received;
            this.m_dropped = dropped;
            this.m_interfaceDropped = interfaceDropped;
        }

        public string Name { get { return this.m_name; } }
        public long Received { get { return this.m_received; } }
        public long Dropped { get { return this.m_dropped; } }
        public long InterfaceDropped { get { return this.m_interfaceDropped; } }
    }

    /// <summary>
    /// Per-interval deltas of the interface counters (cumulative totals plus the increase since the last report).
    /// </summary>
    public sealed class InterfaceDelta
    {
        private readonly string m_name;
        private readonly long m_receivedTotal;
        private readonly long m_receivedDelta;
        private readonly long m_droppedTotal;
        private readonly long m_droppedDelta;
        private readonly long m_interfaceDroppedTotal;
        private readonly long m_interfaceDroppedDelta;

        public InterfaceDelta(string name, long receivedTotal, long receivedDelta, long droppedTotal, long droppedDelta, long interfaceDroppedTotal, long interfaceDroppedDelta)
        {
            this.m_name = name;
            this.m_receivedTotal = receivedTotal;
            this.m_receivedDelta = receivedDelta;
            this.m_droppedTotal = droppedTotal;
            this.m_droppedDelta = droppedDelta;
            this.m_interfaceDroppedTotal = interfaceDroppedTotal;
            this.m_interfaceDroppedDelta = interfaceDroppedDelta;
        }

        public string Name { get { return this.m_name; } }
        public long ReceivedTotal { get { return this.m_receivedTotal; } }
        public long ReceivedDelta { get { return this.m_receivedDelta; } }
        public long DroppedTotal { get { return this.m_droppedTotal; } }
        public long DroppedDelta { get { return this.m_droppedDelta; } }
        public long InterfaceDroppedTotal { get { return this.m_interfaceDroppedTotal; } }
        public long InterfaceDroppedDelta { get { return this.m_interfaceDroppedDelta; } }
    }
}
