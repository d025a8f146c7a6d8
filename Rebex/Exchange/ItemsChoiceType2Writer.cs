/*
 * Maps an ItemsChoiceType2 value to one of four literals written by XmlWriter.WriteValue. It
 * compares integers in a fixed order and returns on the first match.
 */
using System;
using System.IO;
using System.Xml;

namespace Rebex.Exchange
{
    internal class ItemsChoiceType2Writer
    {
        public static void Write(XmlWriter writer, ItemsChoiceType2 value)
        {
            ItemsChoiceType2 current = value;
            if (current == ((int)(ItemsChoiceType2.Create)))
            {
                writer.WriteValue("Create");
                return;
            }
            else
            {
                if (((int)current) == ((int)(ItemsChoiceType2.Delete)))
                {
                    writer.WriteValue("Delete");
                    return;
                }
                else
                {
                    // ReadFlagChange is the one name here that ItemsChoiceType1Writer does not
                    // accept. It is tested between Delete and Update.
                    if (((int)current) == ((int)(ItemsChoiceType2.ReadFlagChange)))
                    {
                        writer.WriteValue("ReadFlagChange");
                        return;
                    }
                    else
                    {
                        if (((int)current) == ((int)(ItemsChoiceType2.Update)))
                        {
                            writer.WriteValue("Update");
                            return;
                        }
                        else
                        {
                            // Values outside the four members throw ArgumentOutOfRangeException
                            // before anything is written.
                            throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                        }
                    }
                }
            }
        }
    }
}
