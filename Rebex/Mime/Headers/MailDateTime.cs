using System;
using System.Globalization;
using System.IO;
using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// A date and time with its zone offset, as in the Date header (RFC 5322, 3.3).
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MailDateTime : IHeader
	{
		private static readonly string[] Months = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
		private static readonly string[] Days = { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };

		/// <summary>An unknown date (an unparsable value).</summary>
		public static readonly MailDateTime Empty = new MailDateTime(DateTime.MinValue, TimeSpan.Zero);

		private readonly DateTime _universal;
		private readonly TimeSpan _offset;

		/// <summary>Creates a date from a local or universal time; the zone is the local one.</summary>
		public MailDateTime(DateTime dateTime)
		{
			var dto = dateTime.Kind == DateTimeKind.Utc ? new DateTimeOffset(dateTime).ToLocalTime() : new DateTimeOffset(dateTime);
			_universal = dto.UtcDateTime;
			_offset = dto.Offset;
		}

		public MailDateTime(DateTime universalTime, TimeSpan timeZone)
		{
			_universal = DateTime.SpecifyKind(universalTime, DateTimeKind.Utc);
			_offset = timeZone;
		}

		public DateTime UniversalTime => _universal;

		/// <summary>The zone offset of the original time.</summary>
		public TimeSpan TimeZone => _offset;

		/// <summary>The time as it was written, in its own zone.</summary>
		public DateTime OriginalTime => DateTime.SpecifyKind(_universal + _offset, DateTimeKind.Unspecified);

		public IHeader Clone() => new MailDateTime(_universal, _offset);

		public override string ToString()
		{
			DateTime t = OriginalTime;
			int minutes = (int)_offset.TotalMinutes;
			char sign = minutes < 0 ? '-' : '+';
			minutes = Math.Abs(minutes);
			return string.Format(CultureInfo.InvariantCulture, "{0}, {1} {2} {3:0000} {4:00}:{5:00}:{6:00} {7}{8:00}{9:00}",
				Days[(int)t.DayOfWeek], t.Day, Months[t.Month - 1], t.Year, t.Hour, t.Minute, t.Second, sign, minutes / 60, minutes % 60);
		}

		public void Encode(TextWriter writer)
		{
			if (writer == null) throw new ArgumentNullException(nameof(writer));
			writer.Write(ToString());
		}

		internal static IHeader Parse(StringParser parser)
		{
			string text = parser.Text.Substring(parser.Index);
			parser.Index = parser.Text.Length;
			MailDateTime value;
			return TryParse(text, out value) ? value : Empty;
		}

		/// <summary>
		/// Parses "[Day,] DD Mon YYYY HH:MM[:SS] zone"; comments, obsolete zone names and two-digit
		/// years (RFC 5322, 4.3) are accepted.
		/// </summary>
		internal static bool TryParse(string text, out MailDateTime value)
		{
			value = null;
			var p = new StringParser(text);
			var tokens = new System.Collections.Generic.List<string>();
			while (true)
			{
				p.SkipWhite(',');
				if (p.IsFinished) break;
				int s = p.Index;
				while (!p.IsFinished && p.Char != ' ' && p.Char != '\t' && p.Char != ',' && p.Char != '(') p.Index++;
				tokens.Add(p.Text.Substring(s, p.Index - s));
			}
			int i = 0;
			if (i < tokens.Count && tokens[i].Length > 0 && char.IsLetter(tokens[i][0])) i++;
			if (tokens.Count - i < 4) return false;
			// "DD Mon YYYY" or "DD-Mon-YYYY"
			string[] dmy = tokens[i].Contains("-") ? tokens[i].Split('-') : new[] { tokens[i], tokens[++i], tokens[++i] };
			i++;
			int day, year, month = -1;
			if (dmy.Length != 3 || !int.TryParse(dmy[0], NumberStyles.None, CultureInfo.InvariantCulture, out day)) return false;
			for (int m = 0; m < 12; m++)
				if (dmy[1].StartsWith(Months[m], StringComparison.OrdinalIgnoreCase)) month = m + 1;
			if (month < 0 || !int.TryParse(dmy[2], NumberStyles.None, CultureInfo.InvariantCulture, out year)) return false;
			if (dmy[2].Length <= 2) year += year < 50 ? 2000 : 1900;
			else if (dmy[2].Length == 3) year += 1900;
			if (i >= tokens.Count) return false;
			string[] hms = tokens[i++].Split(':');
			int hour, minute, second = 0;
			if (hms.Length < 2 || !int.TryParse(hms[0], out hour) || !int.TryParse(hms[1], out minute)) return false;
			if (hms.Length > 2) int.TryParse(hms[2].Split('.')[0], out second);
			TimeSpan offset = TimeSpan.Zero;
			if (i < tokens.Count) offset = ParseZone(tokens[i]);
			try
			{
				var local = new DateTime(year, month, day, hour, minute, Math.Min(second, 59), DateTimeKind.Unspecified);
				value = new MailDateTime(local - offset, offset);
				return true;
			}
			catch (ArgumentOutOfRangeException)
			{
				return false;
			}
		}

		private static TimeSpan ParseZone(string zone)
		{
			if (zone.Length == 5 && (zone[0] == '+' || zone[0] == '-'))
			{
				int hh, mm;
				if (int.TryParse(zone.Substring(1, 2), out hh) && int.TryParse(zone.Substring(3, 2), out mm))
				{
					var ts = new TimeSpan(hh, mm, 0);
					return zone[0] == '-' ? -ts : ts;
				}
			}
			switch (zone.ToUpperInvariant())
			{
				case "EDT": return TimeSpan.FromHours(-4);
				case "EST": case "CDT": return TimeSpan.FromHours(-5);
				case "CST": case "MDT": return TimeSpan.FromHours(-6);
				case "MST": case "PDT": return TimeSpan.FromHours(-7);
				case "PST": return TimeSpan.FromHours(-8);
				default: return TimeSpan.Zero;
			}
		}
	}
}
