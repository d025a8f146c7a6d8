/*
 * Writes a PermissionLevelType value as XML text. It compares the value's integer with ten members
 * in a fixed order and passes the first match's name literal to XmlWriter.WriteValue. It tests the
 * same names in the same order as CalendarPermissionLevelTypeWriter, except that writer's two
 * free/busy levels, which have no branch here. When no member matches, nothing is written and
 * ArgumentOutOfRangeException is thrown.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class PermissionLevelTypeWriter
    {
        public static void Write(XmlWriter writer, PermissionLevelType value)
        {
            PermissionLevelType current = value;
            if (current == ((int)(PermissionLevelType.None)))
            {
                writer.WriteValue("None");
                return;
            }
            else
            {
                if (((int)current) == ((int)(PermissionLevelType.Owner)))
                {
                    writer.WriteValue("Owner");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(PermissionLevelType.PublishingEditor)))
                    {
                        writer.WriteValue("PublishingEditor");
                        return;
                    }
                    else
                    {
                        if (((int)current) == ((int)(PermissionLevelType.Editor)))
                        {
                            writer.WriteValue("Editor");
                            return;
                        }
                        else
                        {
                            if (((int)current) == ((int)(PermissionLevelType.PublishingAuthor)))
                            {
                                writer.WriteValue("PublishingAuthor");
                                return;
                            }
                            else
                            {
                                if (((int)current) == ((int)(PermissionLevelType.Author)))
                                {
                                    writer.WriteValue("Author");
                                    return;
                                }
                                else
                                {
                                    // NoneditingAuthor is written with exactly this spelling. The
                                    // literal must be kept in step with the member name by hand.
                                    if (((int)current) == ((int)(PermissionLevelType.NoneditingAuthor)))
                                    {
                                        writer.WriteValue("NoneditingAuthor");
                                        return;
                                    }
                                    else
                                    {
                                        if (((int)current) == ((int)(PermissionLevelType.Reviewer)))
                                        {
                                            writer.WriteValue("Reviewer");
                                            return;
                                        }
                                        else
                                        {
                                            if (((int)current) == ((int)(PermissionLevelType.Contributor)))
                                            {
                                                writer.WriteValue("Contributor");
                                                return;
                                            }
                                            else
                                            {
                                                // Custom is the tenth and last test, so a Custom
                                                // value takes ten comparisons.
                                                if (((int)current) == ((int)(PermissionLevelType.Custom)))
                                                {
                                                    writer.WriteValue("Custom");
                                                    return;
                                                }
                                                else
                                                {
                                                    // An integer equal to none of the ten members throws
                                                    // ArgumentOutOfRangeException. The message contains
                                                    // the value as the enum formats it.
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
