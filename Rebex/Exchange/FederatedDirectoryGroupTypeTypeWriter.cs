/*
 * Maps a FederatedDirectoryGroupTypeType value to one of four literals and writes it with
 * XmlWriter.WriteValue. It tests the value's integer against the members in a fixed order and
 * returns on the first match.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class FederatedDirectoryGroupTypeTypeWriter
    {
        public static void Write(XmlWriter writer, FederatedDirectoryGroupTypeType value)
        {
            FederatedDirectoryGroupTypeType current = value;
            if (current == ((int)(FederatedDirectoryGroupTypeType.None)))
            {
                writer.WriteValue("None");
                return;
            }
            else
            {
                if (((int)current) == ((int)(FederatedDirectoryGroupTypeType.Private)))
                {
                    writer.WriteValue("Private");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(FederatedDirectoryGroupTypeType.Secret)))
                    {
                        writer.WriteValue("Secret");
                        return;
                    }
                    else
                    {
                        // Public is tested last, after None, Private and Secret, so a Public value
                        // needs four comparisons.
                        if (((int)current) == ((int)(FederatedDirectoryGroupTypeType.Public)))
                        {
                            writer.WriteValue("Public");
                            return;
                        }
                        else
                        {
                            // A value matching none of the four members throws
                            // ArgumentOutOfRangeException rather than writing a default.
                            throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                        }
                    }
                }
            }
        }
    }
}
