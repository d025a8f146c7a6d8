/*
 * Rounds a DateTime down to a whole multiple of a time span, counted from tick zero; a zero span
 * and the min and max values come back unchanged.
 */
using System;

namespace PrineMex.Utilities.ELinq
{
    public static class DateTimeExtensions
    {
        public static DateTime Truncate(this DateTime dateTime, TimeSpan timeSpan)
        {
            // A zero span returns early, so the modulo below never divides by zero.
            if (timeSpan == TimeSpan.Zero)
            {
                return dateTime;
            }

            if (dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue)
            {
                return dateTime; // do not modify "guard" values
            }

            // Drops the leftover ticks, e.g. 10:37:45 with a 15-minute span gives 10:30:00;
            // AddTicks keeps the original Kind.
            return dateTime.AddTicks(-(dateTime.Ticks % timeSpan.Ticks));
        }
    }
}
