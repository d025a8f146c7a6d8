/*
 * Serializable exception type with the three usual constructors, carrying only a message and an
 * optional inner exception.
 */
using System;

namespace PrineMex.BL.Echo.Exceptions
{
    [Serializable]
    public class HandleRequestError : Exception
    {
        public HandleRequestError() : base()
        {
        }

        public HandleRequestError(string message) : base(message)
        {
        }

        public HandleRequestError(string message, Exception innerException) : base(message, innerException)
        {
        }

    }
}
