/*
 * Implements IScanLogging by writing to the console. The section-based methods print only when the
 * section name parses as a LogSection value, and the asset arguments are never used.
 */
using System;
using Ralvorix.Scanning;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    public class ScanLogger : IScanLogging
    {
        public void LogToFile(Exception exception, string section = null)
        {
            Console.WriteLine(exception);
        }

        public void LogDebug(string sectionName, IAsset asset, string message)
        {
            if (GetSection(sectionName, out LogSection section))
                return;
            Console.WriteLine(message);
        }

        public void LogToFile(IAsset asset, Exception e, string message)
        {
            // The two texts are joined with no separator, so the message follows the exception
            // message directly.
            Console.WriteLine(e.Message + message);
        }

        public void LogSection(string sectionName, string message)
        {

            if (GetSection(sectionName, out LogSection section))
                return;
            Console.WriteLine(message);
        }

        public void LogSection(string sectionName, IAsset asset, Exception ex)
        {
            if (GetSection(sectionName, out LogSection section))
                return;
            Console.WriteLine(ex.Message);
        }

        public void DBG(IAsset asset, string message)
        {
            Console.WriteLine(message);
        }

        public void DBG(IAsset asset, Exception ex, string message)
        {
            Console.WriteLine(ex.Message);
        }

        public void LogToFile(IAsset asset, Exception e)
        {
            Console.WriteLine(e.Message);
        }

        /// <summary>
        /// Returns true when sectionName is not a LogSection name or number, and callers treat true
        /// as "skip". For example, "Foo" or a null name returns true, and nothing is printed.
        /// </summary>
        private static bool GetSection(string sectionName, out LogSection section)
        {
            return !Enum.TryParse(sectionName, out section);
        }
    }
}
