/*
 * Converts an IdFormatType value to XML text. Its integer is compared with six members in order,
 * the first equal member's name literal goes to XmlWriter.WriteValue, and the method returns. The
 * text comes from the literal, not from the enum's ToString, so the two must be kept matching by
 * hand.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class IdFormatTypeWriter
    {
        public static void Write(XmlWriter writer, IdFormatType value)
        {
            IdFormatType current = value;
            if (current == ((int)(IdFormatType.EwsLegacyId)))
            {
                writer.WriteValue("EwsLegacyId");
                return;
            }
            else
            {
                if (((int)current) == ((int)(IdFormatType.EwsId)))
                {
                    writer.WriteValue("EwsId");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(IdFormatType.EntryId)))
                    {
                        writer.WriteValue("EntryId");
                        return;
                    }
                    else
                    {
                        // HexEntryId is a separate member from EntryId and is written as its own
                        // literal. Neither name is derived from the other.
                        if (((int)current) == ((int)(IdFormatType.HexEntryId)))
                        {
                            writer.WriteValue("HexEntryId");
                            return;
                        }
                        else
                        {
                            if (((int)current) == ((int)(IdFormatType.StoreId)))
                            {
                                writer.WriteValue("StoreId");
                                return;
                            }
                            else
                            {
                                if (((int)current) == ((int)(IdFormatType.OwaId)))
                                {
                                    writer.WriteValue("OwaId");
                                    return;
                                }
                                else
                                {
                                    // An integer equal to none of the six members throws
                                    // ArgumentOutOfRangeException with parameter name "value".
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
