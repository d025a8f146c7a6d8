/*
 * Writes a DeliverMeetingRequestsType value as XML text. Four members are compared with the
 * value's integer in turn, the first equal one has its name literal passed to
 * XmlWriter.WriteValue, and the method returns.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class DeliverMeetingRequestsTypeWriter
    {
        public static void Write(XmlWriter writer, DeliverMeetingRequestsType value)
        {
            DeliverMeetingRequestsType current = value;
            if (current == ((int)(DeliverMeetingRequestsType.DelegatesOnly)))
            {
                writer.WriteValue("DelegatesOnly");
                return;
            }
            else
            {
                if (((int)current) == ((int)(DeliverMeetingRequestsType.DelegatesAndMe)))
                {
                    writer.WriteValue("DelegatesAndMe");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(DeliverMeetingRequestsType.DelegatesAndSendInformationToMe)))
                    {
                        writer.WriteValue("DelegatesAndSendInformationToMe");
                        return;
                    }
                    else
                    {
                        // NoForward is the fourth and final accepted value.
                        if (((int)current) == ((int)(DeliverMeetingRequestsType.NoForward)))
                        {
                            writer.WriteValue("NoForward");
                            return;
                        }
                        else
                        {
                            // Unmatched values throw ArgumentOutOfRangeException with parameter
                            // name "value". The message shows the value as the enum formats it.
                            throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                        }
                    }
                }
            }
        }
    }
}
