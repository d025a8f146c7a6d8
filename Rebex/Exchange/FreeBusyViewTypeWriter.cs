/*
 * Writes a FreeBusyViewType value as XML text. It compares the value's integer with six members
 * one after another and writes the first match's name literal through XmlWriter.WriteValue. The
 * tests use plain equality, so a value combining two members' numbers is written only if it equals
 * a single member exactly. Otherwise ArgumentOutOfRangeException is thrown.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class FreeBusyViewTypeWriter
    {
        public static void Write(XmlWriter writer, FreeBusyViewType value)
        {
            FreeBusyViewType current = value;
            if (current == ((int)(FreeBusyViewType.None)))
            {
                writer.WriteValue("None");
                return;
            }
            else
            {
                if (((int)current) == ((int)(FreeBusyViewType.MergedOnly)))
                {
                    writer.WriteValue("MergedOnly");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(FreeBusyViewType.FreeBusy)))
                    {
                        writer.WriteValue("FreeBusy");
                        return;
                    }
                    else
                    {
                        if (((int)current) == ((int)(FreeBusyViewType.FreeBusyMerged)))
                        {
                            writer.WriteValue("FreeBusyMerged");
                            return;
                        }
                        else
                        {
                            if (((int)current) == ((int)(FreeBusyViewType.Detailed)))
                            {
                                writer.WriteValue("Detailed");
                                return;
                            }
                            else
                            {
                                // DetailedMerged is the sixth and last test.
                                if (((int)current) == ((int)(FreeBusyViewType.DetailedMerged)))
                                {
                                    writer.WriteValue("DetailedMerged");
                                    return;
                                }
                                else
                                {
                                    // Reached after all six comparisons fail. The writer is left
                                    // untouched.
                                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
