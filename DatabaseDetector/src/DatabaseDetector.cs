/*
 * Exposes two static entry points with BSTR-marshalled strings that report database details found
 * under an install path. They return 0 on success and 1 when any exception occurs, so no exception
 * escapes to the caller.
 */
using System.Runtime.InteropServices;

namespace DatabaseDetector
{
    public class DatabaseDetector
    {
        /// <summary>
        /// strDetails receives DatabaseManager's type text, such as "Compact;name" or "SQLServer".
        /// A 0 return with an empty string means no config file was found.
        /// </summary>
        public static int GetDatabaseDetails([MarshalAs(UnmanagedType.BStr)] string installPath, [MarshalAs(UnmanagedType.BStr)] out string strDetails)
        {
            strDetails = string.Empty;

            int returnValue = 0;

            try
            {
                strDetails = DatabaseManager.DetectUsedDatabase(installPath);
            }
            catch
            {
                // strDetails stays empty here because the assignment above never completed.
                returnValue = 1;
            }

            return returnValue;
        }

        /// <summary>
        /// Uses the same 0/1 contract as GetDatabaseDetails. On success strDetails holds the
        /// "Ralvorix" connection string.
        /// </summary>
        public static int GetDatabaseConnectionstring([MarshalAs(UnmanagedType.BStr)] string installPath, [MarshalAs(UnmanagedType.BStr)] out string strDetails)
        {
            strDetails = string.Empty;

            int returnValue = 0;

            try
            {
                strDetails = DatabaseManager.DetectDatabaseConnectionstring(installPath);
            }
            catch
            {
                returnValue = 1;
            }
            return returnValue;
        }
    }
}
