/*
 * Writes an ExternalAudience value as "None", "Known" or "All" through XmlWriter.WriteValue. The
 * name is chosen by comparing the value's integer with those three members in that order.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class ExternalAudienceWriter
    {
        public static void Write(XmlWriter writer, ExternalAudience value)
        {
            ExternalAudience current = value;
            if (current == ((int)(ExternalAudience.None)))
            {
                writer.WriteValue("None");
                return;
            }
            else
            {
                if (((int)current) == ((int)(ExternalAudience.Known)))
                {
                    writer.WriteValue("Known");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(ExternalAudience.All)))
                    {
                        writer.WriteValue("All");
                        return;
                    }
                    else
                    {
                        // Any other integer throws ArgumentOutOfRangeException, and nothing
                        // reaches the writer.
                        throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                    }
                }
            }
        }
    }
}
