/*
 * Exception that carries a message plus an optional extra string, which is empty by default.
 */
using System;

namespace LS.Exceptions
{
    public class CustomException : Exception
    {
        /// <summary>
        /// This hides Exception.Data, so only code typed as CustomException sees this string.
        /// </summary>
        public string Data;
        public CustomException(string message, string data = "")
            : base(message)
        {
            Data = data;
        }
    }
}
