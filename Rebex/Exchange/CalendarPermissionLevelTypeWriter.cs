/*
 * Converts a CalendarPermissionLevelType value into the text written into XML. It compares the
 * value's integer with the enum members one after another and writes the literal of the first
 * member that is equal. Each matching branch calls XmlWriter.WriteValue once and returns, so the
 * text lands inside whatever element or attribute the caller already has open, and nothing else is
 * emitted. The class has no fields, so Write depends only on its two arguments. A value equal to
 * none of the twelve tested members raises ArgumentOutOfRangeException before the writer is
 * touched.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class CalendarPermissionLevelTypeWriter
    {
        /// <summary>
        /// The output text comes from the string literal in each branch, not from the enum's
        /// ToString. Renaming a member therefore changes nothing in the XML. Adding a member
        /// without adding a branch here makes Write throw for that member.
        /// </summary>
        public static void Write(XmlWriter writer, CalendarPermissionLevelType value)
        {
            CalendarPermissionLevelType current = value;
            // The tests compare integers, so if two members ever shared a number, the branch that
            // comes first would decide the text. None is checked first.
            if (current == ((int)(CalendarPermissionLevelType.None)))
            {
                // With a null writer this call raises NullReferenceException. An unmatched value
                // still gets ArgumentOutOfRangeException, because that path never touches the
                // writer.
                writer.WriteValue("None");
                return;
            }
            else
            {
                if (((int)current) == ((int)(CalendarPermissionLevelType.Owner)))
                {
                    writer.WriteValue("Owner");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(CalendarPermissionLevelType.PublishingEditor)))
                    {
                        writer.WriteValue("PublishingEditor");
                        return;
                    }
                    else
                    {
                        if (((int)current) == ((int)(CalendarPermissionLevelType.Editor)))
                        {
                            writer.WriteValue("Editor");
                            return;
                        }
                        else
                        {
                            if (((int)current) == ((int)(CalendarPermissionLevelType.PublishingAuthor)))
                            {
                                writer.WriteValue("PublishingAuthor");
                                return;
                            }
                            else
                            {
                                if (((int)current) == ((int)(CalendarPermissionLevelType.Author)))
                                {
                                    writer.WriteValue("Author");
                                    return;
                                }
                                else
                                {
                                    // NoneditingAuthor is written with exactly this spelling. The
                                    // literal and the member it is tested against have to be kept
                                    // in step by hand.
                                    if (((int)current) == ((int)(CalendarPermissionLevelType.NoneditingAuthor)))
                                    {
                                        writer.WriteValue("NoneditingAuthor");
                                        return;
                                    }
                                    else
                                    {
                                        if (((int)current) == ((int)(CalendarPermissionLevelType.Reviewer)))
                                        {
                                            writer.WriteValue("Reviewer");
                                            return;
                                        }
                                        else
                                        {
                                            if (((int)current) == ((int)(CalendarPermissionLevelType.Contributor)))
                                            {
                                                writer.WriteValue("Contributor");
                                                return;
                                            }
                                            else
                                            {
                                                // This branch and the next cover the two free/busy
                                                // levels that PermissionLevelTypeWriter does not
                                                // test. Apart from these two, both writers check the
                                                // same names in the same order.
                                                if (((int)current) == ((int)(CalendarPermissionLevelType.FreeBusyTimeOnly)))
                                                {
                                                    writer.WriteValue("FreeBusyTimeOnly");
                                                    return;
                                                }
                                                else
                                                {
                                                    if (((int)current) == ((int)(CalendarPermissionLevelType.FreeBusyTimeAndSubjectAndLocation)))
                                                    {
                                                        writer.WriteValue("FreeBusyTimeAndSubjectAndLocation");
                                                        return;
                                                    }
                                                    else
                                                    {
                                                        // Custom is the twelfth and last test, so a Custom
                                                        // value goes through twelve comparisons before it is
                                                        // written.
                                                        if (((int)current) == ((int)(CalendarPermissionLevelType.Custom)))
                                                        {
                                                            writer.WriteValue("Custom");
                                                            return;
                                                        }
                                                        else
                                                        {
                                                            // Reached when the value equals none of the twelve
                                                            // members, for example an integer cast directly to
                                                            // the enum. The message embeds the value as the
                                                            // enum's ToString formats it, and the parameter name
                                                            // is "value". No text has been written for this
                                                            // value.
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
}
