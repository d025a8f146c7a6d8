// Stand-in for DDay.iCal (not on NuGet): reads iCalendar files (RFC 5545) into calendars with
// their events, as the console shows an attached .ics: start, end, summary, description,
// location, priority and attendees (with common name and RSVP).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace DDay.iCal
{
    public interface ICalendarObject
    {
        string Name { get; }
    }

    public interface IDateTime
    {
        DateTime Value { get; }
        string ToString(string format);
    }

    public interface IAttendee
    {
        ICalendarObject AssociatedObject { get; }
        string CommonName { get; }
        Uri Value { get; }
        bool RSVP { get; }
    }

    public interface IEvent : ICalendarObject
    {
        IDateTime Start { get; }
        IDateTime End { get; }
        string Summary { get; }
        string Description { get; }
        string Location { get; }
        int Priority { get; }
        IList<IAttendee> Attendees { get; }
    }

    public interface IICalendar : ICalendarObject
    {
        IList<IEvent> Events { get; }
    }

    public interface IICalendarCollection : IList<IICalendar>
    {
    }

    public class iCalendar : IICalendar
    {
        public string Name => "VCALENDAR";
        public IList<IEvent> Events { get; } = new List<IEvent>();

        public static IICalendarCollection LoadFromFile(string path)
        {
            var calendars = new CalendarCollection();
            iCalendar calendar = null;
            Event evt = null;
            int depth = 0;
            foreach (string line in Unfold(File.ReadAllText(path, Encoding.UTF8)))
            {
                ParseLine(line, out string name, out Dictionary<string, string> parameters, out string value);
                if (name == "BEGIN")
                {
                    string component = value.ToUpperInvariant();
                    if (component == "VCALENDAR")
                        calendars.Add(calendar = new iCalendar());
                    else if (component == "VEVENT" && calendar != null)
                        calendar.Events.Add(evt = new Event());
                    else if (evt != null)
                        depth++;
                }
                else if (name == "END")
                {
                    if (evt != null && depth > 0)
                        depth--;
                    else if (value.ToUpperInvariant() == "VEVENT")
                        evt = null;
                }
                else if (evt != null && depth == 0)
                    evt.Set(name, parameters, value);
            }
            return calendars;
        }

        /// <summary>Content lines with folded continuation lines joined.</summary>
        private static IEnumerable<string> Unfold(string text)
        {
            var current = new StringBuilder();
            foreach (string raw in text.Replace("\r\n", "\n").Split('\n'))
            {
                if (raw.Length > 0 && (raw[0] == ' ' || raw[0] == '\t'))
                {
                    current.Append(raw.Substring(1));
                    continue;
                }
                if (current.Length > 0)
                    yield return current.ToString();
                current.Clear().Append(raw);
            }
            if (current.Length > 0)
                yield return current.ToString();
        }

        private static void ParseLine(string line, out string name, out Dictionary<string, string> parameters, out string value)
        {
            parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int colon = -1;
            bool quoted = false;
            for (int i = 0; i < line.Length && colon < 0; i++)
            {
                if (line[i] == '"')
                    quoted = !quoted;
                else if (line[i] == ':' && !quoted)
                    colon = i;
            }
            string head = colon < 0 ? line : line.Substring(0, colon);
            value = colon < 0 ? "" : line.Substring(colon + 1);
            string[] parts = head.Split(';');
            name = parts[0].Trim().ToUpperInvariant();
            foreach (string part in parts.Skip(1))
            {
                int eq = part.IndexOf('=');
                if (eq > 0)
                    parameters[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim('"');
            }
        }
    }

    public class CalendarCollection : List<IICalendar>, IICalendarCollection
    {
    }

    public class Event : IEvent
    {
        public string Name => "VEVENT";
        public IDateTime Start { get; private set; }
        public IDateTime End { get; private set; }
        public string Summary { get; private set; }
        public string Description { get; private set; }
        public string Location { get; private set; }
        public int Priority { get; private set; }
        public IList<IAttendee> Attendees { get; } = new List<IAttendee>();

        internal void Set(string name, Dictionary<string, string> parameters, string value)
        {
            switch (name)
            {
                case "DTSTART": Start = new iCalDateTime(value); break;
                case "DTEND": End = new iCalDateTime(value); break;
                case "SUMMARY": Summary = Unescape(value); break;
                case "DESCRIPTION": Description = Unescape(value); break;
                case "LOCATION": Location = Unescape(value); break;
                case "PRIORITY": Priority = int.TryParse(value, out int priority) ? priority : 0; break;
                case "ATTENDEE":
                    Attendees.Add(new Attendee(this, value, parameters.TryGetValue("CN", out string cn) ? cn : null, parameters.TryGetValue("RSVP", out string rsvp) && rsvp.Equals("TRUE", StringComparison.OrdinalIgnoreCase)));
                    break;
            }
        }

        /// <summary>Undoes the text escapes of RFC 5545 (\n, \, \; \\).</summary>
        private static string Unescape(string value)
        {
            var text = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    char next = value[++i];
                    text.Append(next == 'n' || next == 'N' ? '\n' : next);
                }
                else
                    text.Append(value[i]);
            }
            return text.ToString();
        }
    }

    public class Attendee : IAttendee
    {
        public Attendee(ICalendarObject owner, string address, string commonName, bool rsvp)
        {
            AssociatedObject = owner;
            CommonName = commonName;
            Value = Uri.TryCreate(address, UriKind.Absolute, out Uri uri) ? uri : new Uri("mailto:" + address.Replace("mailto:", "").Replace("MAILTO:", ""));
            RSVP = rsvp;
        }

        public ICalendarObject AssociatedObject { get; }
        public string CommonName { get; }
        public Uri Value { get; }
        public bool RSVP { get; }
    }

    /// <summary>A DATE or DATE-TIME value (UTC ones, ending in Z, are turned into local time).</summary>
    public class iCalDateTime : IDateTime
    {
        public iCalDateTime(string value)
        {
            string text = value.Trim();
            bool utc = text.EndsWith("Z", StringComparison.OrdinalIgnoreCase);
            text = text.TrimEnd('Z', 'z');
            DateTime parsed = DateTime.ParseExact(text, new[] { "yyyyMMdd'T'HHmmss", "yyyyMMdd'T'HHmm", "yyyyMMdd" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
            Value = utc ? DateTime.SpecifyKind(parsed, DateTimeKind.Utc).ToLocalTime() : parsed;
        }

        public DateTime Value { get; }

        public string ToString(string format)
        {
            return Value.ToString(format);
        }
    }
}
