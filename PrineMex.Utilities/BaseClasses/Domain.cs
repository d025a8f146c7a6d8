/*
 * Describes a domain by its ADSI, DNS and NetBIOS names together with credentials, and renders the
 * names as a readable label.
 */
using PrineMex.Utilities.Credentials;
using System;
using System.Security;

namespace PrineMex.Utilities.BaseClasses
{
    public class Domain
    {
        public string ADSIName;
        public string DnsName;
        public string NetbiosName;
        public KeyRing credentials = new KeyRing();
        public SecureString Password;
        public string Username;

        /// <summary>
        /// Adds only the non-blank names, each prefixed with ", ", then trims the leading comma and
        /// space. For example, only DnsName "x" gives ", DNS=x", which becomes "DNS=x"; all names
        /// blank gives "unknown domain". Credentials and password are never part of the text.
        /// </summary>
        public override string ToString()
        {
            string s = String.Empty;

            if (!String.IsNullOrWhiteSpace(ADSIName))
            {
                s += ", ADSI=" + ADSIName;
            }

            if (!String.IsNullOrWhiteSpace(DnsName))
            {
                s += ", DNS=" + DnsName;
            }

            if (!String.IsNullOrWhiteSpace(NetbiosName))
            {
                s += ", Netbios=" + NetbiosName;
            }

            s = s.Trim(',').Trim();

            if (String.IsNullOrWhiteSpace(s))
            {
                s = "unknown domain";
            }

            return s;
        }
    }
}
