/*
 * Writes a ContainmentModeType value as one of five name literals via XmlWriter.WriteValue. It
 * picks the first member whose integer equals the value and returns straight after.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class ContainmentModeTypeWriter
    {
        public static void Write(XmlWriter writer, ContainmentModeType value)
        {
            ContainmentModeType current = value;
            if (current == ((int)(ContainmentModeType.FullString)))
            {
                writer.WriteValue("FullString");
                return;
            }
            else
            {
                if (((int)current) == ((int)(ContainmentModeType.Prefixed)))
                {
                    writer.WriteValue("Prefixed");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(ContainmentModeType.Substring)))
                    {
                        writer.WriteValue("Substring");
                        return;
                    }
                    else
                    {
                        if (((int)current) == ((int)(ContainmentModeType.PrefixOnWords)))
                        {
                            writer.WriteValue("PrefixOnWords");
                            return;
                        }
                        else
                        {
                            // ExactPhrase is the last of the five tests, found after four failed
                            // comparisons.
                            if (((int)current) == ((int)(ContainmentModeType.ExactPhrase)))
                            {
                                writer.WriteValue("ExactPhrase");
                                return;
                            }
                            else
                            {
                                // Values equal to none of the five members throw
                                // ArgumentOutOfRangeException, and no fallback text is written.
                                throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                            }
                        }
                    }
                }
            }
        }
    }
}
