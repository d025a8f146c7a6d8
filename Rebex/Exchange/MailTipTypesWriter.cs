/*
 * Writes a MailTipTypes value as a single name through XmlWriter.WriteValue. It compares the
 * value's integer with eleven members in a fixed order and writes the first match's literal. Each
 * test is plain equality, so a value formed by OR-ing two members is written only if that combined
 * number equals some member. Otherwise the method throws ArgumentOutOfRangeException. One call
 * writes at most one name, and nothing splits a combined value into several names.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class MailTipTypesWriter
    {
        public static void Write(XmlWriter writer, MailTipTypes value)
        {
            MailTipTypes current = value;
            // All is tested first, so if another member carried the same number, "All" would be
            // written for it.
            if (((int)current) == ((int)(MailTipTypes.All)))
            {
                writer.WriteValue("All");
                return;
            }
            else
            {
                if (((int)current) == ((int)(MailTipTypes.OutOfOfficeMessage)))
                {
                    writer.WriteValue("OutOfOfficeMessage");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(MailTipTypes.MailboxFullStatus)))
                    {
                        writer.WriteValue("MailboxFullStatus");
                        return;
                    }
                    else
                    {
                        if (((int)current) == ((int)(MailTipTypes.CustomMailTip)))
                        {
                            writer.WriteValue("CustomMailTip");
                            return;
                        }
                        else
                        {
                            // ExternalMemberCount and TotalMemberCount are separate members with
                            // separate literals. Neither is inferred from the other.
                            if (((int)current) == ((int)(MailTipTypes.ExternalMemberCount)))
                            {
                                writer.WriteValue("ExternalMemberCount");
                                return;
                            }
                            else
                            {
                                if (((int)current) == ((int)(MailTipTypes.TotalMemberCount)))
                                {
                                    writer.WriteValue("TotalMemberCount");
                                    return;
                                }
                                else
                                {
                                    if (((int)current) == ((int)(MailTipTypes.MaxMessageSize)))
                                    {
                                        writer.WriteValue("MaxMessageSize");
                                        return;
                                    }
                                    else
                                    {
                                        if (((int)current) == ((int)(MailTipTypes.DeliveryRestriction)))
                                        {
                                            writer.WriteValue("DeliveryRestriction");
                                            return;
                                        }
                                        else
                                        {
                                            if (((int)current) == ((int)(MailTipTypes.ModerationStatus)))
                                            {
                                                writer.WriteValue("ModerationStatus");
                                                return;
                                            }
                                            else
                                            {
                                                if (((int)current) == ((int)(MailTipTypes.InvalidRecipient)))
                                                {
                                                    writer.WriteValue("InvalidRecipient");
                                                    return;
                                                }
                                                else
                                                {
                                                    // Scope is the eleventh and final test.
                                                    if (((int)current) == ((int)(MailTipTypes.Scope)))
                                                    {
                                                        writer.WriteValue("Scope");
                                                        return;
                                                    }
                                                    else
                                                    {
                                                        // Reached when the integer equals none of the eleven
                                                        // members. For example, a combination of
                                                        // OutOfOfficeMessage and MailboxFullStatus that is
                                                        // not itself a member value ends here rather than
                                                        // being written as two names.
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
        }
    }
}
