/*
 * Writes a ClientAccessTokenTypeType value as one of three literal names through
 * XmlWriter.WriteValue. It tests the integers in order and returns after the first match.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class ClientAccessTokenTypeTypeWriter
    {
        public static void Write(XmlWriter writer, ClientAccessTokenTypeType value)
        {
            ClientAccessTokenTypeType current = value;
            if (((int)current) == ((int)(ClientAccessTokenTypeType.CallerIdentity)))
            {
                writer.WriteValue("CallerIdentity");
                return;
            }
            else
            {
                if (current == ((int)(ClientAccessTokenTypeType.ExtensionCallback)))
                {
                    writer.WriteValue("ExtensionCallback");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(ClientAccessTokenTypeType.ScopedToken)))
                    {
                        writer.WriteValue("ScopedToken");
                        return;
                    }
                    else
                    {
                        // Values outside the three tested members throw
                        // ArgumentOutOfRangeException. The message shows the value as the enum
                        // formats it, and no text is written.
                        throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                    }
                }
            }
        }
    }
}
