/*
 * Writes a ConnectionStatusType value as "OK" or "Closed" through XmlWriter.WriteValue, chosen by
 * comparing its integer with those two members.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class ConnectionStatusTypeWriter
    {
        public static void Write(XmlWriter writer, ConnectionStatusType value)
        {
            ConnectionStatusType current = value;
            if (current == ((int)(ConnectionStatusType.OK)))
            {
                writer.WriteValue("OK");
                return;
            }
            else
            {
                if (((int)current) == ((int)(ConnectionStatusType.Closed)))
                {
                    writer.WriteValue("Closed");
                    return;
                }
                else
                {
                    // Any other integer throws ArgumentOutOfRangeException instead of writing a
                    // default.
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                }
            }
        }
    }
}
