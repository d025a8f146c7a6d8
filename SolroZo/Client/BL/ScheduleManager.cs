/*
 * Computes the next run time of a task, in DateTime ticks. CreateSchedule picks one of three
 * nested implementations from the interval and the day masks: a single fixed time, a plain grid of
 * start plus whole multiples of interval, or that grid filtered by weekday and day of month. Each
 * implementation offers a form taking only the last execution and one that also takes the current
 * time, so that slots missed long ago are skipped. The DateTime overloads only wrap the tick
 * versions. The one-time and day-filtered forms return 0 when no further run is found.
 */
using System;
using Ralvorix.Echo.Client.IBL;

namespace Ralvorix.Echo.Client.BL
{
    public abstract class ScheduleManager : ISchedule
    {
        private static readonly long OneDay = new TimeSpan(1, 0, 0, 0).Ticks;
        private static readonly long TwoDays = new TimeSpan(2, 0, 0, 0).Ticks;
        private static readonly long OneHour = new TimeSpan(0, 1, 0, 0).Ticks;

        public abstract long GetNextSchedule(long lastExecute);

        public abstract long GetNextSchedule(long lastExecute, long now);

        public DateTime GetNextSchedule(DateTime lastExecute)
        {
            // A 0 tick result comes back as DateTime.MinValue rather than as a distinct "no run"
            // value.
            return new DateTime(GetNextSchedule(lastExecute.Ticks));
        }

        public DateTime GetNextSchedule(DateTime lastExecute, DateTime now)
        {
            return new DateTime(GetNextSchedule(lastExecute.Ticks, now.Ticks));
        }

        public static ScheduleManager CreateSchedule(long start, long interval, byte weekDays = 0, uint monthDays = 0)
        {
            if (interval <= 0)
            {
                return new OneTimeScheduleManager(start);
            }

            // Each mask value accepted here selects every day. For weekdays, bits 0 to 6 are the
            // days and 0 falls back to all. For month days, bits 0 to 30 are days 1 to 31 and bit
            // 31 is the last-day flag, so clearing only bit 30 or only bit 31 still covers every
            // date. Filtering would change nothing, so the plain grid is used.
            if (weekDays == 0xFF || weekDays == 0x7F || weekDays == 0)
            {
                if (monthDays == 0xFFFFFFFF || monthDays == 0x7FFFFFFF || monthDays == 0xBFFFFFFF || monthDays == 0)
                {
                    return new SimpleIntervalScheduleManager(start, interval);
                }
            }

            return new WeeklyMonthlyScheduleManager(start, interval, weekDays, monthDays);
        }

        protected ScheduleManager()
        {
        }

        private class OneTimeScheduleManager : ScheduleManager
        {
            private readonly long _time;
            /// <summary>
            /// A missed one-time run is still returned if it falls no more than 24 hours before
            /// now; after that it is dropped.
            /// </summary>
            private static readonly long _margin = new TimeSpan(0, 24, 0, 0).Ticks;

            public OneTimeScheduleManager(long time)
            {
                _time = time;
            }

            public override long GetNextSchedule(long lastExecute)
            {
                // Once a run at or after the fixed time has been recorded, nothing remains.
                if (lastExecute >= _time)
                {
                    return 0;
                }

                return _time;
            }

            public override long GetNextSchedule(long lastExecute, long now)
            {
                long result = GetNextSchedule(lastExecute);

                if (result >= now - _margin)
                {
                    return result;
                }
                
                return 0;
            }
        }

        private class SimpleIntervalScheduleManager : ScheduleManager
        {
            private readonly long _start;
            private readonly long _interval;
            private readonly long _margin;

            public SimpleIntervalScheduleManager(long start, long interval)
            {
                _start = start;
                _interval = interval;
                // The margin is a quarter of the interval, capped at one hour, or at one day when
                // the interval exceeds two days. For a one-day interval, 6 hours is cut to 1 hour.
                _margin = interval / 4;

                long limit = interval > TwoDays ? OneDay : OneHour;
                if (_margin > limit)
                {
                    _margin = limit;
                }
            }

            public override long GetNextSchedule(long lastExecute)
            {
                // Passing 0 as now turns off the catch-up step.
                return GetNextSchedule(lastExecute, 0);
            }

