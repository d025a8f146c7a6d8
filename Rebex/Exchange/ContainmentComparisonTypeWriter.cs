/*
 * Turns a ContainmentComparisonType value into XML text. It checks the value's integer against
 * eight members in a fixed order and writes the first match's name literal with
 * XmlWriter.WriteValue. The four single-option names are tested before the four combined names.
 * Each test is plain equality, so the order matters only if two members share a number. When no
 * member matches, nothing is written and ArgumentOutOfRangeException is raised.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class ContainmentComparisonTypeWriter
    {
        public static void Write(XmlWriter writer, ContainmentComparisonType value)
        {
            ContainmentComparisonType current = value;
            if (current == ((int)(ContainmentComparisonType.Exact)))
            {
                writer.WriteValue("Exact");
                return;
            }
            else
            {
                if (((int)current) == ((int)(ContainmentComparisonType.IgnoreCase)))
                {
                    writer.WriteValue("IgnoreCase");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(ContainmentComparisonType.IgnoreNonSpacingCharacters)))
                    {
                        writer.WriteValue("IgnoreNonSpacingCharacters");
                        return;
                    }
                    else
                    {
                        if (((int)current) == ((int)(ContainmentComparisonType.Loose)))
                        {
                            writer.WriteValue("Loose");
                            return;
                        }
                        else
                        {
                            // The combined names are written as whole literals and are not built
                            // from separate options. A value made by OR-ing two members is
                            // accepted only if it equals one of these members exactly.
                            if (((int)current) == ((int)(ContainmentComparisonType.IgnoreCaseAndNonSpacingCharacters)))
                            {
                                writer.WriteValue("IgnoreCaseAndNonSpacingCharacters");
                                return;
                            }
                            else
                            {
                                if (((int)current) == ((int)(ContainmentComparisonType.LooseAndIgnoreCase)))
                                {
                                    writer.WriteValue("LooseAndIgnoreCase");
                                    return;
                                }
                                else
                                {
                                    // LooseAndIgnoreNonSpace uses a shorter suffix than
                                    // IgnoreNonSpacingCharacters. The text written is exactly this
                                    // literal.
                                    if (((int)current) == ((int)(ContainmentComparisonType.LooseAndIgnoreNonSpace)))
                                    {
                                        writer.WriteValue("LooseAndIgnoreNonSpace");
                                        return;
                                    }
                                    else
                                    {
                                        if (((int)current) == ((int)(ContainmentComparisonType.LooseAndIgnoreCaseAndIgnoreNonSpace)))
                                        {
                                            writer.WriteValue("LooseAndIgnoreCaseAndIgnoreNonSpace");
                                            return;
                                        }
                                        else
                                        {
                                            // Reached after all eight comparisons fail. The
                                            // exception message includes the value as the enum
                                            // formats it.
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
