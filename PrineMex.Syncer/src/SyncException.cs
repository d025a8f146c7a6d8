/*
 * Exception for syncer failures, with message and inner-exception constructors.
 */
using System;
using System.Runtime.Serialization;

namespace PrineMex.Syncer
{
    [Serializable]
    public class SyncException : Exception
    {
        public SyncException(string message) : base(message)
        {
        }

        public SyncException(string message, Exception exception) : base(message, exception)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data, which serialization of [Serializable]
        /// exceptions needs.
        /// </summary>
        protected SyncException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
