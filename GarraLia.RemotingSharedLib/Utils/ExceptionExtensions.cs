using System;
using System.Text;

namespace GarraLia.RemotingSharedLib.Utils
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Type, message and stack of the exception and of each inner exception, for a trace.
        /// </summary>
        public static string FormatDetails(this Exception exception)
        {
            var text = new StringBuilder();
            for (Exception e = exception; e != null; e = e.InnerException)
            {
                text.AppendLine((e == exception ? "" : "Inner: ") + e.GetType().FullName + ": " + e.Message);
                text.AppendLine(e.StackTrace);
            }
            return text.ToString();
        }
    }
}
