/*
 * Maps a ConnectionFailureCauseType value to XML text. Its integer is compared with five members
 * in a fixed order, the first equal member's name is passed to XmlWriter.WriteValue, and the
 * method returns. Nothing is written when no member matches.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class ConnectionFailureCauseTypeWriter
    {
        public static void Write(XmlWriter writer, ConnectionFailureCauseType value)
        {
            ConnectionFailureCauseType current = value;
            if (current == ((int)(ConnectionFailureCauseType.None)))
            {
                writer.WriteValue("None");
                return;
            }
            else
            {
                if (((int)current) == ((int)(ConnectionFailureCauseType.UserBusy)))
                {
                    writer.WriteValue("UserBusy");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(ConnectionFailureCauseType.NoAnswer)))
                    {
                        writer.WriteValue("NoAnswer");
                        return;
                    }
                    else
                    {
                        if (((int)current) == ((int)(ConnectionFailureCauseType.Unavailable)))
                        {
                            writer.WriteValue("Unavailable");
                            return;
                        }
                        else
                        {
                            // Other is the fifth and last accepted value, so it is found only
                            // after the four earlier comparisons fail.
                            if (((int)current) == ((int)(ConnectionFailureCauseType.Other)))
                            {
                                writer.WriteValue("Other");
                                return;
                            }
                            else
                            {
                                // An integer matching none of the five members throws
                                // ArgumentOutOfRangeException with parameter name "value". This
                                // call leaves the open element or attribute without text.
                                throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                            }
                        }
                    }
                }
            }
        }
    }
}
