/*
 * Maps a PermissionActionType value to "None", "Owned" or "All" and writes it with
 * XmlWriter.WriteValue, choosing the first member whose integer equals the value.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class PermissionActionTypeWriter
    {
        public static void Write(XmlWriter writer, PermissionActionType value)
        {
            PermissionActionType current = value;
            if (current == ((int)(PermissionActionType.None)))
            {
                writer.WriteValue("None");
                return;
            }
            else
            {
                if (((int)current) == ((int)(PermissionActionType.Owned)))
                {
                    writer.WriteValue("Owned");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(PermissionActionType.All)))
                    {
                        writer.WriteValue("All");
                        return;
                    }
                    else
                    {
                        // Values matching none of the three members throw
                        // ArgumentOutOfRangeException with parameter name "value".
                        throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                    }
                }
            }
        }
    }
}