            public override long GetNextSchedule(long lastExecute, long now)
            {
                // This is the first grid point at or after lastExecute. With start 0, interval 4h
                // and margin 1h, a lastExecute of 6h gives 8h, which is kept. A lastExecute of
                // 7.5h also gives 8h, but that is inside the margin, so the result moves on to
                // 12h.
                long result = _start + _interval * (long)Math.Ceiling((lastExecute - _start) / (double)_interval);
                if (result < lastExecute + _margin)
                {
                    result += _interval;
                }

                // A lastExecute well before start, such as 0 for a task never run, lands at or
                // below start, so the first run is start itself.
                if (result < _start)
                {
                    result = _start;
                }

                if (now > 0)
                {
                    // nextNow is the slot that now is due for: the first grid point at or after
                    // now, stepped back one interval when now is less than a margin past the
                    // previous point. With interval 4h and margin 1h, a now of 8.5h gives 8h, and
                    // a lastExecute of 0 raises the result from 4h to 8h, skipping the missed
                    // slots.
                    long nextNow = _start + _interval * (long)Math.Ceiling((now - _start) / (double)_interval);
                    if (now < nextNow + _margin - _interval)
                    {
                        nextNow -= _interval;
                    }

                    if (result < nextNow)
                    {
                        result = nextNow;
                    }
                }

                return result;
            }
        }

        private class WeeklyMonthlyScheduleManager : ScheduleManager
        {
            private readonly long _start;
            private readonly long _interval;
            private readonly long _margin;

            private readonly bool[] _weekDays = new bool[7];
            private readonly bool[] _monthDays = new bool[31];
            private readonly bool _lastDayOfMonth;

            public WeeklyMonthlyScheduleManager(long start, long interval, byte weekDays = 0, uint monthDays = 0)
            {
                _start = start;
                _interval = interval;
                // Here the margin is a quarter of the interval capped at one day, with no one-hour
                // cap.
                _margin = interval / 4;

                if (_margin > OneDay)
                {
                    _margin = OneDay;
                }

                // Bit i enables DayOfWeek i, counting from Sunday. Both 0 and a lone bit 7 mean
                // every weekday.
                uint weekDaysTmp = weekDays == 0 || weekDays == 0x80 ? 0xFFu : weekDays;
                for (int i = 0; i < _weekDays.Length; i++)
                {
                    _weekDays[i] = ((weekDaysTmp & 1) == 1);
                    weekDaysTmp >>= 1;
                }

                uint monthDaysTmp = monthDays == 0 ? 0xFFFFFFFF : monthDays;
                // Bit i enables day i+1 of the month. After 31 shifts the remaining bit 31 becomes
                // the last-day-of-month flag, and 0 means every day.
                for (int i = 0; i < _monthDays.Length; i++)
                {
                    _monthDays[i] = ((monthDaysTmp & 1) == 1);
                    monthDaysTmp >>= 1;
                }

                _lastDayOfMonth = ((monthDaysTmp & 1) == 1);
            }

            public override long GetNextSchedule(long lastExecute)
            {
                return GetNextSchedule(lastExecute, 0);
            }

            public override long GetNextSchedule(long lastExecute, long now)
            {
                long result = _start + _interval * (long)Math.Ceiling((lastExecute - _start) / (double)_interval);
                if (result < lastExecute + _margin)
                {
                    result += _interval;
                }

                if (result < _start)
                {
                    result = _start;
                }

                if (now > 0)
                {
                    long nextNow = _start + _interval * (long)Math.Ceiling((now - _start) / (double)_interval);
                    if (now < nextNow + _margin - _interval)
                    {
                        nextNow -= _interval;
                    }

                    if (result < nextNow)
                    {
                        result = nextNow;
                    }
                }

                // At most 367 candidates are tried, each on a later day than the one before. If
                // none matches, 0 is returned.
                for (int i = 0; i <= 366; i++)
                {
                    DateTime check = new DateTime(result);

                    // A day matches when its weekday is enabled and either its date is enabled or
                    // it is the last day of its month with the flag set.
                    if (_weekDays[(int)check.DayOfWeek] && (_monthDays[check.Day - 1] || (_lastDayOfMonth && DateTime.DaysInMonth(check.Year, check.Month) == check.Day)))
                    {
                        return result;
                    }

                    // The result advances by the fewest whole intervals that reach the next
                    // midnight, which keeps it on the grid. With a 1h interval at 22:30, 1.5h
                    // remain, rounded up to 2 intervals, landing at 00:30 the next day.
                    result += _interval * (long)Math.Ceiling((OneDay - check.TimeOfDay.Ticks) / (double)_interval);
                }

                return 0;
            }
        }
    }
}
