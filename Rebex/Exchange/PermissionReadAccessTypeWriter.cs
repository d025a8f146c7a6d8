/*
 * Writes a PermissionReadAccessType value as "None" or "FullDetails" through XmlWriter.WriteValue,
 * comparing its integer with those two members.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class PermissionReadAccessTypeWriter
    {
        public static void Write(XmlWriter writer, PermissionReadAccessType value)
        {
            PermissionReadAccessType current = value;
            if (current == ((int)(PermissionReadAccessType.None)))
            {
                writer.WriteValue("None");
                return;
            }
            else
            {
                if (((int)current) == ((int)(PermissionReadAccessType.FullDetails)))
                {
                    writer.WriteValue("FullDetails");
                    return;
                }
                else
                {
                    // Any other integer throws ArgumentOutOfRangeException. The calendar writer
                    // also accepts two time-based levels, but this one does not.
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                }
            }
        }
    }
}
