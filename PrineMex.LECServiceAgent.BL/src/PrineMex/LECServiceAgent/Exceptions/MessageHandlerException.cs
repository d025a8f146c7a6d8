/*
 * Defines a serializable exception whose two constructors pass a message, and optionally an inner
 * exception, straight to Exception.
 */
using System;

namespace PrineMex.LECServiceAgent.Exceptions
{
    [Serializable]
    public class MessageHandlerException : Exception
    {
        public MessageHandlerException(string message) : base(message)
        {
        }

        public MessageHandlerException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
