/*
 * Writes an ItemsChoiceType value as one of eight event names through XmlWriter.WriteValue. The
 * value's integer is compared with the members in alphabetical order of their names, and the first
 * equal one has its literal written before the method returns. Each literal carries the Event
 * suffix in full, and no part of the text is built at run time.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class ItemsChoiceTypeWriter
    {
        public static void Write(XmlWriter writer, ItemsChoiceType value)
        {
            ItemsChoiceType current = value;
            if (current == ((int)(ItemsChoiceType.CopiedEvent)))
            {
                writer.WriteValue("CopiedEvent");
                return;
            }
            else
            {
                if (((int)current) == ((int)(ItemsChoiceType.CreatedEvent)))
                {
                    writer.WriteValue("CreatedEvent");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(ItemsChoiceType.DeletedEvent)))
                    {
                        writer.WriteValue("DeletedEvent");
                        return;
                    }
                    else
                    {
                        // FreeBusyChangedEvent is fourth, so it is written after three failed
                        // comparisons.
                        if (((int)current) == ((int)(ItemsChoiceType.FreeBusyChangedEvent)))
                        {
                            writer.WriteValue("FreeBusyChangedEvent");
                            return;
                        }
                        else
                        {
                            if (((int)current) == ((int)(ItemsChoiceType.ModifiedEvent)))
                            {
                                writer.WriteValue("ModifiedEvent");
                                return;
                            }
                            else
                            {
                                if (((int)current) == ((int)(ItemsChoiceType.MovedEvent)))
                                {
                                    writer.WriteValue("MovedEvent");
                                    return;
                                }
                                else
                                {
                                    // NewMailEvent is the seventh comparison in the chain.
                                    if (((int)current) == ((int)(ItemsChoiceType.NewMailEvent)))
                                    {
                                        writer.WriteValue("NewMailEvent");
                                        return;
                                    }
                                    else
                                    {
                                        // StatusEvent is the eighth and last accepted value, so a
                                        // StatusEvent value costs eight comparisons.
                                        if (((int)current) == ((int)(ItemsChoiceType.StatusEvent)))
                                        {
                                            writer.WriteValue("StatusEvent");
                                            return;
                                        }
                                        else
                                        {
                                            // Reached after all eight comparisons fail, for
                                            // example for an integer cast to the enum that no
                                            // member holds. The exception carries parameter name
                                            // "value", and no text is written.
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
    }
}
