/*
 * The one exception type the repositories throw, optionally wrapping the underlying database error
 * as its inner exception.
 */
using System;
using System.Reflection.Metadata;

namespace PrineMex.Status
{
    public class StatusException : Exception
    {
        public StatusException(string message) : base(message)
        {
        }

        public StatusException(string message, Exception exception) : base(message, exception)
        {
        }
    }
}
