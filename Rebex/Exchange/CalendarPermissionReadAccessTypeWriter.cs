/*
 * Writes a CalendarPermissionReadAccessType value as XML text. It compares the value's integer
 * with four members in turn, passes the first match's name literal to XmlWriter.WriteValue and
 * returns. It accepts two more levels than PermissionReadAccessTypeWriter, which tests only None
 * and FullDetails.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class CalendarPermissionReadAccessTypeWriter
    {
        public static void Write(XmlWriter writer, CalendarPermissionReadAccessType value)
        {
            CalendarPermissionReadAccessType current = value;
            if (current == ((int)(CalendarPermissionReadAccessType.None)))
            {
                writer.WriteValue("None");
                return;
            }
            else
            {
                if (((int)current) == ((int)(CalendarPermissionReadAccessType.TimeOnly)))
                {
                    writer.WriteValue("TimeOnly");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(CalendarPermissionReadAccessType.TimeAndSubjectAndLocation)))
                    {
                        writer.WriteValue("TimeAndSubjectAndLocation");
                        return;
                    }
                    else
                    {
                        if (((int)current) == ((int)(CalendarPermissionReadAccessType.FullDetails)))
                        {
                            writer.WriteValue("FullDetails");
                            return;
                        }
                        else
                        {
                            // Any integer not equal to one of the four members ends here with
                            // ArgumentOutOfRangeException naming the "value" parameter. The writer
                            // receives nothing.
                            throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                        }
                    }
                }
            }
        }
    }
}
