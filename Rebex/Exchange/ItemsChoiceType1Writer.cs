/*
 * Writes an ItemsChoiceType1 value as "Create", "Delete" or "Update" through XmlWriter.WriteValue,
 * picking the first member whose integer equals the value.
 */
using System;
using System.IO;
using System.Xml;

namespace Rebex.Exchange
{
    internal class ItemsChoiceType1Writer
    {
        public static void Write(XmlWriter writer, ItemsChoiceType1 value)
        {
            ItemsChoiceType1 current = value;
            if (current == ((int)(ItemsChoiceType1.Create)))
            {
                writer.WriteValue("Create");
                return;
            }
            else
            {
                if (((int)current) == ((int)(ItemsChoiceType1.Delete)))
                {
                    writer.WriteValue("Delete");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(ItemsChoiceType1.Update)))
                    {
                        writer.WriteValue("Update");
                        return;
                    }
                    else
                    {
                        // Any other value throws ArgumentOutOfRangeException.
                        // ItemsChoiceType2Writer accepts one more name, ReadFlagChange, for its
                        // own enum.
                        throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                    }
                }
            }
        }
    }
}
