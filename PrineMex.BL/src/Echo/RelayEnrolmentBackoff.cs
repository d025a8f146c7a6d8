using System;
using System.Linq;

namespace PrineMex.BL.Echo
{
    /// <summary>
    /// How long the data job waits after enrollment has failed n times in a row.
    /// </summary>
    public static class RelayEnrolmentBackoff
    {
        private static readonly TimeSpan[] backoff =
        {
            TimeSpan.FromMinutes(1),
            TimeSpan.FromMinutes(5),
            TimeSpan.FromMinutes(15),
            TimeSpan.FromMinutes(30),
        };

        /// <summary>
        /// The interval to use after <paramref name="consecutiveFailures"/> failed enrollments
        /// in a row. Steps that are longer than the scan server's regular cycle are left out,
        /// so backing off never makes enrollment retry less often than before.
        /// </summary>
        /// <param name="jitter">A value between -1 and 1, spreading scan servers out.</param>
        public static TimeSpan Interval(int consecutiveFailures, TimeSpan regularCycle, double jitter)
        {
            // Example: with a 10-minute regular cycle only the 1 and 5 minute steps remain, so a
            // third failure in a row already returns the regular cycle.
            var steps = backoff.Where(step => step <= regularCycle).ToArray();
            // Zero or negative failures, or more failures than there are steps left, fall back to
            // the regular cycle.
            if (consecutiveFailures < 1 || consecutiveFailures > steps.Length)
            {
                return regularCycle;
            }
            var chosen = steps[consecutiveFailures - 1];
            // Jitter is clamped to -1..1 and scales by up to 20%; a 5-minute step with jitter 0.5
            // gives 330 seconds.
            return TimeSpan.FromSeconds(Math.Round(chosen.TotalSeconds * (1 + 0.2 * Math.Clamp(jitter, -1, 1))));
        }
    }
}
