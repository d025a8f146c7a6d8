using System.Text.RegularExpressions;

namespace Ralvorix.Scanning.Utils
{
    public static class UptimeConverter
    {
        /// <summary>
        /// Turns the span that "uptime" prints after "up" into seconds, e.g. "3 days, 4:05" gives
        /// 273900, "1 day, 10 min" 87000, "45 secs" 45. Parts it does not know are skipped.
        /// </summary>
        public static long ConvertUptime(string uptime)
        {
            long seconds = 0;
            foreach (string part in (uptime ?? "").Split(','))
            {
                string p = part.Trim().ToLowerInvariant();
                Match clock = Regex.Match(p, @"^(\d+):(\d+)$");
                Match unit = Regex.Match(p, @"^(\d+)\s*(day|hr|hour|min|sec)");
                if (clock.Success)
                {
                    seconds += long.Parse(clock.Groups[1].Value) * 3600 + long.Parse(clock.Groups[2].Value) * 60;
                }
                else if (unit.Success)
                {
                    long n = long.Parse(unit.Groups[1].Value);
                    switch (unit.Groups[2].Value)
                    {
                        case "day": seconds += n * 86400; break;
                        case "hr":
                        case "hour": seconds += n * 3600; break;
                        case "min": seconds += n * 60; break;
                        default: seconds += n; break;
                    }
                }
            }

            return seconds;
        }
    }
}
