/*
 * Supplies fixed SNMP version, authentication and privacy protocol names as dictionaries whose
 * keys equal their values.
 */
using System.Collections.Generic;

namespace Ralvorix.TestTools.App
{
    public static class SnmpOptions
    {
        /// <summary>
        /// Each call builds a new dictionary, so changes a caller makes never reach later calls.
        /// </summary>
        public static Dictionary<string, string> GetVersions()
        {
            return new Dictionary<string, string>()
            {
                { "v1", "v1" },
                { "v2c", "v2c" },
                { "v3", "v3" }
            };
        }

        /// <summary>
        /// "None" is an ordinary entry beside the hash names, not an absent key.
        /// </summary>
        public static Dictionary<string, string> GetAuthProtocols()
        {
            return new Dictionary<string, string>()
            {
                { "None", "None" },
                { "SHA256", "SHA256" },
                { "SHA384", "SHA384" },
                { "SHA512", "SHA512" },
                { "SHA1", "SHA1" },
                { "MD5", "MD5" }
            };
        }

        /// <summary>
        /// As with authentication, "None" sits beside the cipher names.
        /// </summary>
        public static Dictionary<string, string> GetPrivacyProtocols()
        {
            return new Dictionary<string, string>()
            {
                { "None", "None" },
                { "AES128", "AES128" },
                { "AES192", "AES192" },
                { "AES256", "AES256" },
                { "DES", "DES" },
                { "TripleDES", "TripleDES" }
            };
        }
    }
}
