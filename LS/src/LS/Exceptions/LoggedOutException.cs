/*
 * Exception visible only inside this assembly, carrying nothing but a message.
 */
using System;

namespace LS.Exceptions
{
    internal class LoggedOutException : Exception
    {
        public LoggedOutException(string message) : base(message)
        {
        }
    }
}
