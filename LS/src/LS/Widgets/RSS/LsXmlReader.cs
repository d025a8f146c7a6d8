/*
 * Rewrites the text of RSS lastBuildDate and pubDate elements into RFC 1123 UTC form as it is
 * read. It accepts anything the standard parse takes, plus the one pattern listed in dateFormats.
 * ReadStartElement sets a flag when it enters one of those elements in no namespace, ReadString
 * converts text while the flag is set, and ReadEndElement clears it. The conversion therefore
 * happens only for callers that use these three methods in that order.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace LS.Widgets.RSS
{
    public class LsXmlReader : XmlTextReader
    {
        private bool readingDate;
        /// <summary>
        /// The fallback pattern is an abbreviated weekday and month, the day, a 24-hour time, a UTC
        /// offset such as +01:00, and then the year.
        /// </summary>
        private readonly string[] dateFormats = new[] { "ddd MMM dd HH:mm:ss zzz yyyy" };

        public LsXmlReader(Stream s)
            : base(s)
        {}

        public LsXmlReader(string inputUri) : base(inputUri)
        {}

        public override void ReadStartElement()
        {
            if (String.Equals(NamespaceURI, string.Empty, StringComparison.InvariantCultureIgnoreCase))
            {
                if (String.Equals(LocalName, "lastBuildDate", StringComparison.InvariantCultureIgnoreCase)
                    || String.Equals(LocalName, "pubDate", StringComparison.InvariantCultureIgnoreCase))
                {
                    readingDate = true;
                }
            }
            base.ReadStartElement();
        }

        public override void ReadEndElement()
        {
            // Any end element clears the flag, so text read after the date element passes through
            // unchanged.
            if (readingDate)
            {
                readingDate = false;
            }
            base.ReadEndElement();
        }

        public override string ReadString()
        {
            if (readingDate)
            {
                string dateString = base.ReadString();
                DateTime date;

                // Any format DateTime.TryParse accepts in the current culture wins first;
                // ParseExact with the pattern above throws FormatException if that also fails.
                if (!DateTime.TryParse(dateString, out date))
                    date = DateTime.ParseExact(dateString, dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
                
                // After conversion to UTC, "R" writes the RFC 1123 pattern ending in GMT.
                return date.ToUniversalTime().ToString("R", CultureInfo.InvariantCulture);
            }

            return base.ReadString();
        }
    }
}
