/*
 * Wraps another exception in a new exception that keeps it as the inner exception.
 */
using System;

namespace Rebex
{
    internal class CQ : Exception
    {
        /// <summary>
        /// Reuses the inner exception's message; a null argument throws NullReferenceException
        /// here.
        /// </summary>
        public CQ(Exception innerException)
            : this(innerException.Message, innerException)
        {
        }

        public CQ(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
