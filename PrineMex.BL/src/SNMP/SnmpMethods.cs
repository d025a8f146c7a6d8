/*
 * Converts SNMP values from SnmpSharpNet into strings: either an uppercase, colon-separated MAC
 * from a six-byte octet string, or general text. GetSnmpString formats IP addresses, decodes other
 * octet strings as UTF-8 and uses ToString for the remaining types. FilterSnmpString then cleans
 * up the result and turns empty text or "no_entry" into null.
 */
using System;
using System.Linq;
using System.Text;
using PrineMex.Domain;
using SnmpSharpNet;

namespace PrineMex.BL.SNMP;

    /// <summary>
    /// Class with utility methods to handle Snmp
    /// </summary>
    public static class SnmpMethods
    {
        /// <summary>
        /// Gets mac address from snmp value
        /// </summary>
        /// <param name="value">SNMP value</param>
        /// <returns>Mac address</returns>
        public static string GetSnmpMacAddress(AsnType value)
        {
            // Only octet strings are accepted; null and every other type fall through to default
            // and give null.
            switch (value)
            {
                case OctetString octetString:
                    {
                        byte[] octets = octetString.ToArray();
                        // Exactly six bytes are required; for example 00 1A 2B 3C 4D 5E becomes
                        // "00:1A:2B:3C:4D:5E".
                        if (octets == null || octets.Length != 6)
                        {
                            return null;
                        }

                        return
                            $"{octets[0]:X2}:{octets[1]:X2}:{octets[2]:X2}:{octets[3]:X2}:{octets[4]:X2}:{octets[5]:X2}";
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets string from snmp value
        /// </summary>
        /// <param name="oid">SNMP value</param>
        /// <returns>String value</returns>
        public static string GetSnmpString(AsnType oid)
        {
            // SNMP error markers and null return null before any conversion is attempted.
            if (oid is NoSuchInstance or NoSuchObject or EndOfMibView or null)
            {
                return null;
            }

            string result = string.Empty;
            if (oid is OctetString octetString)
            {
                // IpAddress is tested inside the octet-string branch, so it gets its address form
                // instead of its bytes being decoded as text.
                if (octetString is IpAddress ipAddress)
                {
                    result = ipAddress.ToString();
                    return FilterSnmpString(result);
                }

                byte[] octets = octetString.ToArray();
                if (octets != null)
                {
                    // A null byte array leaves result empty, which the filter then turns into
                    // null.
                    result=new UTF8Encoding().GetString(octets);
                }
            }
            else
            {
                result=oid.ToString();
            }
            return FilterSnmpString(result);
        }
        private static string FilterSnmpString(string result)
        {
            // Removes this literal fragment wherever it appears, before trimming.
            result = result.Replace("rmon.jsp?mod=rmon&a=custom", string.Empty);
            // For example, the input   "no_entry"   (with spaces and quotes) is trimmed to
            // no_entry and then becomes null below.
            result = result.Trim().Trim('"');
            if (string.IsNullOrWhiteSpace(result) || string.Equals(result, "no_entry", StringComparison.InvariantCultureIgnoreCase))
            {
                result = null;
            }

            return result;
        }

    }
