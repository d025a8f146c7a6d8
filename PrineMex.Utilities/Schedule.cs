/*
 * Computes a job's next run time, in DateTime ticks, from when it last ran. CreateSchedule picks
 * one of three private subclasses from the interval and the day masks. The DateTime overloads
 * convert to ticks and back around the abstract long versions. Interval schedules snap to the grid
 * start + k·interval and use a margin, so a run just before a slot counts as that slot. When now
 * is given, slots that are long past are skipped. A result of 0 means no further run.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace PrineMex.Utilities
{
    public abstract class Schedule
    {
        public abstract long getNextSchedule(long lastExecute);

        public abstract long getNextSchedule(long lastExecute, long now);

        public DateTime getNextSchedule(DateTime lastExecute) =>
            new DateTime(this.getNextSchedule(lastExecute.Ticks));

        public DateTime getNextSchedule(DateTime lastExecute, DateTime now) =>
            new DateTime(this.getNextSchedule(lastExecute.Ticks, now.Ticks));

        [SuppressMessage("ReSharper", "BitwiseOperatorOnEnumWithoutFlags")]
        public static Schedule CreateSchedule(long start, long interval, byte weekDays = 0, uint monthDays = 0)
        {
            // A zero or negative interval means a single run at start.
            if (interval <= 0)
            {
                return new OneTimeSchedule(start);
            }

            // Masks that allow every day add no filtering, so a plain interval is used. For week
            // days that is 0xFF, 0x7F (all seven day bits) or 0. For month days it includes all 32
            // bits, int.MaxValue (bits 0 to 30) and 0.
            if ((weekDays == 0xFF || weekDays == 0x7F || weekDays == 0) &&
                (monthDays == uint.MaxValue || monthDays == int.MaxValue || monthDays == 0xBFFFFFFF ||
                 monthDays == 0))
            {
                return new SimpleIntervalSchedule(start, interval);
            }

            return new WeeklyMonthlySchedule(start, interval, weekDays, monthDays);
        }

        /// <summary>
        /// Tick lengths used for the margin caps and the catch-up threshold.
        /// </summary>
        private static readonly long OneDay = new TimeSpan(TimeSpan.TicksPerDay).Ticks;
        private static readonly long TwoDays = new TimeSpan(TimeSpan.TicksPerDay * 2).Ticks;
        private static readonly long OneHour = new TimeSpan(TimeSpan.TicksPerHour).Ticks;
        private static readonly long TenMinutes = new TimeSpan(TimeSpan.TicksPerHour / 6).Ticks;

        private class OneTimeSchedule : Schedule
        {
            public OneTimeSchedule(long time)
            {
                this.time = time;
            }

            /// <summary>
            /// Returns the fixed time while lastExecute is before it, and 0 once a run has happened
            /// at or after it.
            /// </summary>
            public override long getNextSchedule(long lastExecute) => lastExecute < this.time ? this.time : 0;

            public override long getNextSchedule(long lastExecute, long now)
            {
                var next = this.getNextSchedule(lastExecute);
                // With now given, a slot more than one day in the past returns 0, so such a missed
                // run is not made up. For example, a time of noon on day 10 checked on day 12
                // gives 0.
                return next < now - margin ? 0 : next;
            }

            private readonly long time;
            private static readonly long margin = new TimeSpan(TimeSpan.TicksPerDay).Ticks;
        }

        private class SimpleIntervalSchedule : Schedule
        {
            public SimpleIntervalSchedule(long start, long interval)
            {
                this.start = start;
                this.interval = interval;
                // The margin is a quarter of the interval, capped at one hour, or at one day for
                // intervals over two days. An 8-hour interval gives 2 hours, capped to 1 hour.
                this.margin = interval / 4;
                var maxMargin = interval > TwoDays ? OneDay : OneHour;
                if (this.margin > maxMargin)
                {
                    this.margin = maxMargin;
                }
            }

            public override long getNextSchedule(long lastExecute)
            {
                // Passing 0 for now turns off the catch-up step.
                var next = this.getNextSchedule(lastExecute, 0);

                return next;
            }

            public override long getNextSchedule(long lastExecute, long now)
            {
                // Rounds lastExecute up to the grid. A slot within margin of lastExecute is taken
                // as the one just run, so the following slot is used instead. Example: start 0:00,
                // interval 1 h, margin 15 min, lastExecute 1:55. The ceiling gives 2:00, and 2:00
                // < 2:10, so next is 3:00.
                var next = this.start + this.interval * (long)Math.Ceiling((double)(lastExecute - this.start) / this.interval);
                if (next < lastExecute + this.margin)
                {
                    next += this.interval;
                }

                // A lastExecute long before start rounds to a slot earlier than start, so the
                // first run is clamped to start.
                if (next < this.start)
                {
                    next = this.start;
                }

                // For intervals over ten minutes, sehcdeu becomes the slot before now if now is
                // less than margin past it, and otherwise the slot after now; next is then raised
                // to at least that slot. Example: hourly, margin 15 min, lastExecute 1:00, now
                // 4:10. The slot after now is 5:00, and 4:10 < 4:15, so sehcdeu is 4:00 and next
                // rises from 2:00 to 4:00.
                if (now > 0 && this.interval > TenMinutes)
                {
                    var sehcdeu = this.start + this.interval * (long)Math.Ceiling((double)(now - this.start) / this.interval);
                    if (now < sehcdeu + this.margin - this.interval)
                    {
                        sehcdeu -= this.interval;
                    }

                    if (next < sehcdeu)
                    {
                        next = sehcdeu;
                    }
                }

                return next;
            }

            private readonly long start;
            private readonly long interval;
            private readonly long margin;
        }

        private class WeeklyMonthlySchedule : Schedule
        {
            public WeeklyMonthlySchedule(long start, long interval, byte weekDays = 0, uint monthDays = 0)
            {
                this.start = start;
                this.interval = interval;

                margin = interval / 4;
                if (margin > OneDay)
                {
                    margin = OneDay;
                }

                // Bit i of the week mask is DayOfWeek i, with Sunday as bit 0. A mask of 0, or
                // only the unused eighth bit (0x80), means every day.
                var wd = (uint)(weekDays == 0x80 || weekDays == 0 ? 0xFF : weekDays);
                for (var i = 0; i < this.weekDays.Length; ++i, wd >>= 1)
                {
                    this.weekDays[i] = (wd & 1) == 1;
                }

                // Bit i of the month mask is day i+1. After 31 shifts, the remaining low bit is
                // the original bit 31, which becomes the last-day-of-month flag, so a mask of 0
                // sets it as well.
                wd = monthDays == 0 ? uint.MaxValue : monthDays;
                for (var i = 0; i < this.monthDays.Length; ++i, wd >>= 1)
                {
                    this.monthDays[i] = (wd & 1) == 1;
                }

                lastDayOfMonth = (wd & 1) == 1;
            }

            /// <summary>
            /// Passing 0 for now turns off the catch-up step.
            /// </summary>
            public override long getNextSchedule(long lastExecute) => this.getNextSchedule(lastExecute, 0);

            public override long getNextSchedule(long lastExecute, long now)
            {
                // The grid, margin, start clamp and catch-up steps match the plain interval
                // schedule. The only difference is that the margin is capped at one day.
                var next = this.start + this.interval * (long)Math.Ceiling((double)(lastExecute - this.start) / this.interval);
                if (next < lastExecute + this.margin)
                {
                    next += this.interval;
                }

                if (next < this.start)
                {
                    next = this.start;
                }

                if (now > 0 && this.interval > TenMinutes)
                {
                    var sehcdeu = this.start + this.interval * (long)Math.Ceiling((double)(now - this.start) / this.interval);
                    if (now < sehcdeu + this.margin - this.interval)
                    {
                        sehcdeu -= this.interval;
                    }

                    if (next < sehcdeu)
                    {
                        next = sehcdeu;
                    }
                }

                // Tries at most 367 candidates. Each rejected candidate moves forward by the
                // fewest whole intervals that reach or pass the next midnight. Example: a 6-hour
                // interval at 20:00 has 4 hours left, ceil(4/6) = 1, so the next candidate is
                // 02:00 the following day.
                for (var i = 0; i <= 366; ++i, next += this.interval * (long)Math.Ceiling((double)(OneDay - new DateTime(next).TimeOfDay.Ticks) / this.interval))
                {
                    var dt = new DateTime(next);
                    // A candidate is rejected when its week day is off, or when its month day is
                    // off and it is not a last day of the month covered by the flag; && binds
                    // tighter than ||.
                    if (!this.weekDays[(int)dt.DayOfWeek] || !this.monthDays[dt.Day - 1] &&
                        !(this.lastDayOfMonth && DateTime.DaysInMonth(dt.Year, dt.Month) == dt.Day))
                    {
                        continue;
                    }

                    return next;
                }

                // No matching day was found among the candidates.
                return 0;
            }

            private readonly long start;
            private readonly long interval;
            private readonly long margin;
            private readonly bool[] monthDays = new bool[31];
            private readonly bool[] weekDays = new bool[7];
            private readonly bool lastDayOfMonth;
        }
    }
}
