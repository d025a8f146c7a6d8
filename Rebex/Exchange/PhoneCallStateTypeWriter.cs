/*
 * Maps a PhoneCallStateType value to one of eight state names written by XmlWriter.WriteValue. The
 * value's integer is compared with the members in a fixed order, and the first equal one's literal
 * is written before returning. An integer matching none of them throws ArgumentOutOfRangeException
 * and writes nothing.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class PhoneCallStateTypeWriter
    {
        public static void Write(XmlWriter writer, PhoneCallStateType value)
        {
            PhoneCallStateType current = value;
            if (current == ((int)(PhoneCallStateType.Idle)))
            {
                writer.WriteValue("Idle");
                return;
            }
            else
            {
                if (((int)current) == ((int)(PhoneCallStateType.Connecting)))
                {
                    writer.WriteValue("Connecting");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(PhoneCallStateType.Alerted)))
                    {
                        writer.WriteValue("Alerted");
                        return;
                    }
                    else
                    {
                        if (((int)current) == ((int)(PhoneCallStateType.Connected)))
                        {
                            writer.WriteValue("Connected");
                            return;
                        }
                        else
                        {
                            if (((int)current) == ((int)(PhoneCallStateType.Disconnected)))
                            {
                                writer.WriteValue("Disconnected");
                                return;
                            }
                            else
                            {
                                // Incoming is the sixth comparison, after the five states tested
                                // above.
                                if (((int)current) == ((int)(PhoneCallStateType.Incoming)))
                                {
                                    writer.WriteValue("Incoming");
                                    return;
                                }
                                else
                                {
                                    if (((int)current) == ((int)(PhoneCallStateType.Transferring)))
                                    {
                                        writer.WriteValue("Transferring");
                                        return;
                                    }
                                    else
                                    {
                                        // Forwarding is the eighth and final test, so a Forwarding
                                        // value needs eight comparisons.
                                        if (((int)current) == ((int)(PhoneCallStateType.Forwarding)))
                                        {
                                            writer.WriteValue("Forwarding");
                                            return;
                                        }
                                        else
                                        {
                                            // Reached after all eight tests fail. The parameter
                                            // name in the exception is "value".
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
