/*
 * Writes an OofState value as "Disabled", "Enabled" or "Scheduled" through XmlWriter.WriteValue,
 * comparing its integer with those three members in order.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class OofStateWriter
    {
        public static void Write(XmlWriter writer, OofState value)
        {
            OofState current = value;
            if (current == ((int)(OofState.Disabled)))
            {
                writer.WriteValue("Disabled");
                return;
            }
            else
            {
                if (((int)current) == ((int)(OofState.Enabled)))
                {
                    writer.WriteValue("Enabled");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(OofState.Scheduled)))
                    {
                        writer.WriteValue("Scheduled");
                        return;
                    }
                    else
                    {
                        // Any other integer throws ArgumentOutOfRangeException, and no default
                        // state is written.
                        throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                    }
                }
            }
        }
    }
}
