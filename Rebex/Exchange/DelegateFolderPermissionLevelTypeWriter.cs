/*
 * Maps a DelegateFolderPermissionLevelType value to XML text. It compares the value's integer with
 * five members in order and writes the first match's literal through XmlWriter.WriteValue. The
 * five names are all ones that PermissionLevelTypeWriter also writes, but they are tested in a
 * different order.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class DelegateFolderPermissionLevelTypeWriter
    {
        public static void Write(XmlWriter writer, DelegateFolderPermissionLevelType value)
        {
            DelegateFolderPermissionLevelType current = value;
            if (current == ((int)(DelegateFolderPermissionLevelType.None)))
            {
                writer.WriteValue("None");
                return;
            }
            else
            {
                if (((int)current) == ((int)(DelegateFolderPermissionLevelType.Editor)))
                {
                    writer.WriteValue("Editor");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(DelegateFolderPermissionLevelType.Reviewer)))
                    {
                        writer.WriteValue("Reviewer");
                        return;
                    }
                    else
                    {
                        if (((int)current) == ((int)(DelegateFolderPermissionLevelType.Author)))
                        {
                            writer.WriteValue("Author");
                            return;
                        }
                        else
                        {
                            // Custom is tested last. Its text is the same literal
                            // PermissionLevelTypeWriter writes for its own Custom member, but the
                            // two enums are separate types and are compared separately.
                            if (((int)current) == ((int)(DelegateFolderPermissionLevelType.Custom)))
                            {
                                writer.WriteValue("Custom");
                                return;
                            }
                            else
                            {
                                // Any integer not matching the five members throws
                                // ArgumentOutOfRangeException without writing.
                                throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                            }
                        }
                    }
                }
            }
        }
    }
}
