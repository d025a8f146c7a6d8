/*
 * Holds shared string constants and two lookup lists: page and menu text for linking to a cloud
 * site, a list of reserved OID strings and a list of URL prefixes.
 */
using System.Collections.Generic;

namespace LS.Utility
{
    public partial class Constants
    {
        /// <summary>The cloud link's page under Configuration/ and its menu text.</summary>
        public const string CloudPlatformPage = "LinkWithCloudSite";
        public const string CloudPlatformMenuItem = "Link With Cloud Site";
        /// <summary>The name of the credential-free asset recognition the server options show (a placeholder).</summary>
        public const string AssetRecognition = "[lost: asset recognition]";
        /// <summary>The top bar's menu text once the installation is linked (a placeholder).</summary>
        public const string CloudPlatformMenuOverviewItem = "[lost: cloud platform overview menu item]";

        /// <summary>
        /// Twenty-six dotted OIDs held as exact strings, so List.Contains matches only an identical
        /// string: "1.3.6.1.4.1.8072.3.2.1" does not match "1.3.6.1.4.1.8072.3.2.1.0". Entries are
        /// not in numeric order across the three groups.
        /// </summary>
        public static List<string> ReservedOIDs = new List<string>{"1.3.6.1.4.1.8072.3.2.1",
            "1.3.6.1.4.1.8072.3.2.2",
            "1.3.6.1.4.1.8072.3.2.3",
            "1.3.6.1.4.1.8072.3.2.4", 
            "1.3.6.1.4.1.8072.3.2.5", 
            "1.3.6.1.4.1.8072.3.2.6",
            "1.3.6.1.4.1.8072.3.2.7",
            "1.3.6.1.4.1.8072.3.2.8",
            "1.3.6.1.4.1.8072.3.2.9",
            "1.3.6.1.4.1.8072.3.2.10",
            "1.3.6.1.4.1.8072.3.2.11",
            "1.3.6.1.4.1.8072.3.2.12",
            "1.3.6.1.4.1.8072.3.2.13",
            "1.3.6.1.4.1.8072.3.2.14",
            "1.3.6.1.4.1.8072.3.2.15",
            "1.3.6.1.4.1.8072.3.2.16",
            "1.3.6.1.4.1.8072.3.2.255",
            "1.3.6.1.4.1.11.2.3.2.1", 
            "1.3.6.1.4.1.11.2.3.2.2", 
            "1.3.6.1.4.1.11.2.3.2.3",
            "1.3.6.1.4.1.11.2.3.2.4", 
            "1.3.6.1.4.1.11.2.3.2.5", 
            "1.3.6.1.4.1.11.2.3.2.6",
            "1.3.6.1.4.1.2.3.1.2.1",
            "1.3.6.1.4.1.2.3.1.2.1.1.2",
            "1.3.6.1.4.1.2.3.1.2.1.1.3"};
        /// <summary>
        /// Thirty-one prefixes: the relative forms "#", "../", "/" and "//" come first, then scheme
        /// names in alphabetical order, each ending in ":" or "://". Because "/" is a prefix of
        /// "//", a StartsWith test that stops at the first hit in this order reports "/" for a "//"
        /// link.
        /// </summary>
        public static List<string> UrlProtocols = new List<string> {
            "#",
            "../",
            "/",
            "//",
            "bitcoin:",
            "ftp://",
            "ftps://",
            "geo:",
            "git://",
            "gopher://",
            "http://",
            "https://",
            "irc://",
            "ircs://",
            "magnet:",
            "mailto:",
            "mms://",
            "news:",
            "nntp://",
            "redis://",
            "sftp://",
            "sip:",
            "sips:",
            "sms:",
            "ssh://",
            "svn://",
            "tel:",
            "telnet://",
            "urn:",
            "worldwind://",
            "xmpp:"
        };
    }
}
