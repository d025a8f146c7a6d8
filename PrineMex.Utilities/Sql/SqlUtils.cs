/*
 * Static helpers for SQL Server: quoting identifiers, and turning version strings into a
 * service-pack level or a product name.
 */
using System;

namespace PrineMex.Utilities.Sql
{
    public static class SqlUtils
    {
        /// <summary>
        /// The name as a delimited SQL Server identifier, as T-SQL QUOTENAME does: in brackets, with
        /// each closing bracket doubled.
        /// </summary>
        public static string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Uses only versions whose text starts with "13" and has at least three dot parts. A
        /// non-zero minor part is returned as the level. For a zero minor part, a build part
        /// starting with "4" gives "1": "13.0.4001.0" gives "1", and "13.0.1601.5" gives "". A null
        /// version throws at Split.
        /// </summary>
        public static string GenerateSpLevelForSqlServer2016(string version)
        {
            string spLevel = string.Empty;
            string[] versionParts = version.Split('.');
            // ref.: https://blogs.msdn.microsoft.com/sqlreleaseservices/sql-server-2016-service-pack-1-sp1-list-of-builds-and-versions/
            if (version.StartsWith("13") && versionParts.Length >= 3)
            {
                if (versionParts[1] != "0")
                {
                    spLevel = versionParts[1];
                }
                else
                {
                    spLevel = versionParts[2].StartsWith("4") ? "1" : string.Empty;
                }
            }

            return spLevel;
        }
        /// <summary>
        /// Matches prefixes in order after trimming. "10.5" is tested before "10.", so "10.50.1600"
        /// maps to 2008 R2. A version matching no prefix gives null.
        /// </summary>
        public static string GetSqlServerVersion(string version)
        {
            version = version.Trim();
            if (version.StartsWith("14."))
            {
                return "SQL Server 2017";
            }
            if (version.StartsWith("13."))
            {
                return "SQL Server 2016";
            }
            if (version.StartsWith("12."))
            {
                return "SQL Server 2014";
            }
            if (version.StartsWith("11."))
            {
                return "SQL Server 2012";
            }
            if (version.StartsWith("10.5"))
            {
                return "SQL Server 2008 R2";
            }
            if (version.StartsWith("10."))
            {
                return "SQL Server 2008";
            }
            if (version.StartsWith("9."))
            {
                return "SQL Server 2005";
            }
            if (version.StartsWith("8."))
            {
                return "SQL Server 2000";
            }
            if (version.StartsWith("7."))
            {
                return "SQL Server 7";
            }
            if (version.StartsWith("6.5"))
            {
                return "SQL Server 6.5";
            }

            return null;
        }
    }
}
